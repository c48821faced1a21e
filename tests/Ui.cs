using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using mirabyte.Mobile.TouchControls2;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GooTranslate2.Tests
{
    /// <summary>
    /// Runs each test body on one WinForms thread, as the program runs on its own, with the
    /// stand-in server started once as the proxy that http_proxy names, and drives the program
    /// through the events its controls are joined to.
    /// </summary>
    static class Ui
    {
        public static readonly string Release = Path.Combine(Path.GetTempPath(), "translate-release-" + Process.GetCurrentProcess().Id);
        static readonly Control invoker = StartUiThread();
        static readonly Process server = StartServer();

        static Control StartUiThread()
        {
            Control control = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(delegate()
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return control;
        }

        static Process StartServer()
        {
            File.WriteAllText(Release, "1|http://downloads.example/new.cab|v1.2.0");
            string port = new Uri(Environment.GetEnvironmentVariable("http_proxy")).Port.ToString();
            ProcessStartInfo info = new ProcessStartInfo("mono", "TranslateServer.exe " + port + " " + Release);
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            Process process = Process.Start(info);
            process.StandardOutput.ReadLine();
            AppDomain.CurrentDomain.DomainUnload += delegate { process.Kill(); };
            return process;
        }

        /// <summary>
        /// Runs body on the UI thread and closes every form it left open.
        /// </summary>
        public static void Run(Action body)
        {
            Exception error = null;
            invoker.Invoke((MethodInvoker)delegate
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    form.Dispose();
            });
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static string SettingsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Anuvadak"); }
        }

        /// <summary>
        /// A main window on an empty settings folder, shown as Program.Main shows it.
        /// </summary>
        public static Form1 NewForm1()
        {
            if (Directory.Exists(SettingsFolder))
                Directory.Delete(SettingsFolder, true);
            return ShowForm1();
        }

        public static Form1 ShowForm1()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        /// <summary>
        /// Pumps the UI thread's messages until done holds.
        /// </summary>
        public static void Until(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            Until(delegate { return DateTime.Now > end; });
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// A tap on a control: its Click event, as the form's designer code joined it.
        /// </summary>
        public static void Click(Control control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// A tap on a row of a touch list: it is scrolled into view, pressed and released.
        /// </summary>
        public static void Tap(TouchListBox list, int index)
        {
            list.SelectedIndex = index;
            int y = 1 - Get<int>(list, "scroll");
            for (int i = 0; i < index; i++)
                y += list.Items[i].Height;
            MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0);
            Call(list, "OnMouseDown", press);
            Call(list, "OnMouseUp", press);
        }

        public static TouchListBox List(Form form)
        {
            return form.Controls.OfType<TouchListBox>().First();
        }

        public static string[] Rows(Form form)
        {
            return List(form).Items.Cast<TouchListDefaultItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Runs act on the first open form that match accepts, once it shows: for the modal
        /// dialogs that a handler opens and waits on.
        /// </summary>
        public static void OnDialog(Func<Form, bool> match, Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            OnDialog(f => f is T, f => act((T)f));
        }

        /// <summary>
        /// Closes the next message box, on whichever thread showed it, and gives its caption and
        /// text.
        /// </summary>
        public static void OnMessageBox(Action<string> seen)
        {
            OnDialog(IsMessageBox, delegate(Form box)
            {
                seen(box.Text + ": " + Get<string>(box, "msgbox_text"));
                box.BeginInvoke((MethodInvoker)box.Close);
            });
        }

        public static bool IsMessageBox(Form form)
        {
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>
        /// Collects what the program writes to standard output while body runs.
        /// </summary>
        public static string Output(Action body)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                body();
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        /// <summary>
        /// Sends the program's requests to a proxy at port while body runs: a port where nothing
        /// listens stands for the server not running.
        /// </summary>
        public static void WithProxy(int port, Action body)
        {
            IWebProxy old = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            try
            {
                body();
            }
            finally
            {
                WebRequest.DefaultWebProxy = old;
            }
        }

        /// <summary>
        /// Answers each request of the program with reply while body runs, as a service that sends
        /// that text would, after a delay in milliseconds.
        /// </summary>
        public static void WithReply(string reply, Action body, int delay = 0)
        {
            WithReplies(delegate(string head) { Thread.Sleep(delay); return reply; }, body);
        }

        /// <summary>
        /// Answers each request, on a thread of its own, with what answer gives for the request's
        /// head. With split above 0 the reply's first split bytes are sent, then after a pause the
        /// rest, as a slow network hands them on.
        /// </summary>
        public static void WithReplies(Func<string, string> answer, Action body, int split = 0)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            List<TcpClient> clients = new List<TcpClient>();
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        lock (clients)
                            clients.Add(client);
                        ThreadPool.QueueUserWorkItem(delegate
                        {
                            try
                            {
                                NetworkStream stream = client.GetStream();
                                StringBuilder head = new StringBuilder();
                                while (!head.ToString().EndsWith("\r\n\r\n"))
                                    head.Append((char)stream.ReadByte());
                                byte[] text = Encoding.UTF8.GetBytes(answer(head.ToString()));
                                byte[] top = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + text.Length + "\r\nConnection: close\r\n\r\n");
                                stream.Write(top, 0, top.Length);
                                stream.Write(text, 0, split);
                                stream.Flush();
                                Thread.Sleep(split > 0 ? 200 : 0);
                                stream.Write(text, split, text.Length - split);
                                client.Close();
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                }
                catch (Exception)
                {
                }
            });
            thread.IsBackground = true;
            thread.Start();
            try
            {
                WithProxy(((IPEndPoint)listener.LocalEndpoint).Port, body);
            }
            finally
            {
                listener.Stop();
                lock (clients)
                    clients.ForEach(c => c.Close());
            }
        }
    }
}
