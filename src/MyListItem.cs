/*
 * Defines a touch list row that paints a translation entry as a stack of text bands. The top band
 * holds the translated text plus subtext and the next holds the source text. Below them come
 * labelled romanization and word-class lines, each drawn only when its string is non-empty.
 * Callers set the strings and the Ht1..Ht10 band heights through properties whose setters call
 * Update, while the font and colour properties only store values. OnPaint rebuilds its fonts and
 * brushes on every call from the Arial flag, the selection and the index, lays the bands out
 * top-down from the clip rectangle, and disposes them afterward. Wrap is a separate helper that
 * breaks text into length-limited lines while keeping angle-bracket runs together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using mirabyte.Mobile.TouchControls2;
using System.Collections;

namespace GooTranslate2
{
	public class MyListItem : TouchListItem
	{
		bool Sub;
		Font fSubText;
		Color cSubText;
		Color cSubTextSelected;
		Font fSubTextSelected;
		Font fText;
		Color cText;
		Color cTextSelected;
		Font fTextSelected;
		public Rectangle  oldRect = new Rectangle();
		public Rectangle lastRectItemNew = new Rectangle();
		
		private int lastRectHeight =-1;
		private Color backgroundColor = Color.Red;
		private Color grn = Color.Green;
		private string text = string.Empty;
		private string subText = string.Empty;
		private string roman = string.Empty;
		private string tag = string.Empty;
		private string conjuc = string.Empty;
		private string adverb = string.Empty;
		private string abb = string.Empty;
		private string interject = string.Empty;
		private string noun = string.Empty;
		private string verb = string.Empty;
        private string pronoun = string.Empty;
        private bool ar = true;

		
        private string transText = string.Empty;

		
		/// <summary>
		/// Band heights in pixels, -1 until set; ht2 sizes the top band and ht1 the second, while
		/// ht3 to ht10 size the labelled bands below in that order.
		/// </summary>
		private float ht1 = -1f;
		private float ht2 = -1f;
		private float ht3 = -1f;
		private float ht4 = -1f;
		private float ht5 = -1f;
		private float ht6 = -1f;
        private float ht7 = -1f;
        private float ht8 = -1f;
        private float ht9 = -1f;
        private float ht10 = -1f;

		
		
		/// <summary>
		/// Stores the owning list box in the inherited TouchListBox member; all other state starts
		/// at the field defaults.
		/// </summary>
		public MyListItem(TouchListBox TouchListBox)
		{
			this.TouchListBox = TouchListBox;
		}

		
		
		public bool ShowSubText
		{
			get {return this.Sub;}
			set {this.Sub = value;}
		}

        /// <summary>
        /// Picks the typeface OnPaint uses: true gives Arial Unicode MS, false gives Bitstream
        /// Cyberbit, and the default is true.
        /// </summary>
        public bool Arial
        {
            get { return this.ar; }
            set { this.ar = value; this.Update(); }
        }

		/// <summary>
		/// Drawn in the top band directly followed by SubText, with no separator between them.
		/// </summary>
		public string TText
		{
			get {return transText;}
			set {transText = value; this.Update();}
			}
		
		public string SubText 
		{

				get {return subText;}

				set {subText = value; this.Update();}
				
		}
		
		public string Roman 
		{

				get {return roman;}

				set {roman = value;this.Update();}
				
		}


		/// <summary>
		/// Unlike the string and height setters, the font and colour setters do not call Update.
		/// </summary>
		public Font SubTextFont 
		{

				get {return fSubText;}

				set {fSubText = value;}
				
		}
		public Color SubTextFontColor
		{

				get {return cSubText;}

				set {cSubText = value;}
				
		}
		public Color SubTextFontColorSelected
		{

				get {return cSubTextSelected;}

				set {cSubTextSelected = value;}
				
		}
		public Font SubTextFontSelected
		{

				get {return fSubTextSelected;}

				set {fSubTextSelected = value;}
				
		}
		public string Text 
		{

				get {return text;}

				set {text = value; this.Update();}
				
		}
		public string Tag 
		{

				get {return tag;}

				set {tag = value; this.Update();}
				
		}
		public string Conjunction 
		{

				get {return conjuc;}

				set {conjuc = value; this.Update();}
				
		}
		public string Adverb 
		{

				get {return adverb;}

				set {adverb = value; this.Update();}
				
		}
		public string Pronoun 
		{

				get {return pronoun;}

				set {pronoun = value; this.Update();}
				
		}
		public string Abb 
		{

				get {return abb;}

				set {abb = value; this.Update();}
				
		}
		public string Interject 
		{

				get {return interject;}

				set {interject = value; this.Update();}
				
		}
		public string Noun 
		{

				get {return noun;}

				set {noun = value;  this.Update();}
				
		}
		public string Verb 
		{

				get {return verb;}

				set {verb = value; this.Update();}
				
		}
		public float Ht1
		{

				get {return ht1;}

				set {ht1 = value; this.Update();}
				
		}
		public float Ht2
		{

				get {return ht2;}

				set {ht2 = value; this.Update();}
				
		}
		public float Ht3
		{

				get {return ht3;}

				set {ht3 = value; this.Update();}
				
		}
		public float Ht4
		{

				get {return ht4;}

				set {ht4 = value; this.Update();}
				
		}
		public float Ht5
		{

				get {return ht5;}

				set {ht5 = value; this.Update();}
				
		}
		public float Ht6
		{

				get {return ht6;}

				set {ht6 = value; this.Update();}
				
		}

		public float Ht7
		{

				get {return ht7;}

				set {ht7 = value; this.Update();}
				
		}
		public float Ht8
		{

				get {return ht8;}

				set {ht8 = value; this.Update();}
				
		}
		public float Ht9
		{

				get {return ht9;}

				set {ht9 = value; this.Update();}
				
		}
		public float Ht10
		{

				get {return ht10;}

				set {ht10 = value; this.Update();}
				
		}

		public Font TextFont 
		{

				get {return fText;}

				set {fText= value;}
				
		}
		public Color TextFontColor
		{

				get {return cText;}

				set {cText = value;}
				
		}
		public Color TextFontColorSelected
		{

				get {return cTextSelected;}

				set {cTextSelected = value;}
				
		}
		
		public Font TextFontSelected
		{

				get {return fTextSelected;}

				set {fTextSelected = value;}
				
		}
		
		
		public override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            string typeface = string.Empty;

            if(ar)
                typeface = "Arial Unicode MS";
            else
                typeface = "Bitstream Cyberbit";

            // Fonts are created fresh for each paint at fixed sizes from the chosen typeface and
            // disposed at the end, so drawing does not read the TextFont or SubTextFont
            // properties.
            Font fSubText = new Font(typeface, 7, FontStyle.Regular);
            Font fRom = new Font(typeface, 8, FontStyle.Regular);
            Font fText = new Font(typeface, 7, FontStyle.Regular);

            Rectangle nxtRect = e.ClipRectangle;
            Rectangle r = nxtRect;


            SolidBrush bgb = new SolidBrush(Color.Sienna);
            SolidBrush b = new SolidBrush(Color.Gray);
            SolidBrush tBrush = new SolidBrush(Color.FromArgb(208, 43, 85));
            SolidBrush rBrush = new SolidBrush(Color.Blue);





            // Selection overrides striping: the row gets a sienna fill and all three text brushes
            // turn white. Otherwise even-indexed rows are filled white and odd ones light grey,
            // e.g. index 3 is grey.
            if (this.Selected)
            {
                g.FillRectangle(bgb, nxtRect);
                b.Color = Color.White;
                tBrush.Color = Color.White;
                rBrush.Color = Color.White;
            }
            else
                if (this.Index % 2 == 0)
                    using (SolidBrush white = new SolidBrush(Color.White)) g.FillRectangle(white, nxtRect);
                else
                    using (SolidBrush grey = new SolidBrush(Color.FromArgb(224, 224, 224))) g.FillRectangle(grey, nxtRect);

            // The border is drawn after the fill so the fill does not cover it.
            using (Pen border = new Pen(Color.FromArgb(255, 255, 255))) g.DrawRectangle(border, nxtRect);

            // Every band is the working-area width minus 15, not the clip width. Each next band
            // starts 2 pixels below the one above, e.g. ht2 = 20 gives r1 height 22, so r2 starts
            // at r1.Top + 24.
            Rectangle r1 = new Rectangle(r.Left + 2, r.Top + 2, Screen.PrimaryScreen.WorkingArea.Width - 15, (int) ht2 + 2);
            g.DrawString(transText + subText, fRom, tBrush, r1);

            // The second band's height comes from Ht1, not Ht2; with the default -1, r2 has height
            // -1 and r3 starts only 1 pixel below r2.Top.
            Rectangle r2 = new Rectangle(r1.Left, r1.Top + r1.Height + 2, Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht1);
            g.DrawString(this.text, fText, b, r2);

            // Each rectangle is computed whether or not its string is drawn, so an empty band
            // still keeps its space and the bands below stay at fixed offsets.
            Rectangle r3 = new Rectangle(r2.Left, r2.Top + (r2.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht3);
            if (roman != "")
            {
                g.DrawString("Romanization (beta) : " + this.roman, fSubText, rBrush, r3);
            }
            
            
            Rectangle r4 = new Rectangle(r3.Left, r3.Top + (r3.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht4);
            if (conjuc != "")
            {
                g.DrawString("Conjucation : " + this.conjuc, fSubText, rBrush, r4);
            }
            
            Rectangle r5 = new Rectangle(r4.Left, r4.Top + (r4.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht5);
            if (adverb != "")
            {
                g.DrawString("Adverb : " + this.adverb, fSubText, rBrush, r5);
            }
            
            Rectangle r6 = new Rectangle(r5.Left, r5.Top + (r5.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht6);
            if (noun != "")
            {
                g.DrawString("Noun : " + this.noun, fSubText, rBrush, r6);
            }

            Rectangle r7 = new Rectangle(r6.Left, r6.Top + (r6.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht7);
            if (interject != "")
            {
                g.DrawString("Interjection : " + this.interject, fSubText, rBrush, r7);
            }
            
            Rectangle r8 = new Rectangle(r7.Left, r7.Top + (r7.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int)ht8);
            if (abb != "")
            {
                g.DrawString("Abbreviation : " + this.abb, fSubText, rBrush, r8);
            }

            Rectangle r9 = new Rectangle(r8.Left, r8.Top + (r8.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int) ht9);
            if (verb != "")
            {
                g.DrawString("Verb : " + this.verb, fSubText, rBrush, r9);
            }

            // The cast applies to ht10 before the multiply, so the height is truncated and then
            // tripled, e.g. ht10 = 12.7 gives 12 * 3 = 36.
            Rectangle r10 = new Rectangle(r9.Left, r9.Top + (r9.Height + 2), Screen.PrimaryScreen.WorkingArea.Width - 15, (int) ht10*3);
            if (pronoun != "")
            {
                g.DrawString("Pronoun : " + this.pronoun, fSubText, rBrush, r10);
            }

            // Everything created in this paint is released here, including the brushes whose
            // colours were switched for selection.
            fSubText.Dispose();
            fRom.Dispose();
            fText.Dispose();
            bgb.Dispose();
            tBrush.Dispose();
            b.Dispose();
            rBrush.Dispose();

        }
        
		/// <summary>
		/// Breaks text at spaces into lines whose length stays under maxLength and returns them as
		/// strings in an ArrayList.
		/// </summary>
		public System.Collections.ArrayList Wrap(string text, int maxLength)
		{
			string[] words = text.Split(new char[] { ' ' });
			int currentLength = 0;
			// The capacity is only a starting size, but maxLength 0 throws DivideByZeroException
			// here.
			ArrayList materials = new ArrayList(text.Length / maxLength);
			string currentMaterial = "";
			bool newword = false;

			foreach (string word in words)
			{

				// Empty pieces from repeated spaces are skipped and do not change the running
				// length.
				if (word.Length > 0)
				{

					// A word starting with '<' opens a run that is appended regardless of
					// maxLength until a word containing '>' closes it; a word such as "<b>" opens
					// and closes the run in one step.
					if (word.Substring(0, 1) == "<")
						newword = true;

					if (newword) 
					{
						currentLength += word.Length + 1;
						// Inside a run, a line ending in '.' takes the next word without a space.
						if (currentMaterial.EndsWith("."))
						{
							currentMaterial += word;
						}
						else
							currentMaterial += " " + word;
					
						if (word.IndexOf(">") > -1)
							newword = false;
					} 
					else
					{
						// Uses strict less-than with one extra for the space. Wrap("ab cd ef", 6)
						// gives " ab" at length 3; cd would reach 6, so " ab" is emitted, and "cd
						// ef" reaches 5. The result is [" ab", "cd ef"], and the first line keeps
						// a leading space.
						if (currentLength + word.Length + 1 < maxLength)
						{
							currentMaterial += " " + word;
							currentLength += word.Length + 1;
						}
						else
						{
							// A word that is too long is never split. If the very first word does
							// not fit, an empty string is emitted first, e.g. Wrap("abcdef", 4)
							// gives ["", "abcdef"].
							materials.Add(currentMaterial);
							currentMaterial = word;
							currentLength = word.Length;
						}	
					}
				
				}
			}

			// The last partial line is added here, and empty text yields an empty list.
			if (currentMaterial != "")
				materials.Add(currentMaterial);

			return materials;
		}

	}

}
