/*
 * An about-and-update form that waits briefly after loading, then fetches a pipe-separated status
 * record over HTTP and shows the result. When the record reports a different version with an http
 * or https link, it reveals a download button. The button opens that link and exits the
 * application. The timer's first tick starts the check, the check sets `loc`, and the button reads
 * `loc`.
 */
namespace GooTranslate2
{
    using System;
    using System.Drawing;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.IO;

    public class Form2 : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Holds the absolute URI of the new version. It stays empty until `checkForUpdate` accepts
        /// an http or https link, and `download` passes it to `Process.Start`.
        /// </summary>
        public string loc = string.Empty;
        private MainMenu mainMenu1;
        private MenuItem menuItem2;

        /// <summary>
        /// Compared by exact string inequality with the third response field, so any differing
        /// text, older or newer, counts as a new version.
        /// </summary>
        public string ver = "v1.1.1";

        public Form2()
        {
            this.InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // `download` runs on a separate thread, so this click handler returns at once.
            ThreadStart start = new ThreadStart(this.download);
            Thread thread = new Thread(start);
            thread.Start();
        }

        private void download()
        {
            // The button that leads here is visible only after `loc` was set, so this launches the
            // validated link, then shuts down the whole application.
            Process.Start(this.loc, null);
            Application.Exit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            // Only arms the one-shot timer, so the form first appears showing "Checking for
            // updates" before the blocking request starts.
            this.timer1.Enabled = true;
        }

        private void checkForUpdate()
        {
            StringBuilder buffer = new StringBuilder();
            // An 8192-byte chunk buffer is reused for each read. Each chunk is decoded as UTF-8
            // and appended until `Read` returns 0.
            byte[] data = new byte[8192];
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://updates.example/anuvadakupdate/");
                request.UserAgent = "AnuvadakOnly";
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                {
                    string str = null;
                    int size = 0;
                    do
                    {
                        size = responseStream.Read(data, 0, data.Length);
                        if (size != 0)
                        {
                            str = Encoding.UTF8.GetString(data, 0, size);
                            buffer.Append(str);
                        }
                    }
                    while (size > 0);
                    response.Close();
                    responseStream.Close();
                }
                string result = buffer.ToString();
                // Expects "state|url|version". For "1|<url>|v1.2.0", state is "1", and since
                // "v1.2.0" differs from "v1.1.1", the button reads "Download v1.2.0". With fewer
                // than three fields, `GetValue` throws and the catch shows the failure text.
                string state = result.Split(new char[] { '|' }).GetValue(0).ToString();
                string URL = result.Split(new char[] { '|' }).GetValue(1).ToString();
                string VERSION = result.Split(new char[] { '|' }).GetValue(2).ToString();
                if (state == "1")
                {
                    if (VERSION != this.ver)
                    {
                        // Throws on relative or malformed text, which lands in the catch below.
                        Uri link = new Uri(URL);
                        if ((link.Scheme == Uri.UriSchemeHttp) || (link.Scheme == Uri.UriSchemeHttps))
                        {
                            this.button1.Visible = true;
                            this.button1.Text = "Download " + VERSION;
                            this.label3.Text = "New version available !!";
                            this.menuItem2.Enabled = true;
                            this.loc = link.AbsoluteUri;
                        }
                        else
                        {
                            this.label3.Text = "Update check failed. Please try again after some time";
                            this.menuItem2.Enabled = true;
                        }
                    }
                    else
                    {
                        this.label3.Text = "You have the latest version of Anuvadak.";
                        this.menuItem2.Enabled = true;
                    }
                }
                else if (state == "0")
                {
                    this.label3.Text = "No updates found.";
                    this.menuItem2.Enabled = true;
                }
            }
            catch (Exception)
            {
                this.label3.Text = "Update check failed. Please try again after some time";
                this.menuItem2.Enabled = true;
            }
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new MainMenu();
            this.menuItem2 = new MenuItem();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.button1 = new Button();
            this.timer1 = new System.Windows.Forms.Timer();
            base.SuspendLayout();
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            this.menuItem2.Enabled = false;
            this.menuItem2.Text = "Close";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            this.label1.Font = new Font("Arial", 14f, FontStyle.Bold);
            this.label1.ForeColor = SystemColors.ActiveBorder;
            this.label1.Location = new Point(46, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(164, 26);
            this.label1.Text = "Anuvadak v1.1.1";
            this.label2.Font = new Font("Tahoma", 11f, FontStyle.Regular);
            this.label2.ForeColor = Color.FromArgb(64, 64, 128);
            this.label2.Location = new Point(49, 52);
            this.label2.Name = "label2";
            this.label2.Size = new Size(142, 49);
            this.label2.Text = "Google translator for Windows Mobile";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            this.label3.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.label3.Location = new Point(3, 124);
            this.label3.Name = "label3";
            this.label3.Size = new Size(234, 52);
            this.label3.Text = "Checking for updates ... Please wait";
            this.label3.TextAlign = ContentAlignment.TopCenter;
            this.button1.BackColor = Color.Sienna;
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(52, 189);
            this.button1.Name = "button1";
            this.button1.Size = new Size(139, 29);
            this.button1.TabIndex = 3;
            this.button1.Text = "Download";
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.timer1.Interval = 1500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScroll = true;
            base.ClientSize = new Size(240, 268);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Menu = this.mainMenu1;
            base.Name = "Form2";
            this.Text = "Updates";
            base.Load += new EventHandler(this.Form2_Load);
            base.ResumeLayout(false);
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabled first so the check runs once. The check runs on the UI thread, so the form
            // is unresponsive during the request.
            this.timer1.Enabled = false;
            this.checkForUpdate();
        }

        private Button button1;
        private Label label1;
        private Label label2;
        private Label label3;
        private System.Windows.Forms.Timer timer1;
    }
}
