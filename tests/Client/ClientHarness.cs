// the usings every client test file needs
global using System;
global using System.Collections.Generic;
global using System.IO;
global using System.Linq;
global using System.Windows.Forms;
global using Utils;
global using Xunit;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 客户端窗口测试的共用部分：相机替身 (build/CameraStandIn.exe)，按 Program 的方式打开并连接的主窗口，
    /// 消息循环，点击，以及一个计时器：它替用户答连接窗口、消息框、文件对话框和输入框
    /// </summary>
    public abstract class ClientHarness : IDisposable
    {
        public const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>the folder the client, the updater and the stand-ins are built into</summary>
        public static readonly string Build = FindBuild();
        private protected readonly SharedObjects g = SharedObjects.getInstance();
        /// <summary>the texts of the message boxes the timer answered (OK, or Yes)</summary>
        private protected readonly List<string> messages = new List<string>();
        /// <summary>the stand-ins' output after their first line</summary>
        private protected readonly ConcurrentQueue<string> cameraLines = new ConcurrentQueue<string>();
        /// <summary>the file names the user types into the next file dialogs; null (or none queued) = Cancel</summary>
        private protected readonly Queue<string> typed = new Queue<string>();
        private protected readonly string dir = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> cameras = new List<Process>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>what the user does in the connect dialog when it appears</summary>
        private protected Action<connect> user;
        /// <summary>what the user types into an InputBox (null: Cancel)</summary>
        private protected string answer;
        /// <summary>a test's own answer to a window; true when it took the window</summary>
        private protected Func<Form, bool> onModal = f => false;
        private protected MainForm main;
        /// <summary>a file dialog's answer is on its way</summary>
        bool answering;

        private protected ClientHarness()
        {
            connect.isConnect = connect.isOfflineMode = false;
            Directory.CreateDirectory(dir);
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible || onModal(f)) continue;
                    if (f is connect && user != null)
                    {
                        // after this tick returns: a message box the action opens needs this timer again
                        Action<connect> u = user;
                        user = null;
                        f.BeginInvoke(u, f);
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)Field(f, "msgbox_text"));
                        f.DialogResult = (MessageBoxButtons)Field(f, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                    }
                    else if (Field(f, "owner") is FileDialog d && !answering)
                    {
                        // as the user does: in an open dialog, into the file's folder first (it may open in one that is gone),
                        // then the name; after this tick returns, so that a message box the dialog raises is answered by the next tick
                        string name = typed.Count > 0 ? typed.Dequeue() : null;
                        answering = true;
                        f.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                foreach (string text in name == null ? new string[] { null } : d is OpenFileDialog ? new[] { Path.GetDirectoryName(name), name } : new[] { name })
                                {
                                    if (text != null)
                                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(d)).Text = text;
                                    typeof(FileDialog).GetMethod(text != null ? "OnClickOpenSaveButton" : "OnClickCancelButton", Any).Invoke(d, new object[] { null, EventArgs.Empty });
                                }
                            }
                            finally { answering = false; }
                        }));
                    }
                    else if (f.GetType() == typeof(Form) && f.AcceptButton != null)     // Interaction.InputBox
                    {
                        if (answer == null)
                            ((Button)f.CancelButton).PerformClick();
                        else
                        {
                            f.Controls.OfType<TextBox>().Single().Text = answer;
                            ((Button)f.AcceptButton).PerformClick();
                        }
                    }
                    else if (f is About)
                        f.Close();
                }
            };
            closer.Start();
        }

        public virtual void Dispose()
        {
            try
            {
                // 关闭(而非仅释放)，各单例窗口的 FormClosing 标记下次重新创建; 主窗口关闭时断开相机
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).Append(main).ToArray())
                    if (f != null && !f.IsDisposed)
                    {
                        f.Close();
                        f.Dispose();
                    }
            }
            finally
            {
                closer.Dispose();
                foreach (Process p in cameras) { p.Kill(); p.WaitForExit(); }
                Directory.Delete(dir, true);
            }
        }

        static string FindBuild()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "build", "CameraStandIn.exe")))
                    return Path.Combine(d.FullName, "build");
            return null;
        }

        /// <summary>a field of an object, or a static field of a type; null if there is none</summary>
        public static object Field(object o, string name)
        {
            FieldInfo f = (o as Type ?? o.GetType()).GetField(name, Any);
            return f == null ? null : f.GetValue(o is Type ? null : o);
        }
        public static T Ctl<T>(object o, string name) { return (T)Field(o, name); }

        /// <summary>calls a form's event handler as its control would</summary>
        public static void Click(object form, string handler, EventArgs e = null)
        {
            MethodInfo m = form.GetType().GetMethod(handler, Any);
            m.Invoke(form, new object[] { null, e ?? (m.GetParameters()[1].ParameterType == typeof(MouseEventArgs) ? null : EventArgs.Empty) });
        }
        public static void Mouse(object form, string handler, int x, int y, int delta = 0)
        {
            Click(form, handler, new MouseEventArgs(MouseButtons.Left, 1, x, y, delta));
        }

        /// <summary>runs the message loop until done (or ms have passed); returns done()</summary>
        public static bool Pump(Func<bool> done, int ms = 8000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>starts a camera stand-in on this TCP port; its output after the first line goes to lines</summary>
        public static Process Camera(int port, string options, ConcurrentQueue<string> lines = null)
        {
            Process camera = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Build, "CameraStandIn.exe") + "\" " + port + " " + options) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("camera ", camera.StandardOutput.ReadLine());
            StreamReader output = camera.StandardOutput;
            if (lines != null)
                new Thread(() => { string l; while ((l = output.ReadLine()) != null) lines.Enqueue(l); }) { IsBackground = true }.Start();
            return camera;
        }

        /// <summary>starts a stand-in, stopped when the test ends; returns its TCP port</summary>
        private protected int StartCamera(string options = "")
        {
            int port = FreePort();
            cameras.Add(Camera(port, options, cameraLines));
            return port;
        }

        /// <summary>the program's start: MainForm as Program.Main creates it; its Load shows the connect dialog</summary>
        private protected void Start(Action<connect> inDialog)
        {
            user = inDialog;
            main = new MainForm();
            main.Show();
        }

        private protected static void Ethernet(connect c, int port)
        {
            Ctl<RadioButton>(c, "radioButton_Ethernet").Checked = true;
            Ctl<TextBox>(c, "textBox_IP").Text = "127.0.0.1";
            Ctl<TextBox>(c, "textBox_NetPort").Text = port.ToString();
            Ctl<Button>(c, "button_Connect").PerformClick();
        }

        /// <summary>a stand-in and the main window, connected to it in the connect dialog over Ethernet; returns its port</summary>
        private protected int StartConnected(string options = "")
        {
            int port = StartCamera(options);
            Start(c => Ethernet(c, port));
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            return port;
        }

        /// <summary>the main window without the connect dialog: its handle only</summary>
        private protected void OpenMainForm()
        {
            main = new MainForm();
            IntPtr handle = main.Handle;
        }

        private protected string Status { get { return Ctl<ToolStripMenuItem>(main, "ConnectStatusToolStripMenuItem").Text; } }
        private protected string Text(string control) { return Ctl<Control>(main, control).Text; }
        private protected HE201DeviceClass Device { get { return (HE201DeviceClass)g.deviceObj; } }
    }
}
