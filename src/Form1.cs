/*
 * Runs the main window of a phrase translator: it sends the typed text to a web translation
 * service and keeps each result as an entry at the top of a history list, together with a
 * romanization and any word-class lists the service returns. A translation starts from the
 * Translate button or, in instant mode, from each text change, and runs getText on a worker
 * thread. getText builds the request from the current language codes, parses the JSON reply in
 * getTranslatedText and calls getRoman, which fills the shared word-class fields, then hands the
 * result to writeToList on the UI thread through SetFormVisible. Tapping an entry opens a dialog
 * that can translate that entry again with openConnection on the UI thread, or send, play or copy
 * it. The favorite pair, the default pair, the history size and the font choice all live in one
 * settings.xml file under a favorites root, which each settings method loads again and saves on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using mirabyte.Mobile.TouchControls2;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using GooTranslate2;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
namespace GooTranslate2
{
    /// <summary>
    /// The caption of touchPictureButton1 also serves as request state: "Translate" means idle and
    /// "Cancel Request" means a request thread is running.
    /// </summary>
    public class Form1 : Form
    {

        /// <summary>
        /// Language codes that are sent in the langpair and sl/tl query values. An empty code is
        /// filled from the matching label in getText, and a source code of "-" is sent as empty.
        /// </summary>
        public string fromLanCode=string.Empty;
        public string toLanCode=string.Empty;
        /// <summary>
        /// True when the screen is wider than 320 pixels. Every later icon change picks the Big or
        /// Small resource from this flag.
        /// </summary>
        public bool vga = false;
        /// <summary>
        /// Codes for translating a history entry a second time. writeToList uses them for its
        /// labels whenever toSubLanCode is not empty, and it clears both once it has drawn the
        /// entry.
        /// </summary>
        public string fromSubLanCode=string.Empty;
        public string toSubLanCode=string.Empty;
        /// <summary>
        /// Chooses between the main codes and the sub codes in getText, markUnmarkFav and
        /// markUnmarkDefault. In this file only the Translate click writes it, and it always writes
        /// false.
        /// </summary>
        public bool useSub = false;

        /// <summary>
        /// Instant-translation mode, set by the check box. When it is on, each text change starts a
        /// request, the busy cursor stays off and writeToList keeps a single entry.
        /// </summary>
        public bool useOne =  false;
        /// <summary>
        /// The newest request thread. A getText call that no longer matches this thread stops
        /// before it reads shared fields and before it draws.
        /// </summary>
        public Thread t;
        /// <summary>
        /// Lets only one getText run at a time, because every request reads and writes the same
        /// code, text and word-class fields.
        /// </summary>
        private object getTextLock = new object();
        /// <summary>
        /// Text of the current request. writeToList shows it as the Phrase line, and an empty value
        /// makes writeToList clear the list.
        /// </summary>
        public string text2beConverted=string.Empty;
        /// <summary>
        /// AppPath is the Anuvadak folder under the Personal folder, and filePath is settings.xml
        /// inside it. Form1_Load sets both.
        /// </summary>
        public string AppPath = string.Empty;
        public string filePath = string.Empty;
        /// <summary>
        /// Word-class lists that getRoman fills with comma-separated words and writeToList reads
        /// afterwards. An empty string means that class is not shown.
        /// </summary>
        public string abb = string.Empty;
        public string con = string.Empty;
        public string noun = string.Empty;
        public string interject = string.Empty;
        public string advrb = string.Empty;
        public string verb = string.Empty;
        public string pronoun = string.Empty;
        /// <summary>
        /// Maximum number of history entries. It is loaded from the numberofitems element and
        /// defaults to 10, and the menu offers 1 to 10.
        /// </summary>
        public int numberofitems=10;
        /// <summary>
        /// Font preference read from the font element. A value of 1 selects the Arial Unicode menu
        /// entry, and any other value selects Bitstream Cyberbit.
        /// </summary>
        public int pref = 1;


        /// <summary>
        /// Display names of the chosen languages. getText uses them to look up a code when a code
        /// field is empty.
        /// </summary>
        public string fromLabel=string.Empty;
        public string toLabel=string.Empty ;

        /// <summary>
        /// Whether the current pair is stored as the default (def) or as a favorite (favr).
        /// checkAndMarkDef and checkAndMarkFav keep these in step with the file.
        /// </summary>
        public bool def = false;
        public bool favr = false;

        /// <summary>
        /// Mirrors the checked state of the Arial menu entry. It sets the font flag on each history
        /// entry and the paste font.
        /// </summary>
        public bool arial = true;

        /// <summary>
        /// Holds the text of the history entry most recently tapped. It is passed to playTrans.
        /// </summary>
        public string tempText="hello";
        /// <summary>
        /// Builds the designer layout, then swaps in small or large images and sizes to suit the
        /// screen width.
        /// </summary>
        public Form1()
        {

            InitializeComponent();
            touchTextBox1.ExtraButton1Clicked += new System.EventHandler(touchTextBox1_ExtraButton1Clicked);
            // A working area 320 pixels wide or narrower gets the small image set and 24-pixel
            // buttons. Wider screens get the 48-pixel set and vga = true.
            if (Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                this.touchTextBox1.ExtraButton1 = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.delSmall);
                this.touchCheckBox1.ImageUnchecked = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.checkNewSmall);
                this.touchCheckBox1.ImageChecked = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.uncheckNewSmall);
                this.touchTextBox1.Height = 25;
                this.touchPictureButton7.BackgroundImage = global::GooTranslate2.Properties.Resources.pastesmall;
                this.touchPictureButton5.Height = 24; this.touchPictureButton5.Width = 24;
                this.touchPictureButton6.Height = 24; this.touchPictureButton6.Width = 24;
                this.touchPictureButton7.Height = 24; this.touchPictureButton7.Width = 24;
                this.touchTextBox1.Top -= 4;
                this.touchCheckBox1.Top += 4;
                vga = false;
            }
            else
            {
                this.touchTextBox1.ExtraButton1 = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.del);
                this.touchCheckBox1.ImageUnchecked = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.checkNew);
                this.touchCheckBox1.ImageChecked = AlphaImage.FromByteArray(global::GooTranslate2.Properties.Resources.uncheckNew);
                this.touchPictureButton7.BackgroundImage = global::GooTranslate2.Properties.Resources.paste;
                this.touchPictureButton5.Height = 48; this.touchPictureButton5.Width = 48;
                this.touchPictureButton6.Height = 48; this.touchPictureButton6.Width = 48;
                this.touchPictureButton7.Height = 48; this.touchPictureButton7.Width = 48;
                vga = true;
                
            }
                        

        }
        /// <summary>
        /// Sets a property by name from any thread. A call from a worker thread is sent to the
        /// control's UI thread with Invoke and runs again there.
        /// </summary>
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            if (control.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run the same method, and on
                // that second call InvokeRequired is false.
                control.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), new object[] { control, propertyName, propertyValue });
            }
            else
            {
                // Sets the property through reflection, so propertyName must name a public
                // settable property of the control, or InvokeMember throws.
                control.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }
        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue);
        /// <summary>
        /// Delegate type used by getTranslatedText to run setFromLabelOnButton on the UI thread.
        /// </summary>
        public delegate void setFromLabelOnButtonCallback(String text);
        /// <summary>
        /// Shows a detected source language on the From button, then refreshes the favorite and
        /// default markers for the new code pair.
        /// </summary>
        public void setFromLabelOnButton(string text)
        {
            touchPictureButton2.Text = text;
            checkAndMarkDef();
            checkAndMarkFav();
        }
        /// <summary>
        /// The clear button inside the text box empties it. In instant mode this also fires the
        /// text-changed handler, which clears the list.
        /// </summary>
        private void touchTextBox1_ExtraButton1Clicked(object sender, EventArgs e)
        {
            touchTextBox1.TextBoxText = "";
        }
        /// <summary>
        /// Swaps the button captions and then, through swapCultures, the codes, so that labels and
        /// codes stay paired.
        /// </summary>
        private void touchPictureButton4_Click(object sender, EventArgs e)
        {
            string temp = touchPictureButton2.Text;
            touchPictureButton2.Text = touchPictureButton3.Text;
            touchPictureButton3.Text = temp;
            swapCultures();
        }
        /// <summary>
        /// Exchanges the source and target codes and updates both markers, because the swapped pair
        /// may be stored differently from the old one.
        /// </summary>
        private void swapCultures()
        {
            string temp = fromLanCode;
            fromLanCode = toLanCode;
            toLanCode = temp;
            checkAndMarkDef();
            checkAndMarkFav();
        }
        /// <summary>
        /// Hides the soft keyboard, shows the language picker seeded with the current name and
        /// code, and takes the picker's langFullName and langFullCode once it closes.
        /// </summary>
        private void touchPictureButton2_Click(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = false;            
            // Whatever the picker holds when ShowDialog returns is copied to the button text,
            // fromLanCode and fromLabel.
            languages lang = new languages(touchPictureButton2.Text, fromLanCode);
            lang.ShowDialog();
            touchPictureButton2.Text = lang.langFullName;
            this.fromLanCode = lang.langFullCode;
            checkAndMarkFav();
            checkAndMarkDef();
            fromLabel = lang.langFullName;
        }

        /// <summary>
        /// Same as the source picker, but for the target side. The picker is created with an extra
        /// 0 argument.
        /// </summary>
        private void touchPictureButton3_Click(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = false;
            languages lang = new languages(touchPictureButton3.Text, toLanCode, 0);
            lang.ShowDialog();
            touchPictureButton3.Text = lang.langFullName;
            this.toLanCode = lang.langFullCode;
            checkAndMarkFav();
            checkAndMarkDef();
            toLabel = lang.langFullName;
        }
        /// <summary>
        /// Starts or cancels a translation, depending on the current caption of the button.
        /// </summary>
        private void touchPictureButton1_Click(object sender, EventArgs e)
        {

            // An empty text box does nothing, whatever the caption says.
            if (touchTextBox1.TextBoxText.Length < 1)
            {
                return;
            }

            // The caption is compared as a literal string, so any change to these caption texts
            // must also be made at 175, 186, 338 and 598.
            if (((TouchPictureButton)sender).Text == "Translate")
            {
                this.inputPanel1.Enabled = false;
                // Clears the sub codes so that writeToList labels the entry with the main codes.
                fromSubLanCode = string.Empty;
                toSubLanCode = string.Empty;
                text2beConverted = touchTextBox1.TextBoxText;
                useSub = false;
                
                // Stores the new thread in t before it starts, so the identity check at the top of
                // getText accepts it.
                ThreadStart job = new ThreadStart(getText);
                t = new Thread(job);
                t.Start();

                touchPictureButton1.Text = "Cancel Request";
                menuItem1.Enabled = true;


            }
            else if (((TouchPictureButton)sender).Text == "Cancel Request")
            {

                // t is always set here, because the caption only reads "Cancel Request" after a
                // thread has been started at 172.
                t.Abort();
                Cursor.Current = Cursors.Default;
                
                touchPictureButton1.Text = "Translate";
            }
            
        }

        /// <summary>
        /// Worker-thread body of a translation. It fetches the JSON translation, then the
        /// romanization and word classes, and passes both strings to the UI thread.
        /// </summary>
        private void getText()
        {
            // The requests share the codes, the phrase and the word-class fields, so they run one
            // at a time, and a request that a newer one (t) replaced ends without showing.
            lock (getTextLock)
            {
            if (t != Thread.CurrentThread) return;

            // In instant mode the cursor is left alone, so typing does not flash the wait cursor.
            if (!useOne)
                Cursor.Current = Cursors.WaitCursor;

            HttpWebRequest fromRequest;

            // Keeps the phrase for the romanization URL, which is sent later, after the
            // translation request has finished.
            string origText = text2beConverted;


            StringBuilder fromBuilder = new StringBuilder();

            // Reads the response in chunks of 8192 bytes.
            Byte[] fromBuffer = new byte[8192];
            // The decoder keeps a character whose bytes fall across two reads.
            Decoder fromDecoder = Encoding.UTF8.GetDecoder();
            // GetMaxCharCount gives the most characters that one full buffer can decode to, so
            // GetChars never overflows this array.
            char[] fromChars = new char[Encoding.UTF8.GetMaxCharCount(fromBuffer.Length)];

            string BaseAddress = "http://ajax.googleapis.com/ajax/services/language/translate";
            string convText=string.Empty;


            if (useSub == false)
            {

                // Codes can be empty after loading settings. The code is then looked up from the
                // label through the languages class.
                if (fromLanCode == "")
                {
                    languages lang = new languages();
                    fromLanCode = lang.getCode(fromLabel);
                    lang = null;
                }

                // "-" turns into an empty source, so the langpair reads like "|es". The reply's
                // detectedSourceLanguage then sets the source code in getTranslatedText.
                if (fromLanCode == "-") fromLanCode = "";
                if (toLanCode == "")
                {
                    languages lang = new languages();
                    toLanCode = lang.getCode(toLabel);
                    lang = null;
                }


                // The phrase is URL-encoded, but the codes and the "|" separator are added as they
                // are.
                fromRequest = (HttpWebRequest)HttpWebRequest.Create(
                    "http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&q="
                    + System.Web.HttpUtility.UrlEncode(text2beConverted) + "&langpair="+fromLanCode+"|" +
                    toLanCode);

            }
            else
            {
                // Second translation of a history entry, from its language (fromSubLanCode) into
                // the chosen one (toSubLanCode).
                fromRequest = (HttpWebRequest)HttpWebRequest.Create(
                    "http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&q="
                    + System.Web.HttpUtility.UrlEncode(text2beConverted) + "&langpair=" + fromSubLanCode + "|" +
                    toSubLanCode);
            }

            try
            {
                fromRequest.KeepAlive = true;
                // The response is closed however the read ends.
                using (HttpWebResponse httpFromResponse = (HttpWebResponse)fromRequest.GetResponse())
                {
                    Stream fromStream = httpFromResponse.GetResponseStream();

                    string strFrom = null;
                    int count = 0;

                    do
                    {
                        // Read returns 0 only at end of stream, which ends the loop. A shorter
                        // read still decodes only count bytes.
                        count = fromStream.Read(fromBuffer, 0, fromBuffer.Length);

                        if (count != 0)
                        {
                            // Decodes only the bytes read and appends the characters produced. A
                            // split multi-byte character is finished on the next read.
                            strFrom = new string(fromChars, 0, fromDecoder.GetChars(fromBuffer, 0, count, fromChars, 0));
                            fromBuilder.Append(strFrom);

                        }

                    } while (count > 0);


                    fromStream.Close();
                }
                // Aborts the request object once the response is closed.
                fromRequest.Abort();


                // Parses the JSON and can set fromLanCode to the detected language, so the
                // romanization URL below uses the detected code.
                convText = getTranslatedText(fromBuilder.ToString());

                string tempTrans = string.Empty;
                string roman = string.Empty;
                if (useSub == false)
                {
                    // Romanization request with the same phrase and pair. getRoman also resets and
                    // fills the word-class fields that writeToList reads.
                    tempTrans = "http://translate.google.com/translate_a/t?client=t&text=" +
                        System.Web.HttpUtility.UrlEncode(origText) + "&sl=" +
                        fromLanCode + "&hl=en&tl=" + toLanCode;
                    roman = getRoman(tempTrans);
                }
                else
                {
                    tempTrans = "http://translate.google.com/translate_a/t?client=t&text=" +
                       System.Web.HttpUtility.UrlEncode(origText) + "&sl=" +
                       fromSubLanCode + "&hl=en&tl=" + toSubLanCode;

                    roman = getRoman(tempTrans);
                }


                // Checked again after the network calls: a request replaced during those calls
                // does not draw its result.
                if (t != Thread.CurrentThread) return;
                // Hands both strings to the UI thread. writeToList then restores the caption and
                // cursor.
                SetFormVisible(convText,roman);
                return;
            }

            catch (WebException ex)
            {

                // Failures in the translation request, in the romanization request or in reading
                // either one land here as WebException.
                MessageBox.Show("CONWEBEXC1: Anuvadak requires active data connection to translate."
                       +  "Please connect your mobile device to internet."
                , "Error in Connecting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }

            catch (System.ArgumentOutOfRangeException ex)
            {

                // An ArgumentOutOfRangeException that escapes the parsing shows this generic
                // message.
                MessageBox.Show("ARGEXC1: Anuvadak encountered an error"
                , "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);



            }
            catch (System.Threading.ThreadAbortException ex)
            {

            }
            catch (Exception e)
            {

                // Any other failure, such as JSON that cannot be parsed or a missing
                // translatedText, shows this message.
                MessageBox.Show("CONEXC1: Anuvadak encountered an error"
                , "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            // Only an error gets here. The caption and cursor come back as writeToList sets them,
            // unless a newer request has taken them over.
            if (t == Thread.CurrentThread)
            {
                // The button belongs to the UI thread, so its caption is set through the
                // thread-safe helper. The cursor is set directly.
                SetControlPropertyThreadSafe(touchPictureButton1, "Text", "Translate");
                Cursor.Current = Cursors.Default;
            }
            }
        }

        /// <summary>
        /// Runs writeToList on the UI thread. From a worker thread it invokes itself through the
        /// delegate and blocks until the list is updated.
        /// </summary>
        private void SetFormVisible(String convText, String roman)
        {

            if (this.InvokeRequired)
            {
                SetFormVisibleCallBack d = new SetFormVisibleCallBack(SetFormVisible);
                this.Invoke(d, new object[] { convText, roman });
            }
            else
            {
                writeToList(convText,roman);
            }

        }


        /// <summary>
        /// Builds one history entry from the current fields: phrase, translation, romanization and
        /// each word class. It estimates the entry's height, inserts it at the top and trims the
        /// list to numberofitems.
        /// </summary>
        private void writeToList(String convText, String roman)
        {


            int height = 0;
            // PrepareAnimation comes before the item changes and UpdateList after them, at 593.
            touchListBox1.PrepareAnimation();
            // In instant mode the list holds only the newest entry.
            if (useOne)
                touchListBox1.Items.Clear();
            MyListItem item =new MyListItem(touchListBox1);
            // The Phrase label uses the sub source code whenever a sub-translation is being shown.
            if (toSubLanCode == string.Empty)
                item.Text = "Phrase (" + fromLanCode.ToUpper() + "):" + text2beConverted;
            else
                item.Text = "Phrase (" + fromSubLanCode.ToUpper() + "):" + text2beConverted;

            // Copies the font choice into the entry.
            if (arial)
                item.Arial = true;
            else
                item.Arial = false;
            item.ShowSubText = true;
            // Decodes a few HTML entities in the translation. "&amp;" is replaced last, so
            // "&amp;lt;" ends up as "&lt;" and not as "<".
            item.SubText = convText.Replace("\\u0026#39;", "'");
            item.SubText = item.SubText.Replace("&#34;", "\"");
            item.SubText = item.SubText.Replace("&#39;", "'");
            item.SubText = item.SubText.Replace("&quot;", "\"");
            item.SubText = item.SubText.Replace("&#60;", "<");
            item.SubText = item.SubText.Replace("&lt;", "<");
            item.SubText = item.SubText.Replace("&#62;", ">");
            item.SubText = item.SubText.Replace("&gt;", ">");
            item.SubText = item.SubText.Replace("&amp;", "&");

            // A UTF-8 round trip leaves valid text unchanged and turns any unpaired surrogate into
            // U+FFFD.
            byte[] bytes = Encoding.UTF8.GetBytes(item.SubText);
            item.SubText = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            item.Roman = roman;

            item.TextFontColor = Color.Gray;
            item.SubTextFontColor = Color.Black;
            // The Tag holds the target code of the entry. The item-click handler uses it as the
            // source of a second translation.
            if (toSubLanCode == string.Empty)
                item.Tag = toLanCode;
            else
                item.Tag = toSubLanCode;
            // Every entry routes taps to subMenu1_OnItemClick.
            item.OnItemClick += new mirabyte.Mobile.TouchControls2.TouchListItem.ItemClick(subMenu1_OnItemClick);

            Graphics g1 = this.CreateGraphics();
            // Heights are measured with 8-point bold Arial, whatever font the entry is drawn in.
            Font font1 = new Font("Arial", 8, System.Drawing.FontStyle.Bold);
            SizeF size1 = g1.MeasureString(item.Text, font1);
            // Wrapping estimate: when the single-line width exceeds the screen, the height is
            // multiplied by (ratio + 2). With a width of 960 on a 480 screen the ratio is 2, so
            // the height is multiplied by 4.
            if (size1.Width > Screen.PrimaryScreen.WorkingArea.Width)
            {


                float temp = size1.Width / Screen.PrimaryScreen.WorkingArea.Width;
                size1.Height = size1.Height * (temp + 2);

            }
            // Each measured section height goes into its own Ht field, and the total is summed
            // into height.
            item.Ht1 = size1.Height;

            height += (int)size1.Height;

            Graphics g2 = this.CreateGraphics();
            string sub = string.Empty;

            if (toSubLanCode == string.Empty)
                sub = "Translation (" + toLanCode.ToUpper() + "):";
            else
                sub = "Translation (" + toSubLanCode.ToUpper() + "):";

            item.TText = sub;
            // The measured string includes the "Translation (XX):" label that is drawn before the
            // translation.
            SizeF size2 = g2.MeasureString(sub + item.SubText, font1);

            if (size2.Width > Screen.PrimaryScreen.WorkingArea.Width)
            {


                float temp = size2.Width / Screen.PrimaryScreen.WorkingArea.Width;
                size2.Height = size2.Height * (temp + 2);
            }
            item.Ht2 = size2.Height;

            height += (int)size2.Height;

            SizeF size3=new SizeF();
            // The romanization section is measured and counted only when getRoman returned some
            // text.
            if (roman != "")
            {
                Graphics g3 = this.CreateGraphics();
                size3 = g3.MeasureString("Romanization (beta) : " + item.Roman, font1);

                if (size3.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size3.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size3.Height = size3.Height * (temp + 2);

                }

                item.Ht3 = size3.Height;
                height += (int)size3.Height;
            }
            SizeF size4 = new SizeF();
            // Each word-class section below follows the same pattern: it is skipped when the field
            // is empty, and its commas gain a space before measuring, so "fast,quick" becomes
            // "fast, quick".
            if (con != "")
            {
                item.Conjunction = con;
                item.Conjunction = item.Conjunction.Replace(",", ", ");
                Graphics g4 = this.CreateGraphics();
                size4 = g4.MeasureString("Conjunction : " + item.Conjunction, font1);

                if (size4.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size4.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size4.Height = size4.Height * (temp + 2);

                }

                item.Ht4 = size4.Height;
                height += (int)size4.Height;
            }
            SizeF size5 = new SizeF();
            if (advrb != "")
            {
                item.Adverb = advrb;
                item.Adverb = item.Adverb.Replace(",", ", ");
                Graphics g5 = this.CreateGraphics();
                size5 = g5.MeasureString("Adverb : " + item.Adverb, font1);

                if (size5.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size5.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size5.Height = size5.Height * (temp + 2);

                }

                item.Ht5 = size5.Height;
                height += (int)size5.Height;
            }
            SizeF size6 = new SizeF();
            if (noun != "")
            {
                // Noun, interjection, abbreviation, verb and pronoun work like the conjunction and
                // adverb sections above.
                item.Noun = noun.Replace(",", ", ");
                Graphics g6 = this.CreateGraphics();
                size6 = g6.MeasureString("Noun : " + item.Noun, font1);

                if (size6.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size6.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size6.Height = size6.Height * (temp + 2);

                }

                item.Ht6 = size6.Height;
                height += (int)size6.Height;
            }
            SizeF size7 = new SizeF();
            if (interject != "")
            {
                item.Interject = interject.Replace(",", ", ");
                Graphics g7 = this.CreateGraphics();
                size7 = g7.MeasureString("Interjection : " + item.Interject, font1);

                if (size7.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size7.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size7.Height = size7.Height * (temp + 2);

                }

                item.Ht7 = size7.Height;
                height += (int)size7.Height;
            }
            SizeF size8 = new SizeF();
            if (abb != "")
            {
                item.Abb = abb.Replace(",", ", ");
                Graphics g8 = this.CreateGraphics();
                size8 = g8.MeasureString("Abbreviation : " + item.Abb, font1);

                if (size8.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size8.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size8.Height = size8.Height * (temp + 2);

                }

                item.Ht8 = size8.Height;
                height += (int)size8.Height;
            }
            SizeF size9 = new SizeF();
            if (verb != "")
            {
                item.Verb = verb.Replace(",", ", ");
                Graphics g9 = this.CreateGraphics();
                size9 = g9.MeasureString("Verb : " + item.Verb, font1);

                if (size9.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size9.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size9.Height = size9.Height * (temp + 2);

                }

                item.Ht9 = size9.Height;
                height += (int)size9.Height;
            }
            SizeF size10 = new SizeF();
            if (pronoun != "")
            {
                item.Pronoun = pronoun.Replace(",", ", ");
                Graphics g10 = this.CreateGraphics();
                size10 = g10.MeasureString("Pronoun : " + item.Pronoun, font1);

                if (size10.Width > Screen.PrimaryScreen.WorkingArea.Width)
                {

                    float temp = size10.Width / Screen.PrimaryScreen.WorkingArea.Width;
                    size10.Height = size10.Height * (temp + 2);

                }

                item.Ht10 = size10.Height;
                height += (int)size10.Height;
            }

            // Adds 20 pixels of padding to the summed section heights.
            item.Height = height + 20;
            // An empty phrase, as after a clear in instant mode, empties the list instead of
            // adding an entry.
            if (text2beConverted != "")
                touchListBox1.Items.Insert(0, item);
            else
                touchListBox1.Items.Clear();
            // Only one entry is added per call, so at most one has to go. With numberofitems 3 and
            // four entries, index 3, the oldest, is removed.
            if(touchListBox1.Items.Count>=numberofitems+1)
            touchListBox1.Items.RemoveAt(numberofitems);


            touchListBox1.UpdateList();


            // Resets the sub codes so the next plain translation uses the main codes, and puts the
            // button and cursor back to idle.
            fromSubLanCode = string.Empty;
            toSubLanCode = string.Empty;
            touchPictureButton1.Text = "Translate";
            Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Synchronous translation on the UI thread, used for the second translation of a history
        /// entry. Errors propagate to the caller, which reports them.
        /// </summary>
        private void openConnection(string text,Boolean useSub)
        {
            
            Cursor.Current = Cursors.WaitCursor;
            // Overwrites text2beConverted, so the new entry shows the tapped translation as its
            // Phrase.
            text2beConverted = text;

            HttpWebRequest fromRequest;


            StringBuilder fromBuilder = new StringBuilder();
            Byte[] fromBuffer = new byte[8192];
            Decoder fromDecoder = Encoding.UTF8.GetDecoder();
            char[] fromChars = new char[Encoding.UTF8.GetMaxCharCount(fromBuffer.Length)];

            // This parameter hides the useSub field, which keeps its own value.
            if (useSub == false)
                fromRequest = (HttpWebRequest)HttpWebRequest.Create(
                    "http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&q=" + System.Web.HttpUtility.UrlEncode(text2beConverted) + "&langpair=" + fromLanCode + "|" +
                    toLanCode);
            else
                fromRequest = (HttpWebRequest)HttpWebRequest.Create(
                    "http://ajax.googleapis.com/ajax/services/language/translate?v=1.0&q=" + System.Web.HttpUtility.UrlEncode(text2beConverted) + "&langpair=" + fromSubLanCode + "|" +
                    toSubLanCode);

            fromRequest.KeepAlive = true;
            using (HttpWebResponse httpFromResponse = (HttpWebResponse)fromRequest.GetResponse())
            {
                Stream fromStream = httpFromResponse.GetResponseStream();

                string strFrom = null;
                int count = 0;

                do
                {
                    count = fromStream.Read(fromBuffer, 0, fromBuffer.Length);
                    if (count != 0)
                    {
                        strFrom = new string(fromChars, 0, fromDecoder.GetChars(fromBuffer, 0, count, fromChars, 0));
                        fromBuilder.Append(strFrom);
                    }

                } while (count > 0);


                fromStream.Close();

                // The explicit Close comes before the using block's own dispose, so the response
                // is closed before Abort.
                httpFromResponse.Close();
            }
            fromRequest.Abort();

            // Like getText, this can overwrite fromLanCode with a detected source code.
            string convText = getTranslatedText(fromBuilder.ToString());

            string tempTrans = string.Empty;
            string roman = string.Empty;
            if (useSub == false)
            {
                tempTrans = "http://translate.google.com/translate_a/t?client=t&text=" +
                    System.Web.HttpUtility.UrlEncode(text) + "&sl=" +
                    fromLanCode + "&hl=en&tl=" + toLanCode;
                roman = getRoman(tempTrans);
            }
            else
            {
                tempTrans = "http://translate.google.com/translate_a/t?client=t&text=" +
                   System.Web.HttpUtility.UrlEncode(text) + "&sl=" +
                   fromSubLanCode + "&hl=en&tl=" + toSubLanCode;
                roman = getRoman(tempTrans);
            }


            // Already on the UI thread, so the result goes straight to writeToList.
            SetConvText(convText,roman);

        }

        /// <summary>
        /// Fetches the raw reply for the given URL. It returns the romanization cut from that reply
        /// and, as a side effect, resets and fills the seven word-class fields.
        /// </summary>
        private string getRoman(string p)
        {
            HttpWebRequest fromRequest;
            StringBuilder fromBuilder = new StringBuilder();
            Byte[] fromBuffer = new byte[8192];

            fromRequest = (HttpWebRequest)HttpWebRequest.Create(p);


            fromRequest.ContentType = "text/html";
            // Sends a desktop browser user agent and Accept header with the request.
            fromRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; en-US; rv:1.9.2.3) Gecko/20100401 Firefox/3.6.3";
            fromRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            fromRequest.KeepAlive = true;
            // The two using statements cover only the single Append below, so the reader and
            // response are closed right after ReadToEnd.
            using (HttpWebResponse response = fromRequest.GetResponse() as HttpWebResponse)
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))

            fromBuilder.Append(sr.ReadToEnd());
            fromRequest.Abort();

            String lastPart = String.Empty;
            string newPage = string.Empty;
            try
            {
                // Clears all seven word-class fields first, so a reply with no classes, or a
                // failed parse, leaves no values from the previous phrase.
                abb = ""; interject = ""; noun = ""; con = ""; verb = ""; pronoun = ""; advrb = "";
                // The "verb" and "noun" tests also match "adverb" and "pronoun", so this branch
                // runs if any class name appears anywhere in the reply.
                if (fromBuilder.ToString().Contains("adverb") || fromBuilder.ToString().Contains("pronoun") || 
                    fromBuilder.ToString().Contains("verb") || fromBuilder.ToString().Contains("conjunction")||
                    fromBuilder.ToString().Contains("noun")||fromBuilder.ToString().Contains("interjection")||
                    fromBuilder.ToString().Contains("abbreviation"))
                {
                    // Cuts the reply at the first "]]", then keeps the text from the last comma
                    // before that point to the cut.
                    lastPart = fromBuilder.ToString().Substring(0, fromBuilder.ToString().IndexOf("]]"));
                    
                    int i = lastPart.LastIndexOf(',');

                    lastPart = lastPart.Substring(i, lastPart.Length - i);
                    if (fromBuilder.ToString().Contains("adverb"))
                    {
                        // The lazy group stops at the first "]" after the class name. For a body
                        // such as "adverb",["fast","quickly"], the group is ,["fast","quickly" and
                        // the steps below turn it into fast,quickly.
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"adverb\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        // Remove(0, 2) drops the leading comma and bracket, and the next Remove
                        // drops the trailing quote. A group shorter than three characters throws
                        // ArgumentOutOfRangeException, which the catch turns into an empty
                        // romanization.
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        advrb = result;
                    }
                    // Word boundaries keep "adverb" from counting as "verb", because no boundary
                    // lies between "d" and "v".
                    if (Regex.IsMatch(fromBuilder.ToString(), @"\bverb\b"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"verb\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        verb = result;
                    }
                    // This test has no boundaries, but the pattern below needs a quote right
                    // before "pronoun".
                    if (Regex.IsMatch(fromBuilder.ToString(), @"pronoun"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"pronoun\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        pronoun = result;
                    }
                    if (fromBuilder.ToString().Contains("conjunction"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"conjunction\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        con = result;
                    }
                    // The boundary keeps "pronoun" from counting as "noun".
                    if (Regex.IsMatch(fromBuilder.ToString(), @"\bnoun\b"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"noun\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        noun = result;
                    }
                    if (fromBuilder.ToString().Contains("interjection"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"interjection\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        interject = result;
                    }
                    if (fromBuilder.ToString().Contains("abbreviation"))
                    {
                        MatchCollection matches = Regex.Matches(fromBuilder.ToString(), "\"abbreviation\"\\s*(.*?)]]*", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        string result = matches[0].Groups[1].Value.Trim();


                        result = result.Trim();
                        result = result.Remove(0, 2);
                        result = result.Remove(result.Length - 1, 1);
                        result = result.Replace("\"", "");
                        abb = result;
                    }
                }
                else
                {
                    // With no word classes, the cut is at the last "]]" rather than at the first
                    // one.
                    verb = string.Empty; interject = string.Empty; noun = string.Empty;
                    con = string.Empty; abb = string.Empty; advrb = string.Empty;
                    lastPart = fromBuilder.ToString().Substring(0, fromBuilder.ToString().LastIndexOf("]]"));

                    int i = lastPart.LastIndexOf(',');

                    lastPart = lastPart.Substring(i, lastPart.Length - i);

                }
               
                // Strips the comma, the quote and the closing quote from lastPart: for the text
                // ,"namaste" the result is namaste.
                newPage=lastPart;
                newPage = newPage.Trim();
                newPage = newPage.Remove(0, 2);
                newPage = newPage.Remove(newPage.Length - 1, 1);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                newPage = "";
            }


            // Two lists compared by position after their spaces are removed. Each character found
            // in the first list is replaced by the character at the same index in the second, so
            // "Ȧ" at index 0 becomes "A", and a comma at index 1 maps to itself.
            string normal = " Ȧ,ȧ,  Ạ,ạ , Ặ,ặ , Ậ,ậ,  Ǡ,ǡ , Ḃ,ḃ , Ḅ,ḅ , Ċ,ċ , Ḋ,ḋ , Ḍ,ḍ , Ė,ė , Ẹ,ẹ , Ḟ,ḟ,  Ġ,ġ,  Ḣ,ḣ,  Ḥ,ḥ, I,i,  İ,i , I,ı,  Ị,ị , Ḳ,ḳ,  Ḷ,ḷ , Ṁ,ṁ , Ṃ,ṃ , Ṅ,ṅ , Ṇ,ṇ , Ȯ,ȯ , Ọ,ọ , Ợ,ợ,  Ṗ,ṗ , Ṙ,ṙ , Ṛ,ṛ , Ṡ,ṡ , Ṣ,ṣ , ẛ,  Ṫ,ṫ , Ṭ,ṭ , Ụ,ụ , Ự,ự,  Ṿ,ṿ,  Ẇ,ẇ,  Ẉ,ẉ,  Ẋ,ẋ,  Ẏ,ẏ,  Ỵ,ỵ,  Ż,ż,  Ẓ,ẓ";
            string special = " A,a,  A,a , A,a , A,a,  A,a , B,b , B,b , C,c , D,d , D,d , E,e , E,e , F,f,  G,g,  H,h,  H,h, I,i,  I,i , I,i,  I,i , K,k,  L,l , M,m , M,m , N,n , N,n , O,o , O,o , O,o,  P,p , R,r , R,r , S,s , S,s , s,  T,t , T,t , U,u , U,u,  V,v,  W,w,  W,w,  X,x,  Y,y,  Y,y,  Z,z,  Z,z";
            normal = normal.Replace(" ", "");
            special = special.Replace(" ", "");

            int val = -1;

            // foreach walks the string as it was when the loop started, while Replace changes
            // every occurrence in the newPage variable.
            foreach (char c in newPage)
            {
                if (c.ToString() != " ")
                {
                    if (normal.Contains(c))
                    {
                        val = normal.IndexOf(c);
                        newPage = newPage.Replace(c, special[val]);
                    }
                }
            }
            // These pairs are a base letter followed by a combining mark. The loop above handles
            // single characters, so the pairs are stripped here.
            if (newPage.Contains("i̱")) newPage = newPage.Replace("i̱", "i");
            if (newPage.Contains("I̱")) newPage = newPage.Replace("I̱", "I");
            if (newPage.Contains("o̱")) newPage = newPage.Replace("o̱", "o");
            if (newPage.Contains("í̱")) newPage = newPage.Replace("í̱", "i");
            if (newPage.Contains("f̱")) newPage = newPage.Replace("f̱", "f");
            if (newPage.Contains("ó̱")) newPage = newPage.Replace("ó̱", "o");
            if (newPage.Contains("ṅ")) newPage = newPage.Replace("ṅ", "n");
            if (newPage.Contains("r̥")) newPage = newPage.Replace("r̥", "r");

            return newPage;

        }
        /// <summary>
        /// Delegate that SetFormVisible uses to call itself on the UI thread.
        /// </summary>
        private delegate void SetFormVisibleCallBack(String p, String q);


        /// <summary>
        /// Passes the result straight to writeToList for the synchronous path in openConnection.
        /// </summary>
        private void SetConvText(String convText,String Roman)
        {
            writeToList(convText,Roman);
        }

        /// <summary>
        /// A tap on a history entry opens the language dialog with that entry's target code. It
        /// then acts on whichever flag the dialog set: second translation, SMS, email, play, play
        /// through the other service, or copy.
        /// </summary>
        private void subMenu1_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            this.inputPanel1.Enabled = false;
            string subText = ((MyListItem)sender).SubText;
            tempText = subText;
            languages lang;
            // Translations longer than 100 characters pass true as the third picker argument.
            if ((((MyListItem)sender).SubText.Length) > 100)
            {
                lang = new languages(false, ((MyListItem)sender).Tag.ToString(),true);
            }
            else
            {
                lang = new languages(false, ((MyListItem)sender).Tag.ToString(), false);
                
            }
            lang.ShowDialog();

            // No action flag and not closed means a language was chosen, which leads to a second
            // translation.
            if (lang.closed == false && lang.email==false 
                && lang.sms==false && lang.play==false && lang.copy==false &&
                lang.playBing==false)
            {
                if (lang.dontProcessSubLang == false)
                {
                    // The entry's Tag becomes the source and the chosen language the target.
                    // writeToList shows and then clears these codes.
                    this.toSubLanCode = lang.langFullCode;
                    this.fromSubLanCode = ((MyListItem)sender).Tag.ToString();
                    try
                    {
                        // The sub-translation runs on the UI thread, and its errors show the same
                        // messages as getText.
                        openConnection(((MyListItem)sender).SubText, true);
                    }
                    catch (WebException)
                    {
                        MessageBox.Show("CONWEBEXC1: Anuvadak requires active data connection to translate."
                               + "Please connect your mobile device to internet."
                        , "Error in Connecting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("CONEXC1: Anuvadak encountered an error"
                        , "Error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }
                }
                Cursor.Current = Cursors.Default;
            }
            else if (lang.sms == true)
            {
                // Opens the compose screen prefilled with the translation, for an SMS or an email.
                SmsMessage sms = new SmsMessage();
                sms.Body = ((MyListItem)sender).SubText;
                MessagingApplication.DisplayComposeForm(sms);
            }
            else if (lang.email == true)
            {
                    EmailMessage email = new EmailMessage();
                    email.BodyText = ((MyListItem)sender).SubText;
                    MessagingApplication.DisplayComposeForm(email);
            }
            else if (lang.play == true)
            {
                String toPlay = ((MyListItem)sender).SubText;
                tempText=toPlay;
                // The boolean argument is true for play and false for playBing. Playback runs on
                // its own thread, so the UI stays responsive.
                playTrans pt = new playTrans(sender, tempText,true);

                ThreadStart job = new ThreadStart(pt.play);
                Thread tc = new Thread(job);
                tc.Start();


            }
            else if (lang.playBing == true)
            {
                String toPlay = ((MyListItem)sender).SubText;
                tempText = toPlay;
                playTrans pt = new playTrans(sender,tempText, false);

                ThreadStart job = new ThreadStart(pt.play);
                Thread tc = new Thread(job);
                tc.Start();


            }
            else if (lang.copy == true)
            {
                String tocopy = ((MyListItem)sender).SubText;
                // Puts the translation text on the clipboard and confirms with a message box.
                System.Windows.Forms.Clipboard.SetDataObject(tocopy);
                MessageBox.Show("Text Copied");


            }
            try
            {
                // Clears the entry's selection highlight. Any failure, such as an entry removed in
                // the meantime, is ignored.
                touchListBox1.Items[((MyListItem)sender).Index].Selected = false;
            }
            catch (Exception ex)
            {

            }




        }

        /// <summary>
        /// Percent-encodes every character that is not a letter or digit using its UTF-16 code,
        /// with at least two hex digits: a space becomes %20, "é" becomes %E9 and "€" becomes
        /// %20AC.
        /// </summary>
        public string MyUrlEncode(string str)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char ch in str)
            {
                if (char.IsLetterOrDigit(ch))
                    builder.Append(ch);
                else
                    builder.AppendFormat("%{0:X02}", (int)ch);
            }
            return builder.ToString();
        }



        /// <summary>
        /// Downloads a URL with GET and writes the body to localFile, which FileMode.Create creates
        /// or overwrites.
        /// </summary>
        public void DownloadFileBinary(string localFile, string downloadUrl,bool mp3)
        {
            HttpWebRequest fromRequest = (HttpWebRequest)HttpWebRequest.Create(downloadUrl);

            fromRequest.Method = "GET";
            // The mp3 flag chooses the content type sent with the request.
            if (mp3)
                fromRequest.ContentType = "audio/mpeg";
            else
                fromRequest.ContentType = "\taudio/x-wav";

            
            fromRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; en-US; rv:1.9.2.3) Gecko/20100401 Firefox/3.6.3";
            fromRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            // The response, its stream and the file are each disposed by their own using, even if
            // a read or write throws.
            using (HttpWebResponse httpFromResponse = (HttpWebResponse)fromRequest.GetResponse())
            using (Stream fromStream = httpFromResponse.GetResponseStream())
            using (FileStream localFileStream = new FileStream(localFile, FileMode.Create))
            {
                // Loop through the buffer until the buffer is empty
                byte[] b = new byte[4096];
                int fromContentLength = fromStream.Read(b, 0, b.Length);
                while (fromContentLength > 0)
                {
                    localFileStream.Write(b, 0, fromContentLength);
                    fromContentLength = fromStream.Read(b, 0, b.Length);
                }

                // Close the file stream and the response stream
                localFileStream.Close();
                fromStream.Close();
            }
        }
        


        /// <summary>
        /// Parses the service's JSON and returns responseData.translatedText with whitespace
        /// trimmed.
        /// </summary>
        private string getTranslatedText(String p)
        {

            JObject json = JObject.Parse(p);
            string tempTrans = (string)json["responseData"]["translatedText"];
            string tempFrom = (string)json["responseData"]["detectedSourceLanguage"];
            
            // When the reply reports a detected source language, that code replaces fromLanCode,
            // and its name is shown on the From button and stored in fromLabel.
            if (tempFrom != null)
            {
                this.fromLanCode = tempFrom;
                languages lang = new languages(1);
                String tempLabel = lang.getText(fromLanCode);
                // This runs on the worker thread, so the button is updated through Invoke, which
                // also refreshes the markers.
                touchPictureButton2.Invoke(new Form1.setFromLabelOnButtonCallback(this.setFromLabelOnButton), new object[] { tempLabel });
                fromLabel = tempLabel;
            }
            tempTrans = tempTrans.Trim();
            return tempTrans;
        }


        /// <summary>
        /// Creates the settings folder if it is missing and, when settings.xml exists, loads
        /// favorites, the default pair, the history size and the font. It finally copies the font
        /// choice into arial.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {

            AppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Anuvadak");
            filePath = Path.Combine(AppPath, "settings.xml");

            // Removes the designer's fixed 1 to 10 entries. loadNumberOfItems builds new ones with
            // click handlers.
            menuItem6.MenuItems.Clear();
            if (!Directory.Exists(AppPath))
            {
                Directory.CreateDirectory(AppPath);
            }
            if (File.Exists(filePath))
            {
                loadFavs();
                loadDefs();
                loadNumberOfItems();
                fromLabel = touchPictureButton2.Text;
                toLabel = touchPictureButton3.Text;
                
                // checkTheFont sets the checked menu entry, and that entry decides arial at 1060,
                // so it has to run first.
                checkTheFont();
            }
            else
            {
                // With no file: 10 history entries, English to Spanish, and an "(empty)" entry in
                // the favorites menu.
                numberofitems = 10;
                loadNumberOfItems();
                fromLanCode = "en";
                toLanCode = "es";
                MenuItem favItem = new MenuItem();
                favItem.Text = "(empty)";
                menuItem10.MenuItems.Add(favItem);
                fromLabel = touchPictureButton2.Text;
                toLabel = touchPictureButton3.Text;
               
            }
            // arial follows the checked state of the Arial menu entry.
            if (menuItem22.Checked)
            {
                arial = true;
            }
            else
            {
                arial = false;
            }
        }
        /// <summary>
        /// Reads the font element's first attribute into pref and checks the matching menu entry.
        /// With no font element, pref is 1.
        /// </summary>
        private void checkTheFont()
        {
            Boolean isFav = false;
            XmlTextReader reader = new XmlTextReader(filePath);
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = null;
            xmlDoc.Load(reader);
            // Looks among the document's top-level nodes for one named favorites. The loop after
            // it needs that root to exist.
            for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
            {
                if (xmlDoc.ChildNodes[i].Name == "favorites")
                {
                    root = xmlDoc.ChildNodes[i];
                    break;
                }
            }
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if (root.ChildNodes[i].Name == "font")
                {
                    isFav = true;
                    // Reads the attribute by position, the first one being pref as written by the
                    // font menu handlers.
                    pref = int.Parse(root.ChildNodes[i].Attributes[0].Value);
                    break;
                }
            }
            reader.Close();
            root = null;
            xmlDoc = null;
            if (!isFav)
            {
                pref = 1;
            }
            if (pref == 1)
            {
                menuItem22.Checked = true;
                menuItem23.Checked = false;
            }
            else
            {
                menuItem22.Checked = false;
                menuItem23.Checked = true;
            }
        }
        /// <summary>
        /// Reads the history size from the file, using 10 if the file or element is missing, and
        /// rebuilds the ten numbered menu entries with the current one checked.
        /// </summary>
        private void loadNumberOfItems()
        {
            menuItem6.MenuItems.Clear();
            Boolean isFav = false;
            if (File.Exists(filePath))
            {
                XmlTextReader reader = new XmlTextReader(filePath);
                XmlDocument xmlDoc = new XmlDocument();
                XmlNode root = null;
                xmlDoc.Load(reader);
                for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
                {
                    if (xmlDoc.ChildNodes[i].Name == "favorites")
                    {
                        root = xmlDoc.ChildNodes[i];
                        break;
                    }
                }
                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    if (root.ChildNodes[i].Name == "numberofitems")
                    {
                        isFav = true;
                        numberofitems = int.Parse(root.ChildNodes[i].Attributes[0].Value);
                        break;
                    }
                }
                reader.Close();
                root = null;
                xmlDoc = null;
            }
            if (!isFav)
            {
                numberofitems = 10;
            }
            MenuItem mn = null;
            // Entries 1 to 10 are created. A stored value outside that range checks none of them.
            for (int j = 1; j <= 10; j++)
            {
                mn = new MenuItem();
                mn.Text = j.ToString();
                if (j == numberofitems)
                    mn.Checked = true;
                mn.Click += new EventHandler(mn1_Click);
                menuItem6.MenuItems.Add(mn);
            }
        }
        /// <summary>
        /// Saves the chosen history size to the file, rebuilds the menu and removes surplus history
        /// entries.
        /// </summary>
        private void mn1_Click(object sender, EventArgs e)
        {
            String action = ((MenuItem)sender).Text;
            string file = Path.Combine(AppPath, "settings.xml");

            numberofitems = int.Parse(action);
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                // Removes and saves any existing numberofitems element first, so at most one is
                // kept in the file.
                XmlNode node = document.SelectSingleNode("/favorites/numberofitems");
                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                    document.Save(file);
                }
                // Loads the file again after the removal was saved and appends the new element.
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("numberofitems");
                root.AppendChild(fav);
                fav.SetAttribute("num", action);
                doc.Save(file);
            }
            else
            {
                // With no file, it writes a document with an empty favorites root. Closing the
                // writer closes the open element.
                XmlTextWriter _writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                _writer.Formatting = System.Xml.Formatting.Indented;
                _writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                _writer.WriteStartElement("favorites");
                _writer.Close();
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("numberofitems");
                root.AppendChild(fav);
                fav.SetAttribute("num", action);
                doc.Save(file);

            }
            loadNumberOfItems();
            // Removes entries from the end. With 10 entries and a new size of 3, indices 9 down to
            // 3 go.
            if (touchListBox1.Items.Count >= numberofitems)
            {
                for (int i = touchListBox1.Items.Count - 1; i >= numberofitems; i--)
                {

                    touchListBox1.Items.RemoveAt(i);

                }
                touchListBox1.UpdateList(AnimationDirection.FadeIn, AnimationType.Linear, false);
            }
        }

        /// <summary>
        /// Applies the stored default pair to the codes and buttons, or English to Spanish when
        /// none is stored, then refreshes both markers.
        /// </summary>
        private void loadDefs()
        {

            Boolean isFav = false;
            XmlTextReader reader = new XmlTextReader(filePath);
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = null;
            xmlDoc.Load(reader);
            for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
            {
                if (xmlDoc.ChildNodes[i].Name == "favorites")
                {
                    root = xmlDoc.ChildNodes[i];
                    break;
                }
            }
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if (root.ChildNodes[i].Name == "default")
                {
                    isFav = true;
                    // Attributes are read by position: 1 fromCode, 2 toCode, 3 fromText, 4 toText.
                    // This follows the order markUnmarkDefault writes them in.
                    fromLanCode = root.ChildNodes[i].Attributes[1].Value;
                    toLanCode = root.ChildNodes[i].Attributes[2].Value;
                    touchPictureButton2.Text = root.ChildNodes[i].Attributes[3].Value;
                    touchPictureButton3.Text = root.ChildNodes[i].Attributes[4].Value;
                    break;
                }
            }
            reader.Close();
            root = null;
            xmlDoc = null;
            if (!isFav)
            {
                fromLanCode = "en";
                toLanCode = "es";
                touchPictureButton2.Text = "English";
                touchPictureButton3.Text = "Spanish";
            }
            checkAndMarkFav();
            checkAndMarkDef();

        }

        /// <summary>
        /// Rebuilds the favorites menu with one entry per favorite element, or one "(empty)" entry
        /// when there are none.
        /// </summary>
        private void loadFavs()
        {
            Boolean isFav = false;
            XmlTextReader reader = new XmlTextReader(filePath);
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = null;
            xmlDoc.Load(reader);
            menuItem10.MenuItems.Clear();
            // This search has no break, so the last top-level node named favorites wins.
            for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
            {
                if (xmlDoc.ChildNodes[i].Name == "favorites")
                {
                    root = xmlDoc.ChildNodes[i];
                }
            }
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                if (root.ChildNodes[i].Name == "favorite")
                {
                    isFav = true;
                    MenuItem mn = new MenuItem();
                    // The entry text has the form "fromText > toText (id)", for example "English >
                    // Spanish (en|es)". extractTextFromFavLangs reads the id back from the
                    // parentheses.
                    mn.Text = root.ChildNodes[i].Attributes[3].Value+" > "+ 
                        root.ChildNodes[i].Attributes[4].Value + " (" + root.ChildNodes[i].Attributes[0].Value + ")";
                    mn.Click += new EventHandler(mn_Click);
                    menuItem10.MenuItems.Add(mn);
                }
            }
            if (!isFav)
            {
                MenuItem mn = new MenuItem();
                mn.Text = "(empty)";
                menuItem10.MenuItems.Add(mn);
            }
            reader.Close();
            root = null;
            xmlDoc = null;
        }
        /// <summary>
        /// Applying the favorite happens inside extractTextFromFavLangs.
        /// </summary>
        private void mn_Click(object sender, EventArgs e)
        {
            String action = ((MenuItem)sender).Text;
            action = extractTextFromFavLangs(action);
        }
        /// <summary>
        /// Pulls the id from between the first "(" and the first ")", finds the favorite with that
        /// id and applies its codes and names.
        /// </summary>
        private String extractTextFromFavLangs(String action)
        {
            // "English > Spanish (en|es)" gives "en|es". Text without parentheses makes Substring
            // throw.
            action = action.Substring(action.IndexOf("(") + 1, action.IndexOf(")") - action.IndexOf("(") - 1);
            XmlDocument document = new XmlDocument();
            document.Load(filePath);
            // The id goes into the XPath query inside single quotes.
            XmlNode myNode = document.SelectSingleNode("/favorites/favorite[@id='" + action + "']");
            if (myNode != null)
            {
                fromLanCode = myNode.Attributes[1].Value;
                toLanCode = myNode.Attributes[2].Value;
                touchPictureButton2.Text = myNode.Attributes[3].Value;
                touchPictureButton3.Text = myNode.Attributes[4].Value;

                checkAndMarkFav();
                checkAndMarkDef();

            }
            return action;
        }


        private void menuItem2_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opening the menu hides the soft keyboard.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = false;
        }





        /// <summary>
        /// Focus on the text box shows the soft keyboard, and the Translate button losing focus
        /// hides it.
        /// </summary>
        private void touchTextBox1_GotFocus(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = true;
        }

        private void touchPictureButton1_LostFocus(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = false;
        }

        /// <summary>
        /// In instant mode, every change to non-blank text starts a new request thread. The lock
        /// and the check on t drop requests that a newer one has replaced.
        /// </summary>
        private void touchTextBox1_TextBoxTextChanged(object sender, EventArgs e)
        {
            if (useOne)
            {
                if (touchTextBox1.TextBoxText.Length < 1)
                {

                }
                else
                {
                    text2beConverted = touchTextBox1.TextBoxText;
                    text2beConverted = text2beConverted.Trim();
                    if (text2beConverted.Length < 1)
                    {
                    }
                    else
                    {
                        // A new thread replaces t, so any older request still waiting on the lock
                        // returns without drawing.
                        ThreadStart job = new ThreadStart(getText);
                        t = new Thread(job);
                        t.Start();
                    }
                }
                // Blank text clears the phrase and the whole history list.
                if (touchTextBox1.TextBoxText.Trim() == "" || touchTextBox1.TextBoxText.Trim().Length == 0)
                {
                    text2beConverted = "";
                    touchListBox1.PrepareAnimation();
                    touchListBox1.Items.Clear();
                    touchListBox1.UpdateList();

                }
            }
        }

        /// <summary>
        /// useOne is set to the opposite of Checked as read inside the click handler.
        /// </summary>
        private void touchCheckBox1_Click(object sender, EventArgs e)
        {
            if (!touchCheckBox1.Checked)
            {
                useOne = true;
            }
            else
            {
                useOne = false;
            }
        }
        private void touchTextBox1_Click(object sender, EventArgs e)
        {
            this.inputPanel1.Enabled = true;
            
            
        }

        private void touchPictureButton5_Click_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Refreshes favr, then shows the favorite dialog, which either toggles the current pair or
        /// loads a chosen favorite.
        /// </summary>
        private void touchPictureButton6_Click(object sender, EventArgs e)
        {
            checkAndMarkFav();
            languages lang = new languages(favr,filePath);
            lang.ShowDialog();
            if (lang.markUnmarkfav == true)
            {
                markUnmarkFav();
            }
            else if (lang.loadFavLang == true)
            {
                // favLang has to carry the id in parentheses, as in the menu text, because
                // extractTextFromFavLangs reads it from there.
                if (lang.favLang != string.Empty)
                {
                    extractTextFromFavLangs(lang.favLang);
                    checkAndMarkDef();
                }
            }



        }

        /// <summary>
        /// Toggles the current pair as a favorite: it adds a favorite element when none has its id
        /// and removes it otherwise, then rebuilds the menu and updates the icon and the menu text.
        /// </summary>
        public void markUnmarkFav()
        {
            string check = string.Empty;
            // The id joins source and target with "|", as in "en|es". When useSub is set, the sub
            // codes are used.
            if (useSub == false)
            {
                check = fromLanCode + "|" + toLanCode;
            }
            else
            {
                check = fromSubLanCode + "|" + toSubLanCode;
            }
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode node = document.SelectSingleNode("/favorites/favorite[@id='" + check + "']");
                if (node == null)
                {
                    doc.Load(file);
                    XmlNode root = doc.DocumentElement;
                    XmlElement fav = doc.CreateElement("favorite");
                    root.AppendChild(fav);
                    // The attributes are written in the order id, fromCode, toCode, fromText,
                    // toText. loadFavs and extractTextFromFavLangs read them back by index.
                    fav.SetAttribute("id", check);
                    fav.SetAttribute("fromCode", check.Split('|').GetValue(0).ToString());
                    fav.SetAttribute("toCode", check.Split('|').GetValue(1).ToString());
                    fav.SetAttribute("fromText", touchPictureButton2.Text);
                    fav.SetAttribute("toText", touchPictureButton3.Text);
                    doc.Save(file);
                    loadFavs();

                    if(vga == true)
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorBig);
                    else
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorSmall);

                    menuItem4.Text = "Remove Favorite";
                    favr = true;

                }
                else
                {
                    node.ParentNode.RemoveChild(node);
                    document.Save(file);
                    loadFavs();
                    if (vga == true)
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackBig);
                    else
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackSmall);

                    menuItem4.Text = "Mark Favorite";
                    favr = false;

                }
            }
            else
            {
                // With no file, it creates one with an empty favorites root and stores the pair as
                // the first favorite.
                XmlTextWriter _writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                _writer.Formatting = System.Xml.Formatting.Indented;
                _writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                _writer.WriteStartElement("favorites");
                _writer.Close();
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("favorite");
                root.AppendChild(fav);
                fav.SetAttribute("id", check);
                fav.SetAttribute("fromCode", check.Split('|').GetValue(0).ToString());
                fav.SetAttribute("toCode", check.Split('|').GetValue(1).ToString());
                fav.SetAttribute("fromText", touchPictureButton2.Text);
                fav.SetAttribute("toText", touchPictureButton3.Text);
                doc.Save(file);
                loadFavs();
                if (vga == true)
                    touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorBig);
                else
                    touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorSmall);
                menuItem4.Text = "Remove Favorite";
                favr = true;

            }
        }

        /// <summary>
        /// Sets the favorite icon, the menu text and favr from whether a favorite with the current
        /// main pair's id exists. A missing file counts as not a favorite.
        /// </summary>
        private void checkAndMarkFav()
        {
            string check = string.Empty;
            check = fromLanCode + "|" + toLanCode;
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode node = document.SelectSingleNode("/favorites/favorite[@id='" + check + "']");
                if (node == null)
                {
                    if (vga == true)
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackBig);
                    else
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackSmall);

                    menuItem4.Text = "Mark Favorite";
                    favr = false;

                }
                else
                {

                    if (vga == true)
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorBig);
                    else
                        touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favColorSmall);
                    favr = true;
                    menuItem4.Text = "Remove Favorite";

                }
            }
            else
            {
                if (vga == true)
                    touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackBig);
                else
                    touchPictureButton6.BackgroundImage = (global::GooTranslate2.Properties.Resources.favBlackSmall);

                menuItem4.Text = "Mark Favorite";
                favr = false;
            }
        }

        /// <summary>
        /// Sets def, the menu text and the default icon from whether the stored default has the
        /// current main pair's id.
        /// </summary>
        private void checkAndMarkDef()
        {
            string check = string.Empty;
            check = fromLanCode + "|" + toLanCode;
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode node = document.SelectSingleNode("/favorites/default[@id='" + check + "']");
                if (node == null)
                {
                    def = false;
                    menuItem5.Text = "Mark as Default";
                    if (vga == true)
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlack);
                    else
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlackSmall);

                }
                else
                {
                    def = true;
                    menuItem5.Text = "Remove as Default";
                    if (vga == true)
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBig);
                    else
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorSmall);


                }
            }
            else
            {
                def = false;
                menuItem5.Text = "Mark as Default";
                if (vga == true)
                    touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlack);
                else
                    touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlackSmall);
            }
        }

        private void menuItem10_Click(object sender, EventArgs e)
        {

        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            markUnmarkFav();

        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            markUnmarkDefault();
        }
        /// <summary>
        /// Keeps at most one default element. Any existing default is removed first, and a new one
        /// is written for the current pair only when the menu reads "Mark as Default".
        /// </summary>
        public void markUnmarkDefault()
        {
            string check = string.Empty;
            if (useSub == false)
            {
                check = fromLanCode + "|" + toLanCode;
            }
            else
            {
                check = fromSubLanCode + "|" + toSubLanCode;
            }
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();

                document.Load(file);
                // The query matches whichever default is stored, not only the current pair.
                XmlNode node = document.SelectSingleNode("/favorites/default");
                if (node != null)
                {
                    def = false;

                    node.ParentNode.RemoveChild(node);
                    document.Save(file);
                    document = null;
                    // The menu text comes from checkAndMarkDef. With default en|es and current
                    // pair fr|de it reads "Mark as Default", so en|es is removed and fr|de is
                    // written. When the current pair is the default, the removal alone is the
                    // result.
                    if (menuItem5.Text == "Mark as Default")
                    {
                        def = true;
                        doc.Load(file);
                        XmlNode root = doc.DocumentElement;
                        XmlElement fav = doc.CreateElement("default");
                        root.AppendChild(fav);
                        fav.SetAttribute("id", check);
                        fav.SetAttribute("fromCode", check.Split('|').GetValue(0).ToString());
                        fav.SetAttribute("toCode", check.Split('|').GetValue(1).ToString());
                        fav.SetAttribute("fromText", touchPictureButton2.Text);
                        fav.SetAttribute("toText", touchPictureButton3.Text);
                        doc.Save(file);
                        menuItem5.Text = "Remove as Default";

                        if (vga == true)
                            touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBig);
                        else
                            touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorSmall);
                        doc = null;

                    }
                    else
                    {
                        menuItem5.Enabled = true;
                        if (vga == true)
                            touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlack);
                        else
                            touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBlackSmall);
                        menuItem5.Text = "Mark as Default";

                    }



                }
                else
                {
                    // With no stored default, the current pair is written as the default.
                    def = true;
                    doc.Load(file);
                    XmlNode root = doc.DocumentElement;
                    XmlElement fav = doc.CreateElement("default");
                    root.AppendChild(fav);
                    fav.SetAttribute("id", check);
                    fav.SetAttribute("fromCode", check.Split('|').GetValue(0).ToString());
                    fav.SetAttribute("toCode", check.Split('|').GetValue(1).ToString());
                    fav.SetAttribute("fromText", touchPictureButton2.Text);
                    fav.SetAttribute("toText", touchPictureButton3.Text);
                    doc.Save(file);
                    menuItem5.Text = "Remove as Default";
                    if (vga == true)
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBig);
                    else
                        touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorSmall);
                    doc = null;
                }
            }
            else
            {
                // With no file, it creates one and writes the current pair as the default.
                def = true;
                XmlTextWriter _writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                _writer.Formatting = System.Xml.Formatting.Indented;
                _writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                _writer.WriteStartElement("favorites");
                _writer.Close();
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("default");
                root.AppendChild(fav);
                fav.SetAttribute("id", check);
                fav.SetAttribute("fromCode", check.Split('|').GetValue(0).ToString());
                fav.SetAttribute("toCode", check.Split('|').GetValue(1).ToString());
                fav.SetAttribute("fromText", touchPictureButton2.Text);
                fav.SetAttribute("toText", touchPictureButton3.Text);
                doc.Save(file);
                menuItem5.Text = "Remove as Default";
                if (vga == true)
                    touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorBig);
                else
                    touchPictureButton5.BackgroundImage = (global::GooTranslate2.Properties.Resources.defaultColorSmall);
                doc = null;

            }
        }


        /// <summary>
        /// Loads the stored default pair when the settings file exists.
        /// </summary>
        private void menuItem9_Click(object sender, EventArgs e)
        {
            string file = Path.Combine(AppPath, "settings.xml");
            if (File.Exists(file))
                loadDefs();

        }

        /// <summary>
        /// Refreshes def, then shows the default dialog, which either toggles the default or loads
        /// it. After a toggle the favorite marker is refreshed too.
        /// </summary>
        private void touchPictureButton5_Click_2(object sender, EventArgs e)
        {
            checkAndMarkDef();
            languages lang = new languages(1, 2, def);
            lang.ShowDialog();

            if (lang.mark == true)
            {
                markUnmarkDefault();
                checkAndMarkFav();
            }
            else if (lang.load == true)
            {

                string file = Path.Combine(AppPath, "settings.xml");
                if (File.Exists(file))
                    loadDefs();

            }
        }

        /// <summary>
        /// Pastes clipboard text into the text box, setting the chosen font before and after the
        /// paste.
        /// </summary>
        private void touchPictureButton7_Click(object sender, EventArgs e)
        {
            try
            {
                if (arial)
                    this.touchTextBox1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular);
                else
                    this.touchTextBox1.Font = new System.Drawing.Font("Bitstream Cyberbit", 8.25F, System.Drawing.FontStyle.Regular);


                IDataObject iData = Clipboard.GetDataObject();

                // With no text on the clipboard, this line throws, and the catch empties the box.
                this.touchTextBox1.TextBoxText = iData.GetData(DataFormats.Text).ToString();

                if (arial)
                    this.touchTextBox1.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular);
                else
                    this.touchTextBox1.Font = new System.Drawing.Font("Bitstream Cyberbit", 8.25F, System.Drawing.FontStyle.Regular);

            }
            catch (Exception ex)
            {
                this.touchTextBox1.TextBoxText = "";
            }
        }

        /// <summary>
        /// Opens Form2 as a modal dialog.
        /// </summary>
        private void menuItem7_Click(object sender, EventArgs e)
        {
            Form2 about = new Form2();
            about.ShowDialog();
        }



        private void menuItem13_Click(object sender, EventArgs e)
        {

        }

        private void menuItem11_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks the Arial entry, sets arial and saves pref 1 as the only font element. The same
        /// pattern as the history-size handler is used: remove, save, load again, then append.
        /// </summary>
        private void menuItem22_Click(object sender, EventArgs e)
        {
            menuItem22.Checked = true;
            menuItem23.Checked = false;
            arial = true;
            string action = ((MenuItem)sender).Text;
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode node = document.SelectSingleNode("/favorites/font");
                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                    document.Save(file);
                }
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("font");
                root.AppendChild(fav);
                fav.SetAttribute("pref","1");
                doc.Save(file);
            }
            else
            {
                XmlTextWriter _writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                _writer.Formatting = System.Xml.Formatting.Indented;
                _writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                _writer.WriteStartElement("favorites");
                _writer.Close();
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("font");
                root.AppendChild(fav);
                fav.SetAttribute("pref", "1");
                doc.Save(file);

            }
        }

        /// <summary>
        /// Same as the Arial handler, but it saves pref 2 for Bitstream Cyberbit.
        /// </summary>
        private void menuItem23_Click(object sender, EventArgs e)
        {

            menuItem22.Checked = false;
            menuItem23.Checked = true;
            arial = false;
            string action = ((MenuItem)sender).Text;
            string file = Path.Combine(AppPath, "settings.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                XmlNode node = document.SelectSingleNode("/favorites/font");
                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                    document.Save(file);
                }
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("font");
                root.AppendChild(fav);
                fav.SetAttribute("pref", "2");
                doc.Save(file);
            }
            else
            {
                XmlTextWriter _writer = new XmlTextWriter(file, System.Text.Encoding.UTF8);
                _writer.Formatting = System.Xml.Formatting.Indented;
                _writer.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                _writer.WriteStartElement("favorites");
                _writer.Close();
                doc.Load(file);
                XmlNode root = doc.DocumentElement;
                XmlElement fav = doc.CreateElement("font");
                root.AppendChild(fav);
                
                fav.SetAttribute("pref", "2");
                doc.Save(file);

            }
        }

        /// <summary>
        /// Opens the Icon dialog from this project, which has a parameterless constructor and
        /// ShowDialog.
        /// </summary>
        private void menuItem24_Click(object sender, EventArgs e)
        {
            Icon frm = new Icon();
            frm.ShowDialog();
        }

        /// <summary>
        /// Container for components that need disposing, such as the input panel.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the menu tree, a 235-pixel panel docked at the top with the input,
        /// language and action buttons, and the history list filling the rest. It wires every event
        /// handler used above. The designer history-size entries have no handlers and are replaced
        /// at load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItem12 = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.menuItem14 = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuItem16 = new System.Windows.Forms.MenuItem();
            this.menuItem17 = new System.Windows.Forms.MenuItem();
            this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItem19 = new System.Windows.Forms.MenuItem();
            this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menuItem21 = new System.Windows.Forms.MenuItem();
            this.menuItem22 = new System.Windows.Forms.MenuItem();
            this.menuItem23 = new System.Windows.Forms.MenuItem();
            this.menuItem24 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.touchPictureButton7 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchPictureButton5 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchPictureButton6 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchCheckBox1 = new mirabyte.Mobile.TouchControls2.TouchCheckBox();
            this.touchPictureButton4 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.label1 = new System.Windows.Forms.Label();
            this.touchPictureButton3 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchPictureButton2 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchPictureButton1 = new mirabyte.Mobile.TouchControls2.TouchPictureButton();
            this.touchTextBox1 = new mirabyte.Mobile.TouchControls2.TouchTextBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.touchListBox1 = new mirabyte.Mobile.TouchControls2.TouchListBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Exit";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem8);
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem6);
            this.menuItem1.MenuItems.Add(this.menuItem21);
            this.menuItem1.MenuItems.Add(this.menuItem24);
            this.menuItem1.MenuItems.Add(this.menuItem7);
            this.menuItem1.Text = "Menu";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.MenuItems.Add(this.menuItem9);
            this.menuItem8.MenuItems.Add(this.menuItem10);
            this.menuItem8.Text = "Load language set";
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "Default";
            this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Text = "Favorite";
            this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.MenuItems.Add(this.menuItem5);
            this.menuItem3.MenuItems.Add(this.menuItem4);
            this.menuItem3.Text = "Current language set";
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Mark as Default";
            this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Mark as Favorite";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.MenuItems.Add(this.menuItem11);
            this.menuItem6.MenuItems.Add(this.menuItem12);
            this.menuItem6.MenuItems.Add(this.menuItem13);
            this.menuItem6.MenuItems.Add(this.menuItem14);
            this.menuItem6.MenuItems.Add(this.menuItem15);
            this.menuItem6.MenuItems.Add(this.menuItem16);
            this.menuItem6.MenuItems.Add(this.menuItem17);
            this.menuItem6.MenuItems.Add(this.menuItem18);
            this.menuItem6.MenuItems.Add(this.menuItem19);
            this.menuItem6.MenuItems.Add(this.menuItem20);
            this.menuItem6.Text = "Number of items in history";
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "1";
            // 
            // menuItem12
            // 
            this.menuItem12.Text = "2";
            // 
            // menuItem13
            // 
            this.menuItem13.Text = "3";
            // 
            // menuItem14
            // 
            this.menuItem14.Text = "4";
            // 
            // menuItem15
            // 
            this.menuItem15.Text = "5";
            // 
            // menuItem16
            // 
            this.menuItem16.Text = "6";
            // 
            // menuItem17
            // 
            this.menuItem17.Text = "7";
            // 
            // menuItem18
            // 
            this.menuItem18.Text = "8";
            // 
            // menuItem19
            // 
            this.menuItem19.Text = "9";
            // 
            // menuItem20
            // 
            this.menuItem20.Checked = true;
            this.menuItem20.Text = "10";
            // 
            // menuItem21
            // 
            this.menuItem21.MenuItems.Add(this.menuItem22);
            this.menuItem21.MenuItems.Add(this.menuItem23);
            this.menuItem21.Text = "Choose Font";
            // 
            // menuItem22
            // 
            this.menuItem22.Checked = true;
            this.menuItem22.Text = "MS Arial Unicode (recommended)";
            this.menuItem22.Click += new System.EventHandler(this.menuItem22_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Text = "Bitstream Cyberbit";
            this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
            // 
            // menuItem24
            // 
            this.menuItem24.Text = "Choose Icon";
            this.menuItem24.Click += new System.EventHandler(this.menuItem24_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Check for updates";
            this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.touchPictureButton7);
            this.panel1.Controls.Add(this.touchPictureButton5);
            this.panel1.Controls.Add(this.touchPictureButton6);
            this.panel1.Controls.Add(this.touchCheckBox1);
            this.panel1.Controls.Add(this.touchPictureButton4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.touchPictureButton3);
            this.panel1.Controls.Add(this.touchPictureButton2);
            this.panel1.Controls.Add(this.touchPictureButton1);
            this.panel1.Controls.Add(this.touchTextBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(480, 235);
            // 
            // touchPictureButton7
            // 
            this.touchPictureButton7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton7.BackgroundImage")));
            this.touchPictureButton7.Icon = null;
            this.touchPictureButton7.Location = new System.Drawing.Point(431, 19);
            this.touchPictureButton7.Name = "touchPictureButton7";
            this.touchPictureButton7.ShowBackgroundImage = true;
            this.touchPictureButton7.ShowIcon = true;
            this.touchPictureButton7.Size = new System.Drawing.Size(48, 48);
            this.touchPictureButton7.SpaceBottom = 4;
            this.touchPictureButton7.SpaceIcon = 2;
            this.touchPictureButton7.SpaceLeft = 4;
            this.touchPictureButton7.SpaceRight = 4;
            this.touchPictureButton7.SpaceTop = 4;
            this.touchPictureButton7.TabIndex = 14;
            this.touchPictureButton7.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton7.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton7.TransparentBackgroundImage = true;
            this.touchPictureButton7.Click += new System.EventHandler(this.touchPictureButton7_Click);
            // 
            // touchPictureButton5
            // 
            this.touchPictureButton5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton5.BackgroundImage")));
            this.touchPictureButton5.Icon = null;
            this.touchPictureButton5.Location = new System.Drawing.Point(431, 71);
            this.touchPictureButton5.Name = "touchPictureButton5";
            this.touchPictureButton5.ShowBackgroundImage = true;
            this.touchPictureButton5.ShowIcon = true;
            this.touchPictureButton5.Size = new System.Drawing.Size(48, 48);
            this.touchPictureButton5.SpaceBottom = 4;
            this.touchPictureButton5.SpaceIcon = 2;
            this.touchPictureButton5.SpaceLeft = 4;
            this.touchPictureButton5.SpaceRight = 4;
            this.touchPictureButton5.SpaceTop = 4;
            this.touchPictureButton5.TabIndex = 13;
            this.touchPictureButton5.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton5.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton5.TransparentBackgroundImage = true;
            this.touchPictureButton5.Click += new System.EventHandler(this.touchPictureButton5_Click_2);
            // 
            // touchPictureButton6
            // 
            this.touchPictureButton6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton6.BackgroundImage")));
            this.touchPictureButton6.Icon = null;
            this.touchPictureButton6.Location = new System.Drawing.Point(431, 127);
            this.touchPictureButton6.Name = "touchPictureButton6";
            this.touchPictureButton6.ShowBackgroundImage = true;
            this.touchPictureButton6.ShowIcon = true;
            this.touchPictureButton6.Size = new System.Drawing.Size(48, 48);
            this.touchPictureButton6.SpaceBottom = 4;
            this.touchPictureButton6.SpaceIcon = 2;
            this.touchPictureButton6.SpaceLeft = 4;
            this.touchPictureButton6.SpaceRight = 4;
            this.touchPictureButton6.SpaceTop = 4;
            this.touchPictureButton6.TabIndex = 11;
            this.touchPictureButton6.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton6.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton6.TransparentBackgroundImage = true;
            this.touchPictureButton6.Click += new System.EventHandler(this.touchPictureButton6_Click);
            // 
            // touchCheckBox1
            // 
            this.touchCheckBox1.Checked = false;
            this.touchCheckBox1.Font = new System.Drawing.Font("Calibri", 8F, System.Drawing.FontStyle.Regular);
            this.touchCheckBox1.ForeColor = System.Drawing.Color.Black;
            this.touchCheckBox1.ImageChecked = null;
            this.touchCheckBox1.ImageUnchecked = null;
            this.touchCheckBox1.Location = new System.Drawing.Point(46, 72);
            this.touchCheckBox1.Name = "touchCheckBox1";
            this.touchCheckBox1.Size = new System.Drawing.Size(379, 32);
            this.touchCheckBox1.SpaceLeft = 4;
            this.touchCheckBox1.TabIndex = 9;
            this.touchCheckBox1.Text = "Enable Instant Translation (alpha)";
            this.touchCheckBox1.Click += new System.EventHandler(this.touchCheckBox1_Click);
            // 
            // touchPictureButton4
            // 
            this.touchPictureButton4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton4.BackgroundImage")));
            this.touchPictureButton4.Icon = null;
            this.touchPictureButton4.Location = new System.Drawing.Point(25, 120);
            this.touchPictureButton4.Name = "touchPictureButton4";
            this.touchPictureButton4.ShowBackgroundImage = true;
            this.touchPictureButton4.ShowIcon = true;
            this.touchPictureButton4.Size = new System.Drawing.Size(48, 48);
            this.touchPictureButton4.SpaceBottom = 4;
            this.touchPictureButton4.SpaceIcon = 2;
            this.touchPictureButton4.SpaceLeft = 4;
            this.touchPictureButton4.SpaceRight = 4;
            this.touchPictureButton4.SpaceTop = 4;
            this.touchPictureButton4.TabIndex = 6;
            this.touchPictureButton4.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton4.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton4.TransparentBackgroundImage = true;
            this.touchPictureButton4.Click += new System.EventHandler(this.touchPictureButton4_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(231, 128);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 28);
            this.label1.Text = ">";
            // 
            // touchPictureButton3
            // 
            this.touchPictureButton3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton3.BackgroundImage")));
            this.touchPictureButton3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.touchPictureButton3.Icon = null;
            this.touchPictureButton3.Location = new System.Drawing.Point(259, 116);
            this.touchPictureButton3.Name = "touchPictureButton3";
            this.touchPictureButton3.ShowBackgroundImage = true;
            this.touchPictureButton3.ShowIcon = true;
            this.touchPictureButton3.Size = new System.Drawing.Size(148, 56);
            this.touchPictureButton3.SpaceBottom = 4;
            this.touchPictureButton3.SpaceIcon = 2;
            this.touchPictureButton3.SpaceLeft = 4;
            this.touchPictureButton3.SpaceRight = 4;
            this.touchPictureButton3.SpaceTop = 4;
            this.touchPictureButton3.TabIndex = 4;
            this.touchPictureButton3.Text = "Spanish";
            this.touchPictureButton3.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton3.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton3.TransparentBackgroundImage = true;
            this.touchPictureButton3.Click += new System.EventHandler(this.touchPictureButton3_Click);
            // 
            // touchPictureButton2
            // 
            this.touchPictureButton2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton2.BackgroundImage")));
            this.touchPictureButton2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.touchPictureButton2.Icon = null;
            this.touchPictureButton2.Location = new System.Drawing.Point(79, 116);
            this.touchPictureButton2.Name = "touchPictureButton2";
            this.touchPictureButton2.ShowBackgroundImage = true;
            this.touchPictureButton2.ShowIcon = true;
            this.touchPictureButton2.Size = new System.Drawing.Size(148, 56);
            this.touchPictureButton2.SpaceBottom = 4;
            this.touchPictureButton2.SpaceIcon = 2;
            this.touchPictureButton2.SpaceLeft = 4;
            this.touchPictureButton2.SpaceRight = 4;
            this.touchPictureButton2.SpaceTop = 4;
            this.touchPictureButton2.TabIndex = 3;
            this.touchPictureButton2.Text = "English";
            this.touchPictureButton2.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton2.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton2.TransparentBackgroundImage = true;
            this.touchPictureButton2.Click += new System.EventHandler(this.touchPictureButton2_Click);
            // 
            // touchPictureButton1
            // 
            this.touchPictureButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("touchPictureButton1.BackgroundImage")));
            this.touchPictureButton1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.touchPictureButton1.Icon = null;
            this.touchPictureButton1.Location = new System.Drawing.Point(5, 178);
            this.touchPictureButton1.Name = "touchPictureButton1";
            this.touchPictureButton1.ShowBackgroundImage = true;
            this.touchPictureButton1.ShowIcon = true;
            this.touchPictureButton1.Size = new System.Drawing.Size(470, 56);
            this.touchPictureButton1.SpaceBottom = 4;
            this.touchPictureButton1.SpaceIcon = 2;
            this.touchPictureButton1.SpaceLeft = 4;
            this.touchPictureButton1.SpaceRight = 4;
            this.touchPictureButton1.SpaceTop = 4;
            this.touchPictureButton1.TabIndex = 2;
            this.touchPictureButton1.Text = "Translate";
            this.touchPictureButton1.TextAlignmentH = System.Drawing.StringAlignment.Center;
            this.touchPictureButton1.TextAlignmentV = System.Drawing.StringAlignment.Center;
            this.touchPictureButton1.TransparentBackgroundImage = true;
            this.touchPictureButton1.Click += new System.EventHandler(this.touchPictureButton1_Click);
            this.touchPictureButton1.LostFocus += new System.EventHandler(this.touchPictureButton1_LostFocus);
            // 
            // touchTextBox1
            // 
            this.touchTextBox1.AcceptReturn = false;
            this.touchTextBox1.AcceptTab = false;
            this.touchTextBox1.AutoBackColor = true;
            this.touchTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.touchTextBox1.ExtraButton1 = null;
            this.touchTextBox1.ExtraButton1Down = null;
            this.touchTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.touchTextBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.touchTextBox1.HideSelection = true;
            this.touchTextBox1.Location = new System.Drawing.Point(25, 16);
            this.touchTextBox1.Multiline = false;
            this.touchTextBox1.Name = "touchTextBox1";
            this.touchTextBox1.PasswordChar = '\0';
            this.touchTextBox1.ReadOnly = false;
            this.touchTextBox1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.touchTextBox1.Size = new System.Drawing.Size(382, 30);
            this.touchTextBox1.SkinBitmap = ((System.Drawing.Image)(resources.GetObject("touchTextBox1.SkinBitmap")));
            this.touchTextBox1.TabIndex = 0;
            this.touchTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.touchTextBox1.TextBoxBorderStyle = mirabyte.Mobile.TouchControls2.TextBoxBorderStyle.Skinned;
            this.touchTextBox1.TextBoxText = "";
            this.touchTextBox1.WordWrap = true;
            this.touchTextBox1.Click += new System.EventHandler(this.touchTextBox1_Click);
            this.touchTextBox1.TextBoxTextChanged += new System.EventHandler(this.touchTextBox1_TextBoxTextChanged);
            this.touchTextBox1.GotFocus += new System.EventHandler(this.touchTextBox1_GotFocus);
            // 
            // touchListBox1
            // 
            this.touchListBox1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.touchListBox1.CacheDistance = 1000;
            this.touchListBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.touchListBox1.Location = new System.Drawing.Point(0, 235);
            this.touchListBox1.Name = "touchListBox1";
            this.touchListBox1.ScrollBarColor = System.Drawing.Color.Gray;
            this.touchListBox1.SelectedIndex = -1;
            this.touchListBox1.SelectionTimerInterval = 200;
            this.touchListBox1.Size = new System.Drawing.Size(480, 301);
            this.touchListBox1.TabIndex = 4;
            this.touchListBox1.UseCache = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.touchListBox1);
            this.Controls.Add(this.panel1);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "Anuvadak";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls and menu entries created in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel1;
        private mirabyte.Mobile.TouchControls2.TouchTextBox touchTextBox1;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton1;
        private System.Windows.Forms.Label label1;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton3;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton2;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton4;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem1;
        /// <summary>
        /// The soft input panel, which handlers enable when the text box gets focus or a click and
        /// disable when a dialog or the menu opens.
        /// </summary>
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private mirabyte.Mobile.TouchControls2.TouchCheckBox touchCheckBox1;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton6;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItem12;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem menuItem14;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.MenuItem menuItem16;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItem19;
        private System.Windows.Forms.MenuItem menuItem20;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton5;
        private mirabyte.Mobile.TouchControls2.TouchPictureButton touchPictureButton7;
        /// <summary>
        /// The history list. writeToList inserts at index 0, so the newest entry is always first.
        /// </summary>
        private mirabyte.Mobile.TouchControls2.TouchListBox touchListBox1;
        private System.Windows.Forms.MenuItem menuItem21;
        private System.Windows.Forms.MenuItem menuItem22;
        private System.Windows.Forms.MenuItem menuItem23;
        private System.Windows.Forms.MenuItem menuItem24;
    }
}
