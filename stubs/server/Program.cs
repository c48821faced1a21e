// Stand-in server for the outside services that the program reaches by fixed URLs: the JSON
// translation API, the dictionary page that it scrapes for romanization and word classes, the
// two text-to-speech services and the update check. The program reaches it as its HTTP proxy
// (http_proxy=http://127.0.0.1:PORT), so no URL in the program changes. Every reply is worked
// out from the request: translations word by word from glossary.tsv, speech from espeak-ng (and
// lame for MP3), the update answer from a release file.
// Usage: mono TranslateServer.exe PORT [RELEASE_FILE]   (RELEASE_FILE defaults to release.txt
// beside the program)
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace TranslateServer
{
    class Entry
    {
        public string From, To, Word, Translation, Roman, Classes;
    }

    class Translation
    {
        public string Text = string.Empty, Roman = string.Empty, Classes = string.Empty;
    }

    static class Program
    {
        static readonly List<Entry> glossary = new List<Entry>();
        static string releaseFile;

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            releaseFile = args.Length > 1 ? args[1] : Path.Combine(dir, "release.txt");
            foreach (string line in File.ReadAllLines(Path.Combine(dir, "glossary.tsv"), Encoding.UTF8))
            {
                if (line.StartsWith("#") || line.Trim() == "")
                    continue;
                string[] f = line.Split('\t');
                glossary.Add(new Entry { From = f[0], To = f[1], Word = f[2], Translation = f[3], Roman = f.Length > 4 ? f[4] : "", Classes = f.Length > 5 ? f[5] : "" });
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("TranslateServer listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        // One GET a connection; the request line carries the absolute URI, as sent to a proxy.
        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string requestLine = ReadLine(stream);
                while (ReadLine(stream).Length > 0)
                {
                }
                int status = 200;
                string type = "text/plain; charset=utf-8";
                byte[] body;
                try
                {
                    Uri url = new Uri(requestLine.Split(' ')[1]);
                    body = Answer(url, ref type);
                    if (body == null)
                    {
                        status = 404;
                        body = Encoding.UTF8.GetBytes("not found");
                    }
                }
                catch (Exception e)
                {
                    status = 500;
                    body = Encoding.UTF8.GetBytes(e.Message);
                }
                string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + type +
                    "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                byte[] headBytes = Encoding.ASCII.GetBytes(head);
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) >= 0 && c != '\n')
            {
                if (c != '\r')
                    line.Append((char)c);
            }
            return line.ToString();
        }

        static byte[] Answer(Uri url, ref string type)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(url.Query);
            string route = url.Host + url.AbsolutePath;
            if (route == "ajax.googleapis.com/ajax/services/language/translate")
            {
                string[] pair = (query["langpair"] ?? "|").Split('|');
                string from = pair[0] == "" ? Detect(query["q"]) : pair[0];
                Translation t = Translate(query["q"], from, pair[1]);
                type = "application/json; charset=utf-8";
                return Encoding.UTF8.GetBytes("{\"responseData\":{\"translatedText\":" + Quote(HtmlEscape(t.Text)) +
                    (pair[0] == "" ? ",\"detectedSourceLanguage\":" + Quote(from) : "") +
                    "},\"responseDetails\":null,\"responseStatus\":200}");
            }
            if (route == "translate.google.com/translate_a/t")
            {
                string from = string.IsNullOrEmpty(query["sl"]) ? Detect(query["text"]) : query["sl"];
                Translation t = Translate(query["text"], from, query["tl"]);
                return Encoding.UTF8.GetBytes("[[[" + Quote(t.Text) + "," + Quote(query["text"]) + "," + Quote(t.Roman) + "]]," +
                    (t.Classes == "" ? "" : t.Classes + ",") + Quote(from) + "]");
            }
            if (route == "translate.google.com/translate_tts")
            {
                type = "audio/mpeg";
                return Run("lame", "--quiet - -", Speak(query["q"], query["tl"]));
            }
            if (route == "api.microsofttranslator.com/v2/Http.svc/Speak")
            {
                type = "audio/x-wav";
                return Speak(query["text"], query["language"]);
            }
            if (route == "updates.example/anuvadakupdate/")
                return Encoding.UTF8.GetBytes(File.ReadAllText(releaseFile).Trim());
            return null;
        }

        // The source language is the one whose glossary words the text holds most often.
        static string Detect(string text)
        {
            string[] words = Words(text).Select(Bare).ToArray();
            string best = "en";
            int bestCount = 0;
            foreach (string language in glossary.Select(e => e.From).Distinct())
            {
                int count = words.Count(w => glossary.Any(e => e.From == language && e.Word == w));
                if (count > bestCount)
                {
                    best = language;
                    bestCount = count;
                }
            }
            return best;
        }

        static IEnumerable<string> Words(string text)
        {
            return (text ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static readonly char[] punctuation = { '.', ',', '!', '?', ';', ':' };

        static string Bare(string word)
        {
            return word.TrimEnd(punctuation).ToLowerInvariant();
        }

        // Word by word; unknown words pass through unchanged. The romanization is given only when
        // a word of the text has one, the word classes only when the whole text is one word.
        static Translation Translate(string text, string from, string to)
        {
            Translation result = new Translation();
            List<string> translated = new List<string>();
            List<string> romans = new List<string>();
            bool anyRoman = false;
            string[] words = Words(text).ToArray();
            foreach (string word in words)
            {
                string bare = Bare(word);
                string rest = word.Substring(word.TrimEnd(punctuation).Length);
                Entry e = glossary.FirstOrDefault(g => g.From == from && g.To == to && g.Word == bare);
                if (e == null)
                {
                    translated.Add(word);
                    romans.Add(word);
                    continue;
                }
                translated.Add(e.Translation + rest);
                romans.Add((e.Roman == "" ? e.Translation : e.Roman) + rest);
                anyRoman |= e.Roman != "";
                if (words.Length == 1 && e.Classes != "")
                    result.Classes = "[" + string.Join(",", e.Classes.Split(';').Select(c => "[" + Quote(c.Split(':')[0]) + ",[" +
                        string.Join(",", c.Split(':')[1].Split(',').Select(Quote)) + "]]")) + "]";
            }
            result.Text = string.Join(" ", translated);
            result.Roman = anyRoman ? string.Join(" ", romans) : "";
            return result;
        }

        static string HtmlEscape(string text)
        {
            return text.Replace("&", "&amp;").Replace("'", "&#39;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        static string Quote(string text)
        {
            StringBuilder s = new StringBuilder("\"");
            foreach (char c in text)
            {
                if (c == '"' || c == '\\')
                    s.Append('\\').Append(c);
                else if (c < ' ')
                    s.AppendFormat("\\u{0:x4}", (int)c);
                else
                    s.Append(c);
            }
            return s.Append('"').ToString();
        }

        // WAV speech from espeak-ng; the Chinese codes of both services speak Mandarin.
        static byte[] Speak(string text, string language)
        {
            string voice = (language ?? "en").ToLowerInvariant();
            if (voice.StartsWith("zh"))
                voice = "cmn";
            else if (voice == "iw")
                voice = "he";
            if (!Regex.IsMatch(voice, "^[a-z-]+$"))
                voice = "en";
            return Run("espeak-ng", "-v " + voice + " --stdout --stdin", Encoding.UTF8.GetBytes(text ?? ""));
        }

        static byte[] Run(string program, string arguments, byte[] input)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                Thread writer = new Thread(delegate()
                {
                    process.StandardInput.BaseStream.Write(input, 0, input.Length);
                    process.StandardInput.Close();
                });
                writer.Start();
                MemoryStream output = new MemoryStream();
                process.StandardOutput.BaseStream.CopyTo(output);
                writer.Join();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(program + " failed for " + arguments);
                return output.ToArray();
            }
        }
    }
}
