/*
 * Checks what each action row of the options dialog does to a translated history item: fetching
 * speech into a file whose first bytes are checked, copying to the clipboard, handing the text to
 * SMS and email compose, and leaving the dialog without change. Most tests go through TapRow,
 * which translates "hello world", sets up the handler that picks one options row, and only then
 * taps the first history item. Listen adds the file checks on top of TapRow and runs them inside
 * Ui.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mirabyte.Mobile.TouchControls2;
using Xunit;

namespace GooTranslate2.Tests
{
    public class ItemActionTests
    {
        /// <summary>
        /// Translates "hello world" into Spanish, taps the item and then the options row.
        /// </summary>
        static Form1 TapRow(int row)
        {
            Form1 form = Ui.NewForm1();
            TranslateTests.Translate(form, "hello world");
            // The row handler is set up before the item tap on the next line, because that tap is
            // what leads to the options dialog.
            Ui.OnDialog<languages>(options => Ui.Tap(Ui.List(options), row));
            Ui.Tap(Ui.Get<TouchListBox>(form, "touchListBox1"), 0);
            return form;
        }

        static void Listen(int row, string file, string magic)
        {
            // The old file is deleted first, so the wait below can only succeed on a file written
            // during this run.
            string path = Path.Combine("/Windows", file);
            File.Delete(path);
            Ui.Run(delegate
            {
                TapRow(row);
                // The wait ends once the file is longer than 1000 bytes. The extra 500 ms lets
                // writing go further before all the bytes are read.
                Ui.Until(() => File.Exists(path) && new FileInfo(path).Length > 1000);
                Ui.Wait(500);
            });
            // BitConverter.ToString gives upper-case hex pairs joined by hyphens, so magic is
            // matched against the leading bytes; "FF-F3" matches a file whose first two bytes are
            // 0xFF and 0xF3.
            Assert.StartsWith(magic, BitConverter.ToString(File.ReadAllBytes(path)));
        }

        [Fact]
        public void ListenGoogleFetchesMp3Speech()
        {
            Listen(0, "out.mp3", "FF-F3");
            // Without a connection the program stays and shows the connection message.
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                TranslateTests.Translate(form, "hello world");
                string message = null;
                Ui.OnDialog<languages>(options => Ui.Tap(Ui.List(options), 0));
                Ui.OnMessageBox(m => message = m);
                Ui.WithProxy(1, delegate
                {
                    Ui.Tap(Ui.Get<TouchListBox>(form, "touchListBox1"), 0);
                    Ui.Until(() => message != null);
                });
                Assert.StartsWith("Error in Connecting: CONWEBEXC1", message);
            });
        }

        [Fact]
        public void ListenBingFetchesWavSpeech()
        {
            Listen(1, "out.wav", "52-49-46-46-");
        }

        [Fact]
        public void ListenRowsAreGreyedWhereTheLanguageOrLengthRulesSaySo()
        {
            Ui.Run(delegate
            {
                Assert.Equal(new[] { "Listening not supported (Google)", "Listen translation (Bing)" }, Ui.Rows(new languages(false, "ja", false)).Take(2));
                Assert.Equal(new[] { "Listening not supported (Google)", "Listen translation (Bing)" }, Ui.Rows(new languages(false, "es", true)).Take(2));
                Assert.Equal(new[] { "Listen translation (Google)", "Listening not supported (Bing)" }, Ui.Rows(new languages(false, "hi", false)).Take(2));
                // For "ar" both listen rows are tapped. Neither play flag turns on and the dialog
                // stays visible, so a greyed row does nothing.
                languages greyed = new languages(false, "ar", false);
                greyed.Show();
                Ui.Tap(Ui.List(greyed), 0);
                Ui.Tap(Ui.List(greyed), 1);
                Assert.False(greyed.play || greyed.playBing);
                Assert.True(greyed.Visible);
            });
        }

        [Fact]
        public void CopyPutsTheTranslationOnTheClipboard()
        {
            Ui.Run(delegate
            {
                string message = null;
                Ui.OnMessageBox(m => message = m);
                TapRow(2);
                Assert.Equal(": Text Copied", message);
                // Row 2 is the copy row, and the clipboard holds exactly the Spanish translation.
                Assert.Equal("hola mundo", Clipboard.GetDataObject().GetData(DataFormats.Text));
            });
        }

        [Fact]
        public void SmsAndEmailHandTheTranslationToTheComposeScreen()
        {
            Ui.Run(delegate
            {
                // Rows 3 and 4 each pass the translation on, and the test compares the trimmed
                // text written while TapRow runs.
                Assert.Equal("Compose SMS: hola mundo", Ui.Output(() => TapRow(3)).Trim());
                Assert.Equal("Compose Email: hola mundo", Ui.Output(() => TapRow(4)).Trim());
            });
        }

        [Fact]
        public void CloseCancelAndATapOutsideLeaveTheListAsItWas()
        {
            Ui.Run(delegate
            {
                // Row 6 is tapped first. Then menuItem1 and a plain click on the dialog are tried
                // on the same item, and after all three the list still holds one unselected item
                // with its translation.
                Form1 form = TapRow(6);
                TouchListBox history = Ui.Get<TouchListBox>(form, "touchListBox1");
                Ui.OnDialog<languages>(options => Ui.Get<MenuItem>(options, "menuItem1").PerformClick());
                Ui.Tap(history, 0);
                Ui.OnDialog<languages>(options => Ui.Click(options));
                Ui.Tap(history, 0);
                Assert.Single(history.Items);
                Assert.False(history.Items[0].Selected);
                Assert.Equal("hola mundo", ((MyListItem)history.Items[0]).SubText);
            });
        }
    }
}
