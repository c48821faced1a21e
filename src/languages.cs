/*
 * Shows a single touch list whose content depends on which constructor built the form. It can show
 * the language list, the actions for a finished translation, the mark or load options for a
 * default language, or the favorites taken from an XML file. Language data sits in the langpair
 * dictionary and its positional copy myList; initLangList turns these into list items that carry
 * the code in Tag. Every tap that ends the screen writes a public field (a flag, or the chosen
 * name and code) and closes the form, so the caller reads those fields afterwards. resizeListBox
 * has to run after the items are in place, because it sizes and centers the list from the item
 * heights.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System.Net;
using System.Xml;
using System.Runtime.InteropServices;
using System.IO;
using mirabyte.Mobile.TouchControls2;
using System.Collections;
using System.Linq;

namespace GooTranslate2
{
    /// <summary>
    /// The form returns nothing directly. The caller picks the constructor for the list it needs,
    /// shows the form, and then reads the public fields once the form has closed.
    /// </summary>
    public class languages : AlphaForm
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        /// <summary>
        /// This one list control is reused by every mode. Builders either clear it first or append
        /// to what InitializeComponent left, and each finishes with UpdateList.
        /// </summary>
        private mirabyte.Mobile.TouchControls2.TouchListBox langList;


        #region Public State
        
        /// <summary>
        /// langFullName and langFullCode receive the Text and Tag of the tapped language item. The
        /// two constructors that take a name and code also prefill them with the current language.
        /// </summary>
        public string langFullName = String.Empty;
        public string langFullCode = String.Empty;
        /// <summary>
        /// Each click handler below sets its own flag just before calling Close. closed is set by
        /// the Close item, the Cancel menu and a tap on the form background.
        /// </summary>
        public bool closed = false;
        public bool sms = false;
        public bool email = false;
        public bool play = false;
        public bool playBing = false;
        public bool copy = false;
        /// <summary>
        /// The options constructor sets this when its text argument says the text is over the
        /// limit. initOptList then shows Google listening as unsupported, whatever the language is.
        /// </summary>
        public bool disablePlay = false;
        /// <summary>
        /// Only a background tap sets this, and only while no language code has been chosen yet.
        /// </summary>
        public bool dontProcessSubLang = false;
        public bool mark = false;
        public bool load = false;
        public bool markUnmarkfav = false;
        public bool loadFavLang = false;
        /// <summary>
        /// favLang holds the whole display text of the tapped favorite, built in loadFavLangs as
        /// "fourth &gt; fifth (first)" from that element's attributes.
        /// </summary>
        public string favLang = string.Empty;

        /// <summary>
        /// This is the favorites XML path. initFavLangList reads it when the form is built, and
        /// showFavLang_OnItemClick reads it again when the favorites are listed.
        /// </summary>
        public string filePath = string.Empty;
        public bool isComingLangFav = false;

        public bool bingSupport = false;
        /// <summary>
        /// BingLang is the target code checked against BingVoiceList. ArrayList.Contains compares
        /// strings exactly, so "zh-cn" would not match "zh-CN".
        /// </summary>
        public string BingLang = String.Empty;
        private System.Windows.Forms.MenuItem menuItem1;

        #endregion

        #region Constructors

        //As the name suggests, this is the constructor that is invoked in order 
        //to get languages for the azure translations
        public languages() 
        {
            // The order matters here. InitializeComponent creates langList before anything adds
            // items to it, and voiceNotSupported must exist before initLangList reads it for every
            // item. resizeListBox comes last because it sums the heights of the items already
            // added.
            InitializeComponent();
            //load languages files
            initVoiceNotSupportedList();
            loadLanguages();
            initLangList();
            resizeListBox();
        }

        //this constructor is called in MainScreen in the context menu for
        //taking the user to the screen for deciding whether the
        //current selected language is to be a default language or not
        public languages(int a, int b, bool isDefault)
        {
            InitializeComponent();
            // Both items added here end the screen: one sets mark and the other sets load. The
            // isDefault argument only changes the wording of the first item.
            loadDefaultOptions(isDefault);
            resizeListBox();
        }

        //this method builds the options to mark/unmark the default language
        //set or to load it
         private void loadDefaultOptions(bool isDef)
        {

            bool isSmallerResolution = false;
            int height = 0;
            // Screens 320 pixels wide or narrower get 36-pixel rows with a 36-pixel text indent.
            // Wider screens get 86-pixel rows with a 96-pixel indent.
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                height = 36;
                isSmallerResolution = true;
            }
            else
            {
                height = 86;
                isSmallerResolution = false;
            }


            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            // Both texts lead to the same handler, which sets mark. The caller decides whether
            // marking adds or removes the default.
            if (isDef)
                item.Text = "Remove as Default";
            else
                item.Text = "Mark as Default";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
            }

            item.OnItemClick += markunmark_OnItemClick;

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Load Default language set";
            item.ShowLeftIcon = true;

            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
            }

            item.OnItemClick += loadDef_OnItemClick;
            langList.Items.Add(item);

            // Items added to the control are not drawn until UpdateList runs, and every builder
            // ends with this call.
            langList.UpdateList();
        }

        //this constructor as the name suggests, is invoked when to build a
        //languages list for the translations from the languages list not supported
        //by azure to the ones that are supported.
        public languages(int a)
        {
            InitializeComponent();
            // Only the dictionary and myList are built; no items are added and nothing is resized.
            // This suits callers that only need getCode or getText.
            loadLanguages();
        }

        //this is the constructor called with the name of the default
        //text-to-speech language set by the user
        public languages(string LangName, string langCode)
        {
            langFullName = String.Empty;
            langFullCode = String.Empty;
            closed = false;
            sms = false;
            email = false;
            play = false;
            playBing = false;
            copy = false;
            disablePlay = false;
            dontProcessSubLang = false;
            mark = false;
            load = false;
            markUnmarkfav = false;
            loadFavLang = false;
            favLang = string.Empty;

            filePath = String.Empty;
            isComingLangFav = false;

            bingSupport = false;
            BingLang = String.Empty;

            // These steps run in the same order as in the parameterless constructor; the name and
            // code are stored after the list exists.
            InitializeComponent();
            initVoiceNotSupportedList();
            loadLanguages();
            initLangList();
            resizeListBox();
            langFullName = LangName;
            langFullCode = langCode;
            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Text = langFullCode;

            int i = -1;
            // This is a linear scan of myList. It stops at the first entry whose code equals
            // langFullCode, leaving i as that entry's position.
            foreach (KeyValuePair<string, string> myKey in myList)
            {
                i++;
                // The comparison is exact and case-sensitive. If no code matches, no language
                // ends up selected.
                if (myKey.Value == langFullCode)
                {
                    //break out, i has the index we are searching for
                    break;
                }
            }
            // When nothing matched, the loop runs to the end and leaves i on the last index
            // instead of -1. For example, with the 53 entries and code "xx", i ends at 52,
            // myList[52].Value is "yi", which differs, so i is reset to -1. An empty myList leaves
            // i at -1 without entering the loop.
            if (i >= 0 && myList[i].Value != langFullCode) i = -1;

            // The index found in myList can be used on the control because initLangList added one
            // item per myList entry, in the same order.
            langList.SelectedIndex = i;

        }

        //same as the one above but with a different signature. This is used
        //to build different list of the Text-to-Speech language
        public languages(string LangName, string langCode, int num)
        {
            langFullName = String.Empty;
            langFullCode = String.Empty;
            closed = false;
            sms = false;
            email = false;
            play = false;
            playBing = false;
            copy = false;
            disablePlay = false;
            dontProcessSubLang = false;
            mark = false;
            load = false;
            markUnmarkfav = false;
            loadFavLang = false;
            favLang = string.Empty;

            filePath = String.Empty;
            isComingLangFav = false;

            bingSupport = false;
            BingLang = String.Empty;

            InitializeComponent();
            initVoiceNotSupportedList();
            loadLanguages();
            initLangList();
            // Auto-Detect is dropped from the dictionary, and the first entry is dropped from both
            // the items and myList, so all three stay in step. This has to happen before the index
            // search below, or the found index would point one item too far. After this,
            // getCode("Auto-Detect") throws.
            langpair.Remove("Auto-Detect");
            langList.Items.RemoveAt(0);
            myList.RemoveAt(0);
            resizeListBox();
            langFullName = LangName;
            langFullCode = langCode;
            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Text = langFullCode;

            int i = -1;
            foreach (KeyValuePair<string, string> myKey in myList)
            {
                i++;
                if (myKey.Value == langFullCode)
                {
                //break out, i has the index we are searching for
                break;
                }
            }
            if (i >= 0 && myList[i].Value != langFullCode) i = -1;

            langList.SelectedIndex = i;
        }

        //This is the function called when building a list of languages not supported
        //for voice translation rendering
        private void initVoiceNotSupportedList() {
            // Codes in this list get no play icon in the language list and make initOptList show
            // Google listening as unsupported. Lookups are exact, case-sensitive string matches.
            voiceNotSupported = new ArrayList();

            voiceNotSupported.Add("ar");
            voiceNotSupported.Add("az");
            voiceNotSupported.Add("be");
            voiceNotSupported.Add("bg");
            voiceNotSupported.Add("et");
            voiceNotSupported.Add("tl");
            voiceNotSupported.Add("gl");
            voiceNotSupported.Add("iw");
            voiceNotSupported.Add("ga");
            voiceNotSupported.Add("ja");
            voiceNotSupported.Add("ko");
            voiceNotSupported.Add("lt");
            voiceNotSupported.Add("ms");
            voiceNotSupported.Add("mt");
            voiceNotSupported.Add("fa");
            voiceNotSupported.Add("sl");
            voiceNotSupported.Add("th");
            voiceNotSupported.Add("uk");
            voiceNotSupported.Add("yi");
                     }

         //This is the constructor called when building the options list
        //for a translation, including Bing Text-to-Speech
        public languages(bool param, string lancode, bool textMoreThan100)
        {
            InitializeComponent();
            initVoiceNotSupportedList();
            // The Bing list must exist before initOptList checks BingLang against it.
            initBingVoiceList();
            loadLanguages();
            BingLang = lancode;
            // A true textMoreThan100 disables only the Google item. The Bing item depends on the
            // language code alone.
            if (textMoreThan100)
                disablePlay = true;

            // Only the Google listening state is chosen here. initOptList reads BingLang, stored
            // above, for the Bing item.
            if (voiceNotSupported.Contains(lancode))
                initOptList(false);
            else
                initOptList(true);

            resizeListBox();
        }

        //List of languages supported for Text-to-speech by Bing
        private void initBingVoiceList() {
            // Codes here must match the langpair codes exactly, including case, for example
            // "zh-CN", for the Bing item to stay enabled.
            BingVoiceList = new ArrayList();

            BingVoiceList.Add("en");
            BingVoiceList.Add("de");
            BingVoiceList.Add("es");
            BingVoiceList.Add("fr");
            BingVoiceList.Add("it");
            BingVoiceList.Add("pt");
            BingVoiceList.Add("ru");
            BingVoiceList.Add("ja");
            BingVoiceList.Add("ko");
            BingVoiceList.Add("zh-CN");
            BingVoiceList.Add("zh-TW");
        }

        //this constructor is invoked when building the favorites options list
        //for the language pair stored in the given file
        public languages(bool param, string filep)
        {
            InitializeComponent();
            // filePath has to be set before initFavLangList runs, because that method checks the
            // file. isComingLangFav is kept so the load handler can pass it on later.
            filePath = filep;
            isComingLangFav = param;
            initFavLangList(param);
            resizeListBox();
        }

        //The following function builds the option to mark/unmark the current
        //language pair as favorite and, if the favorites file holds any favorite,
        //the option to load the favorite language sets.
        private void initFavLangList(bool isFav)
        {
            bool isSmallerResolution = false;
            int height = 0;
            // The sizes here match the other builders, except that wide screens use 96-pixel rows
            // instead of 86.
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                height = 36;
                isSmallerResolution = true;
            }
            else
            {
                height = 96;
                isSmallerResolution = false;
            }


            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            // Either text leads to markunmarkFav_OnItemClick, which only sets markUnmarkfav. The
            // caller applies the add or remove.
            if (isFav)
                item.Text = "Remove as Favorite";
            else
                item.Text = "Mark as Favorite";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
            }

            item.OnItemClick += markunmarkFav_OnItemClick;

            langList.Items.Add(item);

            XmlDocument xmlDocument;
            XmlNode node = null;

            // The load option appears only when the file exists and holds at least one favorite
            // element directly under a favorites root. Otherwise the list has just the mark item.
            if (System.IO.File.Exists(filePath))
            {
            //file exists

            xmlDocument = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched while
            // loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filePath);
            //fetch root element
            node = xmlDocument.SelectSingleNode("/favorites/favorite");

            if (node != null)
            {

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Load Favorite language set >";
            item.ShowLeftIcon = true;

            if (isSmallerResolution == false)
            {
            item.TextPosition.LeftSpace = 96;
            }
            else
            {
            item.TextPosition.LeftSpace = 36;
            }

            item.OnItemClick += showFavLang_OnItemClick;
            langList.Items.Add(item);

            }

            node = null;
            xmlDocument = null;

            }



            langList.UpdateList();
        }

        //The function called to parse the users choosen file and making
        //XML out of it
        private void loadFavLangs(bool isFav, string fp)
        {
            bool isSmallerResolution = false;
            int height = 0;
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                height = 36;
                isSmallerResolution = true;
            }
            else
            {
                height = 96;
                isSmallerResolution = false;
            }

            bool isAnyLanguage = false;

            // The reader is given a null resolver before the document loads through it, for the
            // same reason as in initFavLangList.
            XmlTextReader reader = new XmlTextReader(fp);
            reader.XmlResolver = null;

            XmlDocument xmlDocument = new XmlDocument();

            XmlNode node = null;
            XmlNode node1 = null;

            xmlDocument.Load(reader);

            // Clearing removes the mark and load options, so after this call the list shows only
            // favorites or the placeholder.
            langList.Items.Clear();

            // Top-level nodes are scanned by name. If several are named favorites, the last one
            // found is used.
            for (int i = 0; i < xmlDocument.ChildNodes.Count; i++) {
            if (xmlDocument.ChildNodes[i].Name == "favorites")
            {
                node = xmlDocument.ChildNodes[i];
            }
            }

            // Only children named favorite become items. Other children, such as comments or
            // differently named elements, are skipped.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].Name == "favorite")
                {
                    isAnyLanguage = true;
                    mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);

                    // Attributes are read by position, not by name, so each favorite needs at
                    // least five attributes. With attributes a0 to a4 in document order, the text
                    // is "a3 > a4 (a0)", and Favitem_OnItemClick later returns exactly this
                    // string.
                    item.Text = node.ChildNodes[i].Attributes[3].Value + " > " + node.ChildNodes[i].Attributes[4].Value + " (" + node.ChildNodes[i].Attributes[0].Value + ")";

                    item.OnItemClick += Favitem_OnItemClick;

                    item.Height = height;

                    langList.Items.Add(item);
                }
            }

            // The placeholder has no click handler and uses the control's default height, so
            // tapping it leaves the form open.
            if (isAnyLanguage == false)
            {
            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);

            item.Text = "(empty)";
            
            langList.Items.Add(item);
            }



            reader.Close();

            node = null;
            xmlDocument = null;

            langList.UpdateList();
            
        }


        #endregion

        public string getCode(string langText)
        {
            // The lookup uses the dictionary indexer, so the name must match a key exactly. An
            // unknown name throws KeyNotFoundException instead of returning null.
            return langpair[langText];
        }

        public string getText(string langText)
        {
            // Codes are compared ignoring case, and the first matching name is returned, or null
            // when none matches. For example, "ZH-cn" gives "Chinese_Sim" and "xx" gives null.
            string text = ((from k in langpair
                            where string.Compare(k.Value, langText, true) == 0
                            select k.Key)).FirstOrDefault();

            return text;
        }

        #region Lang List Creation Code
        
        //the dictionary of all the languages supported in the 
        //Azure translator. 
        private Dictionary<string, string> langpair;
        /// <summary>
        /// myList holds the same name and code pairs as langpair in a positional list. Constructors
        /// and initLangList index it so that positions line up with the list items.
        /// </summary>
        public List<KeyValuePair<string, string>> myList;
        public ArrayList voiceNotSupported;
        public ArrayList BingVoiceList;

        private void loadLanguages()
        {

            //all the languages supported for the translations from Azure 
            //gets loaded here into the dictionary called langpair
            langpair = new Dictionary<string, string>();
            // Auto-Detect maps to "-", which is not in voiceNotSupported. initLangList still hides
            // its icon by checking the item text.
            langpair.Add("Auto-Detect", "-");
            langpair.Add("English", "en");
            langpair.Add("French", "fr");
            langpair.Add("Spanish", "es");
            langpair.Add("Afrikaan", "af");
            langpair.Add("Albanian", "sq");
            langpair.Add("Arabic", "ar");
            langpair.Add("Belarusian", "be");
            langpair.Add("Bulgarian", "bg");
            langpair.Add("Catalan", "ca");
            langpair.Add("Chinese_Sim", "zh-CN");
            langpair.Add("Chinese_Trad", "zh-TW");
            langpair.Add("Croatian", "hr");
            langpair.Add("Czech", "cs");
            langpair.Add("Danish", "da");
            langpair.Add("Dutch", "nl");
            langpair.Add("Estonian", "et");
            langpair.Add("Filipino", "tl");
            langpair.Add("Finnish", "fi");
            langpair.Add("Galician", "gl");
            langpair.Add("German", "de");
            langpair.Add("Greek", "el");
            langpair.Add("Hebrew", "iw");
            langpair.Add("Hindi", "hi");
            langpair.Add("Hungarian", "hu");
            langpair.Add("Icelandic", "is");
            langpair.Add("Indonesian", "id");
            langpair.Add("Irish", "ga");
            langpair.Add("Italian", "it");
            langpair.Add("Japanese", "ja");
            langpair.Add("Korean", "ko");
            langpair.Add("Latvian", "lv");
            langpair.Add("Lithuanian", "lt");
            langpair.Add("Macedonian", "mk");
            langpair.Add("Malay", "ms");
            langpair.Add("Maltese", "mt");
            langpair.Add("Norwegian", "no");
            langpair.Add("Persian", "fa");
            langpair.Add("Polish", "pl");
            langpair.Add("Portuguese", "pt");
            langpair.Add("Romanian", "ro");
            langpair.Add("Russian", "ru");
            langpair.Add("Serbian", "sr");
            langpair.Add("Slovak", "sk");
            langpair.Add("Slovenian", "sl");
            langpair.Add("Swahili", "sw");
            langpair.Add("Swedish", "sv");
            langpair.Add("Thai", "th");
            langpair.Add("Turkish", "tr");
            langpair.Add("Ukranian", "uk");
            langpair.Add("Vietnamese", "vi");
            langpair.Add("Welsh", "cy");
            langpair.Add("Yiddish", "yi");

            // convert the Dictionary into a list
            myList = new List<KeyValuePair<string, string>>(langpair);
        }

        //In the following function, the languages list is built and then
        //added to the list view for showing the languages
        private void initLangList()
        {

            bool isSmallerResolution = false;
            int height = 0;
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                height = 36;
                isSmallerResolution = true;
            }
            else
            {
                height = 86;
                isSmallerResolution = false;
            }



            // Clearing first lets this method run again on a list that already holds other items,
            // as the "Translate to >" handler does.
            langList.Items.Clear();


            for (int i = 0; i < myList.Capacity; i++)
            {
                mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
                item.ShowSubText = true;
                item.Height = height;
                item.Text = myList[i].Key;
                // The code travels in Tag while the display name is in Text. subMenu1_OnItemClick
                // reads both back when the item is tapped.
                item.Tag = myList[i].Value;

                if (item.Text == "Auto-Detect")
                    item.ShowLeftIcon  = false;
                else
                    item.ShowLeftIcon = true;


                // Only codes missing from voiceNotSupported get the small play icon. Both branches
                // use the same indent, so names line up whether or not an icon is shown.
                if (!voiceNotSupported.Contains(item.Tag))
                    {
                        if (isSmallerResolution == false)
                        {
                            item.TextPosition.LeftSpace = 96;
                        }
                        else
                        {
                            item.TextPosition.LeftSpace = 36;
                        }
                        item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.playverysmall);
                    }
                else
                    {
                        if (isSmallerResolution == false)
                        {
                            item.TextPosition.LeftSpace = 96;
                        }
                        else
                        {
                            item.TextPosition.LeftSpace = 36;
                        }
                    }
                
                // Every language item goes to the same handler, which tells them apart only by the
                // tapped item's Text and Tag.
                item.OnItemClick += new mirabyte.Mobile.TouchControls2.TouchListItem.ItemClick(subMenu1_OnItemClick);

                langList.Items.Add(item);
            }

            langList.UpdateList();
        }
        #endregion

#region Favorites Population
        private void initFavList(string fp)
        {
            loadFavs(fp);
        }

        private void loadFavs(string filePath)
        {
        }
        #endregion

        #region All Eventhandlers

        //below goes a series of eventhandlers and functions that are invoked
        //whenever a particular item from the option list is selected by the user
        //The user is then taken back to the main screen with he returned value/values
        private void Favitem_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            // The sender is the tapped favorite item, so its whole display text is returned rather
            // than separate codes.
            favLang = ((mirabyte.Mobile.TouchControls2.TouchListDefaultItem)sender).Text;
            loadFavLang = true;
            this.Close();
        }

        private void markunmarkFav_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            markUnmarkfav = true;
            this.Close();
        }

        private void showFavLang_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            // Unlike the other handlers, this one rebuilds the list in place and keeps the form
            // open. The resize is needed because the item count and row heights change.
            loadFavLangs(isComingLangFav, filePath);
            resizeListBox();
        }

        private void markunmark_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            mark = true;
            this.Close();
        }

        private void loadDef_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            load = true;
            this.Close();
        }

        /// <summary>
        /// This builds seven items in a fixed order: Google listen, Bing listen, copy, SMS, email,
        /// "Translate to &gt;" and Close. All but the last two close the form through their own
        /// flag.
        /// </summary>
        private void initOptList(bool voiceSupported)
        {
            bool isSmallerResolution = false;
            int height = 0;
            if (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width <= 320)
            {
                height = 36;
                isSmallerResolution = true;
            }
            else
            {
                height = 86;
                isSmallerResolution = false;
            }

            
            langList.Items.Clear();


            mirabyte.Mobile.TouchControls2.TouchListDefaultItem item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Listen translation (Google)";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace=96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.play);
            }
            else
            {
                item.TextPosition.LeftSpace=36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.PlaySmall);

            }
            item.ShowRightIcon = true;
            item.OnItemClick += play_OnItemClick;
            // A disabled item is built like an enabled one, and then its handler is detached and
            // its text, font and icon changed. Tapping it afterwards does nothing and the form
            // stays open.
            if (!voiceSupported || disablePlay)
            {
                item.Text = "Listening not supported (Google)";
                item.TextFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Italic);
                item.OnItemClick -= play_OnItemClick;
                if (isSmallerResolution == false)
                {
                    item.TextPosition.LeftSpace = 96;
                    item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.playNot);
                }
                else
                {
                    item.TextPosition.LeftSpace = 36;
                    item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.PlayNotSmall);
                }
            }

            langList.Items.Add(item);


            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Listen translation (Bing)";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.play);
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.PlaySmall);

            }
            item.ShowRightIcon = true;
            item.OnItemClick += playBing_OnItemClick;
            // Whether the Bing item works depends only on BingLang being in BingVoiceList.
            // disablePlay and voiceNotSupported do not affect it.
            if (!BingVoiceList.Contains(BingLang) )
            {
                item.Text = "Listening not supported (Bing)";
                item.TextFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9, System.Drawing.FontStyle.Italic);
                item.OnItemClick -= playBing_OnItemClick;
                if (isSmallerResolution == false)
                {
                    item.TextPosition.LeftSpace = 96;
                    item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.playNot);
                }
                else
                {
                    item.TextPosition.LeftSpace = 36;
                    item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.PlayNotSmall);
                }
            }

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Copy translation";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.copy);
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.Copy_iconSmall);

            }
            item.ShowRightIcon = true;
            item.OnItemClick += copy_OnItemClick;

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Send via SMS";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.sms);
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.smsSmall);
            }
            item.ShowRightIcon = true;
            item.OnItemClick += sendSms_OnItemClick;

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Send via Email";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.email);
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.emailSmall);
            }
            item.ShowRightIcon = true;
            item.OnItemClick += sendEmail_OnItemClick;

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Translate to >";
            item.ShowLeftIcon = true;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.translate);
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
                item.LeftIcon = mirabyte.Mobile.TouchControls2.AlphaImage.FromByteArray(GooTranslate2.Properties.Resources.translateSmall);
            }
            item.ShowRightIcon = true;
            // This item does not close the form. Its handler swaps the options for the language
            // list, and a language tap then fills langFullName and langFullCode.
            item.OnItemClick += showLangList_OnItemClick;

            langList.Items.Add(item);

            item = new mirabyte.Mobile.TouchControls2.TouchListDefaultItem(langList);
            item.Height = height;
            item.Text = "Close";
            item.ShowLeftIcon = false;
            if (isSmallerResolution == false)
            {
                item.TextPosition.LeftSpace = 96;
            }
            else
            {
                item.TextPosition.LeftSpace = 36;
            }
            item.ShowRightIcon = true;
            item.OnItemClick += close_OnItemClick;

            langList.Items.Add(item);

            langList.UpdateList();
        }

        /// <summary>
        /// Like the other single-action handlers, this one records the choice in its own public
        /// field and closes, leaving the caller to act on it.
        /// </summary>
        private void copy_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            copy = true;
            this.Close();
        }

        private void play_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            play = true;
            this.Close();
        }

        private void playBing_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            playBing = true;
            this.Close();
        }


        public void DownloadFileBinary(string localFile, string downloadUrl)
        {
            // The method does a blocking GET and streams the response body into localFile.
            // FileMode.Create replaces any existing file of that name. Errors from the request or
            // the file are not caught here and reach the caller.
            HttpWebRequest wreq = (HttpWebRequest)WebRequest.Create(downloadUrl);
            wreq.Method = "GET";
            using (HttpWebResponse res = (HttpWebResponse)wreq.GetResponse())
            using (Stream sin = res.GetResponseStream())
            using (FileStream sout = new FileStream(localFile, FileMode.Create))
            {
                byte[] buffer = new Byte[4096];  // 4K buffer
                int bytesRead;

                // Stream.Read returns 0 only at the end of the stream. The loop therefore writes
                // each chunk of up to 4096 bytes until then, using only the count actually read.
                bytesRead = sin.Read(buffer, 0, buffer.Length);

                while (bytesRead > 0)
                {
                    sout.Write(buffer, 0, bytesRead);
                    bytesRead = sin.Read(buffer, 0, buffer.Length);
                }

                sout.Close();
                sin.Close();
            }
        }

        private void sendSms_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            sms = true;
            this.Close();
        }

        private void sendEmail_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            email = true;
            this.Close();
        }

        private void close_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            closed = true;
            this.Close();
        }

        private void showLangList_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            // This rebuilds the full language list from myList, which this constructor never
            // shortened. Removing index 0 then drops the first entry, the Auto-Detect item that
            // langpair was filled with first, so it is not offered as a target.
            initLangList();

            langList.Items.RemoveAt(0);
            langList.UpdateList();
            resizeListBox();
        }

        private void subMenu1_OnItemClick(object sender, mirabyte.Mobile.TouchControls2.ItemEventArgs e)
        {
            
            // The sender is the tapped item itself. Its Text is the display name and its Tag the
            // code set in initLangList.
            string langName = ((mirabyte.Mobile.TouchControls2.TouchListDefaultItem)sender).Text;
            string langCode = (((TouchListDefaultItem)sender).Tag).ToString();


            langFullName = langName;
            langFullCode = langCode;

            this.Close();
        }

        #endregion
        /// <summary>
        /// This runs when the form background is tapped. If no language has been picked yet, it
        /// also sets dontProcessSubLang alongside closed.
        /// </summary>
        private void languages_Click(object sender, EventArgs e)
        {
            if (langFullCode == String.Empty)
            {
                dontProcessSubLang = true;
            }
            closed = true;
            this.Close();
        }

        //Resizing the languages list

        private void resizeListBox()
        {
            // Row heights are summed, and the list may use at most the form height divided by 1.1.
            // For a form 600 high with seven 86-pixel rows, the sum is 602, which is over 545.45,
            // so the list becomes 545 high.
            int listBoxHeight = 0;
            int phoneHeight, phoneWidth;
            
            foreach (mirabyte.Mobile.TouchControls2.TouchListItem item in langList.Items)
            {

                listBoxHeight = listBoxHeight + item.Height;

            }

            phoneHeight = this.Height;
            phoneWidth = this.Width;

            if (listBoxHeight < phoneHeight / 1.1)
                langList.Height = listBoxHeight;
            else
                langList.Height = (int)(phoneHeight / 1.1);

            // This centers the list vertically using integer halves. With 600 and 545, Top = 600 -
            // 300 - 272 = 28. Left is one percent of the width, truncated: 480 gives 4.
            langList.Top = phoneHeight - (phoneHeight / 2) - (int)(langList.Height / 2);
            langList.Left = (int)(phoneWidth * .01);


            
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            // The Cancel soft key ends the screen the same way the Close item does.
            closed = true;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only during an explicit dispose and only when one exists.
            // Base cleanup runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.langList = new mirabyte.Mobile.TouchControls2.TouchListBox();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // langList
            // 
            this.langList.CacheDistance = 1000;
            this.langList.Location = new System.Drawing.Point(9, 40);
            this.langList.Name = "langList";
            this.langList.ScrollBarColor = System.Drawing.Color.Gray;
            this.langList.SelectedIndex = -1;
            this.langList.SelectionTimerInterval = 200;
            this.langList.Size = new System.Drawing.Size(463, 457);
            this.langList.TabIndex = 1;
            this.langList.UseCache = true;
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Cancel";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // languages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 536);
            this.Controls.Add(this.langList);
            this.Location = new System.Drawing.Point(0, 52);
            this.Menu = this.mainMenu1;
            this.Name = "languages";
            this.Text = "languages";
            this.Click += new System.EventHandler(this.languages_Click);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
