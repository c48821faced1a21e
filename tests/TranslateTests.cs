/*
 * Drives the translate flow of the main window and checks the history items it produces: phrase
 * and translation labels, romanization and word classes, auto-detect relabeling, cancelling,
 * instant mode, trimming to the stored item count, retranslation and connection errors. Translate
 * is the shared step, and ItemActionTests uses it too. It sets the box text, clicks the translate
 * button, checks that the caption became "Cancel Request", and waits until it reads "Translate"
 * again, so callers see the finished item. The getRoman tests call that method by name on fixed
 * replies and then check the word-class fields it leaves on the form.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using mirabyte.Mobile.TouchControls2;
using Xunit;

namespace GooTranslate2.Tests
{
    public class TranslateTests
    {
        static TouchListBox History(Form1 form)
        {
            return Ui.Get<TouchListBox>(form, "touchListBox1");
        }

        static MyListItem Item(Form1 form, int index)
        {
            return (MyListItem)History(form).Items[index];
        }

        /// <summary>
        /// Types text and presses Translate, then waits for the caption to come back.
        /// </summary>
        internal static void Translate(Form1 form, string text)
        {
            TouchPictureButton button = Ui.Get<TouchPictureButton>(form, "touchPictureButton1");
            Ui.Get<TouchTextBox>(form, "touchTextBox1").TextBoxText = text;
            Ui.Click(button);
            // The caption changes on the click itself. The wait after it relies on the caption
            // changing back when the request is done.
            Assert.Equal("Cancel Request", button.Text);
            Ui.Until(() => button.Text == "Translate");
        }

        [Fact]
        public void TranslateAddsPhraseTranslationRomanizationAndWordClassesOnTop()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Translate(form, "hello world");
                // Setting toLanCode directly switches the target without going through the picker.
                form.toLanCode = "ja";
                Translate(form, "water");
                // New items go on top, so index 0 is "water" and index 1 is the earlier "hello
                // world".
                Assert.Equal(2, History(form).Items.Count);
                MyListItem item = Item(form, 0);
                Assert.Equal("Phrase (EN):water", item.Text);
                Assert.Equal("Translation (JA):", item.TText);
                Assert.Equal("水", item.SubText);
                Assert.Equal("mizu", item.Roman);
                Assert.Equal("水, お湯", item.Noun);
                Assert.Equal("hola mundo", Item(form, 1).SubText);
                // The Spanish item has no romanization, so Roman stays empty.
                Assert.Equal("", Item(form, 1).Roman);
                // A list may paint every row with one Graphics: the row leaves it usable.
                using (Bitmap bitmap = new Bitmap(240, item.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    item.OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 240, item.Height)));
                    // Clear after OnPaint is the real check, because it needs the Graphics the row
                    // was given to still work.
                    g.Clear(Color.White);
                }
                // A character whose bytes arrive in two reads.
                string reply = "{\"responseData\":{\"translatedText\":\"水\"},\"responseStatus\":200}";
                Ui.WithReplies(head => reply, () => Translate(form, "x"), reply.IndexOf('水') + 1);
                Assert.Equal("水", Item(form, 0).SubText);
            });
        }

        [Fact]
        public void AutoDetectRelabelsTheSourceWithTheDetectedLanguage()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // "-" is the auto-detect code, as the picker tests show.
                form.fromLanCode = "-";
                form.toLanCode = "en";
                Translate(form, "hola mundo");
                // The detected code es replaces "-", and both the source caption and the item's
                // phrase label follow it.
                Assert.Equal("Spanish", Ui.Get<TouchPictureButton>(form, "touchPictureButton2").Text);
                Assert.Equal("es", form.fromLanCode);
                Assert.Equal("Phrase (ES):hola mundo", Item(form, 0).Text);
                Assert.Equal("hello world", Item(form, 0).SubText);
            });
        }

        [Fact]
        public void CancelRequestStopsARunningRequest()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                TouchPictureButton button = Ui.Get<TouchPictureButton>(form, "touchPictureButton1");
                // Mono hands the abort back as a WebException, so the connection message shows.
                Ui.OnMessageBox(m => { });
                Ui.WithReply("{\"responseData\":{\"translatedText\":\"late\"},\"responseStatus\":200}", delegate
                {
                    Ui.Get<TouchTextBox>(form, "touchTextBox1").TextBoxText = "hello";
                    Ui.Click(button);
                    Assert.Equal("Cancel Request", button.Text);
                    // The 300 ms pause lets the request get going before the second click cancels
                    // it.
                    Ui.Wait(300);
                    Ui.Click(button);
                    // The caption turns back at once on the cancel click, ahead of the wait that
                    // follows.
                    Assert.Equal("Translate", button.Text);
                    Ui.Until(() => !form.t.IsAlive);
                }, 1000);
                // A further pause covers a reply that arrives late, and the list must still be
                // empty.
                Ui.Wait(300);
                Assert.Empty(History(form).Items);
            });
        }

        [Fact]
        public void InstantTranslationKeepsOnlyTheNewestItemAndABlankBoxEmptiesTheList()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                TouchTextBox box = Ui.Get<TouchTextBox>(form, "touchTextBox1");
                TouchCheckBox check = Ui.Get<TouchCheckBox>(form, "touchCheckBox1");
                // One click turns useOne on. From then on, setting the box text alone starts a
                // translation, with no button click.
                Ui.Click(check);
                Assert.True(form.useOne);
                Assert.True(check.Checked);
                box.TextBoxText = "hello";
                Ui.Until(() => History(form).Items.Count == 1 && Item(form, 0).SubText == "hola");
                box.TextBoxText = "hello world";
                Ui.Until(() => Item(form, 0).SubText == "hola mundo");
                Ui.Wait(300);
                // After the 300 ms pause, still only the newest item is kept.
                Assert.Single(History(form).Items);
                box.TextBoxText = "";
                // A blank box empties the list at once, with no wait needed.
                Assert.Empty(History(form).Items);
                // An older request that answers after a newer one does not replace its item.
                Ui.WithReplies(delegate(string head)
                {
                    // The reply to the cat request is held back 1000 ms, so it arrives after the
                    // reply to dog.
                    Thread.Sleep(head.Contains("q=cat") ? 1000 : 0);
                    return "{\"responseData\":{\"translatedText\":\"" + (head.Contains("cat") ? "gato" : "perro") + "\"},\"responseStatus\":200}";
                }, delegate
                {
                    box.TextBoxText = "cat";
                    box.TextBoxText = "dog";
                    Ui.Until(() => History(form).Items.Count == 1 && Item(form, 0).SubText == "perro");
                    // The 1500 ms wait outlasts the delayed cat reply, so the checks below see the
                    // state after that reply came in.
                    Ui.Wait(1500);
                });
                Assert.Single(History(form).Items);
                Assert.Equal("Phrase (EN):dog", Item(form, 0).Text);
                Assert.Equal("perro", Item(form, 0).SubText);
                // A second click turns useOne off again.
                Ui.Click(check);
                Assert.False(form.useOne);
            });
        }

        [Fact]
        public void NumberOfItemsIsStoredAndTrimsTheHistory()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                foreach (string word in new[] { "cat", "dog", "house", "water", "friend" })
                    Translate(form, word);
                // MenuItems[2] is the "3" entry, since the entries run from 1 to 10.
                Ui.Get<MenuItem>(form, "menuItem6").MenuItems[2].PerformClick();
                // Trimming keeps the three newest items, newest first (friend, water, house), and
                // only the first word of each translation is compared.
                Assert.Equal(new[] { "amigo", "agua", "casa" }, History(form).Items.Cast<MyListItem>().Select(i => i.SubText.Split(' ')[0]));
                Translate(form, "book");
                Assert.Equal(3, History(form).Items.Count);
                Assert.Equal("libro", Item(form, 0).SubText);
                XmlDocument settings = new XmlDocument();
                settings.Load(Path.Combine(Ui.SettingsFolder, "settings.xml"));
                // The chosen count is written as the num attribute, and a newly shown form reads
                // it back as 3.
                Assert.Equal("3", settings.SelectSingleNode("/favorites/numberofitems/@num").Value);
                form.Dispose();
                Assert.Equal(3, Ui.ShowForm1().numberofitems);
            });
        }

        [Fact]
        public void TranslateToRetranslatesAnItemFromItsLanguage()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Translate(form, "hello world");
                Ui.OnDialog<languages>(delegate(languages options)
                {
                    // Row 5 reads "Translate to >". Tapping it turns the same dialog's list into
                    // languages, with English at row 0.
                    Assert.Equal("Translate to >", Ui.Rows(options)[5]);
                    Ui.Tap(Ui.List(options), 5);
                    Assert.Equal("English", Ui.Rows(options)[0]);
                    Ui.Tap(Ui.List(options), 0);
                });
                Ui.Tap(History(form), 0);
                // Retranslating adds a new item on top, from Spanish back to English, and leaves
                // the source item unselected.
                Assert.Equal(2, History(form).Items.Count);
                Assert.Equal("Phrase (ES):hola mundo", Item(form, 0).Text);
                Assert.Equal("Translation (EN):", Item(form, 0).TText);
                Assert.Equal("hello world", Item(form, 0).SubText);
                Assert.False(Item(form, 1).Selected);
                // Without a connection the message shows and the window stays.
                string message = null;
                Ui.OnMessageBox(m => message = m);
                Ui.OnDialog<languages>(delegate(languages options)
                {
                    Ui.Tap(Ui.List(options), 5);
                    Ui.Tap(Ui.List(options), 0);
                });
                Ui.WithProxy(1, () => Ui.Tap(History(form), 0));
                Assert.StartsWith("Error in Connecting: CONWEBEXC1", message);
                // The failed retranslation adds no item, so the count stays at 2.
                Assert.Equal(2, History(form).Items.Count);
            });
        }

        [Fact]
        public void AFailedRequestShowsTheConnectionMessageAndTheWindowStaysUsable()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                TouchPictureButton button = Ui.Get<TouchPictureButton>(form, "touchPictureButton1");
                string message = null;
                Ui.OnMessageBox(m => message = m);
                Ui.WithProxy(1, delegate
                {
                    Ui.Get<TouchTextBox>(form, "touchTextBox1").TextBoxText = "hello";
                    Ui.Click(button);
                    Ui.Until(() => message != null && !form.t.IsAlive);
                });
                Assert.StartsWith("Error in Connecting: CONWEBEXC1: Anuvadak requires active data connection", message);
                Assert.Empty(History(form).Items);
                Assert.Equal("Translate", button.Text);
                // A normal translate right afterwards succeeds, which shows the failure left the
                // form usable.
                Translate(form, "hello");
                Assert.Equal("hola", Item(form, 0).SubText);
            });
        }

        [Fact]
        public void EntitiesInTheReplyAreDecoded()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Ui.WithReply("{\"responseData\":{\"translatedText\":\"a &#62; b &amp; c &lt;d&gt; &#39;e&#39; &quot;f&quot;\"},\"responseStatus\":200}",
                    () => Translate(form, "x"));
                // Numeric and named entities (&#62;, &amp;, &lt;, &gt;, &#39;, &quot;) all come
                // out as plain characters.
                Assert.Equal("a > b & c <d> 'e' \"f\"", Item(form, 0).SubText);
                Assert.Equal("", Item(form, 0).Roman);
            });
        }

        static string Roman(Form1 form, string reply)
        {
            string roman = null;
            // Roman returns what getRoman gives for a fixed reply. The word-class fields it sets
            // stay on the form for the caller to check.
            Ui.WithReply(reply, () => roman = (string)Ui.Call(form, "getRoman", "http://translate.google.com/translate_a/t?client=t&text=x&sl=en&hl=en&tl=es"));
            return roman;
        }

        [Fact]
        public void GetRomanScrapesTheRomanizationAndTheWordClasses()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                Assert.Equal("konnichiwa", Roman(form, "[[[\"こんにちは\",\"hello\",\"konnichiwa\"]],\"en\"]"));
                // A reply with no word-class block leaves all seven fields empty.
                Assert.Equal("", form.noun + form.verb + form.advrb + form.pronoun + form.con + form.interject + form.abb);

                // The third element of the first entry is the romanization, empty here. Each class
                // list is joined with a comma and no space, as in "correr,huir".
                Assert.Equal("", Roman(form, "[[[\"correr\",\"run\",\"\"]],[[\"verb\",[\"correr\",\"huir\"]],[\"noun\",[\"carrera\"]]],\"en\"]"));
                Assert.Equal("correr,huir", form.verb);
                Assert.Equal("carrera", form.noun);

                Assert.Equal("z", Roman(form, "[[[\"x\",\"y\",\"z\"]],[[\"adverb\",[\"a\"]],[\"pronoun\",[\"b\"]],[\"conjunction\",[\"c\"]],[\"interjection\",[\"d\"]],[\"abbreviation\",[\"e\"]]],\"en\"]"));
                // Each of the five other classes goes to its own field, and verb and noun are
                // emptied rather than kept from the previous call.
                Assert.Equal(new[] { "a", "b", "c", "d", "e", "", "" }, new[] { form.advrb, form.pronoun, form.con, form.interject, form.abb, form.verb, form.noun });
            });
        }

        [Fact]
        public void GetRomanGivesNothingForAReplyWithoutBrackets()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // Text without brackets gives an empty result, even when it contains the word
                // noun.
                Assert.Equal("", Roman(form, "no dictionary here"));
                Assert.Equal("", Roman(form, "a noun without brackets"));
            });
        }

        [Fact]
        public void GetRomanMapsDottedLettersToPlainOnes()
        {
            Ui.Run(delegate
            {
                Form1 form = Ui.NewForm1();
                // Letters with dots or bars below or above map to plain ones (ṇ to n, ṭ to t, Ṁ to
                // M, o̱ to o), while ī is kept as it is.
                Assert.Equal("ganit thīk Mo", Roman(form, "[[[\"गणित ठीक\",\"x\",\"gaṇit ṭhīk Ṁo̱\"]],\"en\"]"));
            });
        }
    }
}
