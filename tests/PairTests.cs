/*
 * Covers the language pair of the main window: choosing the source and target in picker dialogs,
 * cancelling, swapping, the clear and paste controls, a stored default set, favorite sets and the
 * font choice, all kept in settings.xml. Pair renders both button captions and both codes as one
 * string, such as "English > Spanish (en|es)", so one assertion checks that captions and codes
 * agree. Pick sets up a handler that records the dialog's rows and selected row, then clicks the
 * button that opens that dialog. Tests that dispose the form and show a new one check what the new
 * form read back from settings.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using mirabyte.Mobile.TouchControls2;
using Xunit;

namespace GooTranslate2.Tests
{
    public class PairTests
    {
        static string Pair(Form1 form)
        {
            // Putting captions and codes in one string catches a caption that disagrees with its
            // code. For example, choosing auto-detect must give "Auto-Detect > Spanish (-|es)".
            return Ui.Get<TouchPictureButton>(form, "touchPictureButton2").Text + " > " + Ui.Get<TouchPictureButton>(form, "touchPictureButton3").Text +
                " (" + form.fromLanCode + "|" + form.toLanCode + ")";
        }

        static MenuItem Menu(Form1 form, string name)
        {
            return Ui.Get<MenuItem>(form, name);
        }

        static XmlDocument Settings()
        {
            XmlDocument settings = new XmlDocument();
            // The file is loaded fresh on each call, so it shows what was written to disk rather
            // than what the form holds.
            settings.Load(Path.Combine(Ui.SettingsFolder, "settings.xml"));
            return settings;
        }

        /// <summary>
        /// Taps a picture button of the main window and, in the dialog it opens, the row whose text
        /// is row, or Cancel when row is null; gives the dialog's rows and selected row.
        /// </summary>
        static string[] Pick(Form1 form, string button, string row)
        {
            string[] seen = null;
            Ui.OnDialog<languages>(delegate(languages dialog)
            {
                string[] rows = Ui.Rows(dialog);
                TouchListBox list = Ui.List(dialog);
                // seen is the row texts followed by the selected row's text, or "" when
                // SelectedIndex is -1. For example, rows A and B with B selected give A, B, B.
                seen = rows.Concat(new[] { list.SelectedIndex < 0 ? "" : rows[list.SelectedIndex] }).ToArray();
                if (row == null)
                    Ui.Get<MenuItem>(dialog, "menuItem1").PerformClick();
                else
                    Ui.Tap(list, System.Array.IndexOf(rows, row));
            });
            // The handler was set up before this click, so it is in place when the dialog opens.
            Ui.Click(Ui.Get<TouchPictureButton>(form, button));
            return seen;
        }

        [Fact]
        public void PickTheSourceLanguage()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                string[] seen = Pick(form, "touchPictureButton2", "French");
                // The source picker lists Auto-Detect first, and its selected row is the current
                // source, so the last entry is English.
                Assert.Equal("Auto-Detect", seen[0]);
                Assert.Equal("English", seen.Last());
                Assert.Equal("French > Spanish (fr|es)", Pair(form));
                Pick(form, "touchPictureButton2", "Auto-Detect");
                Assert.Equal("Auto-Detect > Spanish (-|es)", Pair(form));
            });
        }

        [Fact]
        public void PickTheTargetLanguageWithoutAutoDetect()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                string[] seen = Pick(form, "touchPictureButton3", "German");
                // The target picker leaves Auto-Detect out, and its selected row is the current
                // target, Spanish.
                Assert.DoesNotContain("Auto-Detect", seen);
                Assert.Equal("Spanish", seen.Last());
                Assert.Equal("English > German (en|de)", Pair(form));
            });
        }

        [Fact]
        public void CancellingEitherPickerKeepsThePair()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Pick(form, "touchPictureButton2", null);
                Pick(form, "touchPictureButton3", null);
                // Cancelling both pickers keeps the starting pair and codes.
                Assert.Equal("English > Spanish (en|es)", Pair(form));
            });
        }

        [Fact]
        public void SwapExchangesThePairAndTheMarksFollow()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // menuItem4 marks the shown pair. After that, favr follows whether the pair now
                // shown is a marked one.
                Menu(form, "menuItem4").PerformClick();
                Assert.True(form.favr);
                // Swapping to es|en, which was never marked, clears favr and relabels the menu
                // item. Swapping back restores both.
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton4"));
                Assert.Equal("Spanish > English (es|en)", Pair(form));
                Assert.False(form.favr);
                Assert.Equal("Mark Favorite", Menu(form, "menuItem4").Text);
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton4"));
                Assert.True(form.favr);
                Assert.Equal("Remove Favorite", Menu(form, "menuItem4").Text);
            });
        }

        [Fact]
        public void ClearEmptiesTheBoxAndPastePutsTheClipboardInIt()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                TouchTextBox box = Ui.Get<TouchTextBox>(form, "touchTextBox1");
                box.TextBoxText = "hello";
                // A mouse-up two pixels in from the right edge of the box clears its text.
                Ui.Call(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, box.Width - 2, 2, 0));
                Assert.Equal("", box.TextBoxText);
                Clipboard.SetDataObject("good morning");
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton7"));
                Assert.Equal("good morning", box.TextBoxText);
                // Paste replaces the box text rather than adding to it. With the clipboard
                // cleared, the box ends up empty instead of keeping "good morning".
                Clipboard.Clear();
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton7"));
                Assert.Equal("", box.TextBoxText);
            });
        }

        [Fact]
        public void DefaultSetIsMarkedLoadedRemovedAndReadAtTheNextStart()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // menuItem5 makes the pair the default. Picking French as target clears def
                // because the shown pair now differs, and menuItem9 brings English > Spanish back.
                Menu(form, "menuItem5").PerformClick();
                Assert.Equal("Remove as Default", Menu(form, "menuItem5").Text);
                Pick(form, "touchPictureButton3", "French");
                Assert.False(form.def);
                Menu(form, "menuItem9").PerformClick();
                Assert.Equal("English > Spanish (en|es)", Pair(form));

                Pick(form, "touchPictureButton2", "German");
                // Row 0 of this dialog marks German > Spanish as the new default, which replaces
                // the earlier one.
                Ui.OnDialog<languages>(dialog => Ui.Tap(Ui.List(dialog), 0));
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton5"));
                Assert.True(form.def);
                Pick(form, "touchPictureButton2", "Italian");
                Ui.OnDialog<languages>(delegate(languages dialog)
                {
                    // When the shown pair is not the default, the dialog offers a mark row and a
                    // load row. Row 1 loads the stored default.
                    Assert.Equal(new[] { "Mark as Default", "Load Default language set" }, Ui.Rows(dialog));
                    Ui.Tap(Ui.List(dialog), 1);
                });
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton5"));
                Assert.Equal("German > Spanish (de|es)", Pair(form));
                // Disposing and showing a new form means the default must come back from the
                // stored settings.
                form.Dispose();

                form = Ui.ShowForm1();
                Assert.Equal("German > Spanish (de|es)", Pair(form));
                Assert.Equal("Remove as Default", Menu(form, "menuItem5").Text);
                Ui.OnDialog<languages>(dialog => Ui.Tap(Ui.List(dialog), 0));
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton5"));
                // Row 0 on a pair that matches the default removes it, and the default node
                // disappears from settings.xml.
                Assert.False(form.def);
                Assert.Null(Settings().SelectSingleNode("/favorites/default"));
            });
        }

        [Fact]
        public void OnlyOneDefaultIsKept()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Menu(form, "menuItem5").PerformClick();
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton4"));
                Menu(form, "menuItem5").PerformClick();
                // Marking a second default after the swap still leaves a single default node,
                // holding the swapped pair.
                XmlNodeList defaults = Settings().SelectNodes("/favorites/default");
                Assert.Equal(1, defaults.Count);
                // In document order, the attribute values are the joined codes, the two codes and
                // then the two names.
                Assert.Equal(new[] { "es|en", "es", "en", "Spanish", "English" }, defaults[0].Attributes.Cast<XmlAttribute>().Select(a => a.Value));
            });
        }

        [Fact]
        public void FavoriteSetsAreMarkedListedLoadedAndRemoved()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                MenuItem favorites = Menu(form, "menuItem10");
                // With no favorites, the submenu holds one "(empty)" entry.
                Assert.Equal(new[] { "(empty)" }, favorites.MenuItems.Cast<MenuItem>().Select(m => m.Text));
                Menu(form, "menuItem4").PerformClick();
                Pick(form, "touchPictureButton3", "French");
                Ui.OnDialog<languages>(delegate(languages dialog)
                {
                    // An unmarked pair gets the mark and load rows, and row 0 marks English >
                    // French as a second favorite.
                    Assert.Equal(new[] { "Mark as Favorite", "Load Favorite language set >" }, Ui.Rows(dialog));
                    Ui.Tap(Ui.List(dialog), 0);
                });
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton6"));
                // The submenu lists favorites in the order they were marked.
                Assert.Equal(new[] { "English > Spanish (en|es)", "English > French (en|fr)" }, favorites.MenuItems.Cast<MenuItem>().Select(m => m.Text));

                favorites.MenuItems[0].PerformClick();
                Assert.Equal("English > Spanish (en|es)", Pair(form));
                Ui.OnDialog<languages>(delegate(languages dialog)
                {
                    // Row 1 turns the same dialog's list into the stored pairs. Tapping row 1
                    // again loads English > French, which is marked, so favr is true.
                    Ui.Tap(Ui.List(dialog), 1);
                    Assert.Equal(new[] { "English > Spanish (en|es)", "English > French (en|fr)" }, Ui.Rows(dialog));
                    Ui.Tap(Ui.List(dialog), 1);
                });
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton6"));
                Assert.Equal("English > French (en|fr)", Pair(form));
                Assert.True(form.favr);

                // menuItem4 on a marked pair removes it. The remaining English > Spanish is then
                // loaded from the submenu and removed through row 0 of the dialog, which leaves
                // only the placeholder.
                Menu(form, "menuItem4").PerformClick();
                Ui.OnDialog<languages>(dialog => Ui.Tap(Ui.List(dialog), 0));
                favorites.MenuItems[0].PerformClick();
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton6"));
                Assert.Equal(new[] { "(empty)" }, favorites.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            });
        }

        [Fact]
        public void ChosenFontIsStoredAndUsedForNewItemsAndPasting()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // menuItem23 and menuItem22 are checked one at a time. Choosing 23 leaves Arial
                // off on new items and sets the other font on the box when pasting.
                Menu(form, "menuItem23").PerformClick();
                Assert.True(Menu(form, "menuItem23").Checked);
                Assert.False(Menu(form, "menuItem22").Checked);
                TranslateTests.Translate(form, "hello");
                Assert.False(((MyListItem)Ui.Get<TouchListBox>(form, "touchListBox1").Items[0]).Arial);
                Clipboard.SetDataObject("hello");
                Ui.Click(Ui.Get<TouchPictureButton>(form, "touchPictureButton7"));
                Assert.Equal("Bitstream Cyberbit", Ui.Get<TouchTextBox>(form, "touchTextBox1").Font.OriginalFontName);
                form.Dispose();

                form = Ui.ShowForm1();
                Assert.True(Menu(form, "menuItem23").Checked);
                // After the restart the choice is read back from settings. Choosing menuItem22
                // then writes pref "1" and turns arial on.
                Assert.False(form.arial);
                Menu(form, "menuItem22").PerformClick();
                Assert.Equal("1", Settings().SelectSingleNode("/favorites/font/@pref").Value);
                Assert.True(form.arial);
            });
        }
    }
}
