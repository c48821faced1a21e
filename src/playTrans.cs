/*
 * Fetches spoken audio for a piece of text from an online text-to-speech service and plays it on
 * the device. The constructor stores the list item whose Tag holds the language code, the text,
 * and a flag that picks the service. play builds the request URL and calls DownloadFileBinary to
 * write the response to a fixed file under \Windows. It then plays that file through the native
 * sound call. Each call overwrites the same file.
 */
using System;
using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;

namespace GooTranslate2
{
    class playTrans
    {
        /// <summary>
        /// Native sound player from aygshell; play calls it with flags 0, and only once the audio
        /// file exists.
        /// </summary>
        [DllImport("aygshell.dll", SetLastError = true)]
        private static extern IntPtr SndPlaySync(string Path, uint Flags);
        /// <summary>
        /// True selects the Google mp3 request and file; false selects the Microsoft wav request
        /// and file.
        /// </summary>
        bool format = false;
        string txt = string.Empty;
        /// <summary>
        /// play casts this to MyListItem and reads its Tag as the language code.
        /// </summary>
        object sendr = null;
        public playTrans(object sender, string text,bool param)
        {
            this.sendr = sender;
            this.txt = text;
            this.format = param;
        }

        public void play()
        {
            // Without speech (no connection, or the service refuses) nothing plays, the cursor
            // comes back and the connection message shows.
            try
            {
            if (format == true)
            {
                Cursor.Current = Cursors.WaitCursor;
                DownloadFileBinary(@"\Windows\out.mp3", "http://translate.google.com/translate_tts?q=" + HttpUtility.UrlEncode(txt) + "&tl=" + ((MyListItem)this.sendr).Tag.ToString(), format);
                Cursor.Current = Cursors.Default;
                string filePath = @"\Windows\out.mp3";
                if (File.Exists(filePath))
                {
                    SndPlaySync(filePath, 0x0000);
                }
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                // The codes zh-CN and zh-TW become zh-chs and zh-cht for this service; any other
                // tag passes through unchanged, so a Tag of "fr" gives language=fr.
                if (((MyListItem)this.sendr).Tag.ToString() == "zh-CN") DownloadFileBinary(@"\Windows\out.wav", "http://api.microsofttranslator.com/v2/Http.svc/Speak?appId=YOUR_APP_ID&text=" + HttpUtility.UrlEncode(txt) + "&language=zh-chs", format);
                else if (((MyListItem)this.sendr).Tag.ToString() == "zh-TW") DownloadFileBinary(@"\Windows\out.wav", "http://api.microsofttranslator.com/v2/Http.svc/Speak?appId=YOUR_APP_ID&text=" + HttpUtility.UrlEncode(txt) + "&language=zh-cht", format);
                else DownloadFileBinary(@"\Windows\out.wav", "http://api.microsofttranslator.com/v2/Http.svc/Speak?appId=YOUR_APP_ID&text=" + HttpUtility.UrlEncode(txt) + "&language=" + ((MyListItem)this.sendr).Tag.ToString(), format);
                Cursor.Current = Cursors.Default;
                string filePath = @"\Windows\out.wav";
                if (File.Exists(filePath))
                { 
                    SndPlaySync(filePath, 0x0000);
                }
            }
            }
            catch (WebException)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("CONWEBEXC1: Anuvadak requires active data connection to translate."
                       + "Please connect your mobile device to internet."
                , "Error in Connecting", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        public void DownloadFileBinary(string localFile, string downloadUrl,bool mp3)
        {
            HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(downloadUrl);
            webRequest.Method = "GET";
            if (mp3 == true) webRequest.ContentType = "audio/mpeg";
            else webRequest.ContentType = "	audio/x-wav";
            
            webRequest.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 6.1; en-US; rv:1.9.2.3) Gecko/20100401 Firefox/3.6.3";
            webRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            // GetResponse throws WebException on a failed connection or an error status, which
            // play catches. The using blocks dispose the response, the stream and the file even if
            // copying throws.
            using (HttpWebResponse webResp = (HttpWebResponse)webRequest.GetResponse())
            using (Stream stream = webResp.GetResponseStream())
            using (FileStream fStream = new FileStream(localFile, FileMode.Create))
            {
                // Copies in 4096-byte chunks until Read returns 0 at end of stream;
                // FileMode.Create truncates the previous audio first.
                byte[] bbuff = new byte[4096];
                int numrad = stream.Read(bbuff, 0, bbuff.Length);
                while (numrad > 0)
                {
                    fStream.Write(bbuff, 0, numrad);
                    numrad = stream.Read(bbuff, 0, bbuff.Length);
                }
                fStream.Close();
                stream.Close();
            }
        }
    }
}
