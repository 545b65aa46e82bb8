using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _3D_ToF_Client;
using Utils;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// 主窗口的菜单：保存通信配置、心跳检测、语言、固件升级、报警服务器。主窗口按 MainFormTests 的方式打开
    /// (Load 弹出连接窗口，用网口连到相机替身 build/CameraStandIn.exe)；替身把收到的保存与心跳写到标准输出
    /// </summary>
    [Collection("ClientWindows")]
    public class MenusTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        readonly SharedObjects g = SharedObjects.getInstance();
        readonly List<string> messages = new List<string>();
        readonly ConcurrentQueue<string> cameraLines = new ConcurrentQueue<string>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
        int port;
        bool dialogAnswered;
        /// <summary>what the user types into the heartbeat InputBox (null: Cancel)</summary>
        string answer;
        Process camera;
        MainForm main;

        public MenusTests()
        {
            connect.isConnect = connect.isOfflineMode = false;
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible) continue;
                    if (f is connect && !dialogAnswered)
                    {
                        dialogAnswered = true;
                        f.BeginInvoke(new Action(() => Ethernet((connect)f, port)));
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)Field(f, "msgbox_text"));
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (f.GetType() == typeof(Form) && f.Text == "心跳检测")     // Interaction.InputBox
                    {
                        if (answer == null)
                            ((Button)f.CancelButton).PerformClick();
                        else
                        {
                            f.Controls.OfType<TextBox>().Single().Text = answer;
                            ((Button)f.AcceptButton).PerformClick();
                        }
                    }
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            if (main != null && (bool)Field(main, "serverStartFlag"))
                Click(main, "button_CreatServer_Click");
            Process updater = main == null ? null : (Process)Field(main, "UpDateFirmware");
            if (updater != null && !updater.HasExited) { updater.Kill(); updater.WaitForExit(); }
            SharedObjects.Language = SharedObjects.language_enum_t.ZH_CN;
            if (main != null && !main.IsDisposed)
            {
                main.Close();
                main.Dispose();
            }
            closer.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Close();
            if (camera != null) { camera.Kill(); camera.WaitForExit(); }
        }

        static object Field(object o, string name) { return o.GetType().GetField(name, Any).GetValue(o); }
        static T Ctl<T>(object f, string name) { return (T)Field(f, name); }
        static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        static bool Pump(Func<bool> done, int ms = 5000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        static void Ethernet(connect c, int port)
        {
            Ctl<RadioButton>(c, "radioButton_Ethernet").Checked = true;
            Ctl<TextBox>(c, "textBox_IP").Text = "127.0.0.1";
            Ctl<TextBox>(c, "textBox_NetPort").Text = port.ToString();
            Ctl<Button>(c, "button_Connect").PerformClick();
        }

        /// <summary>starts the stand-in (its stdout lines go to cameraLines) and the main window, connected to it</summary>
        void StartConnected()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = null;
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); exe == null && d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "build", "CameraStandIn.exe")))
                    exe = Path.Combine(d.FullName, "build", "CameraStandIn.exe");
            camera = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("camera ", camera.StandardOutput.ReadLine());
            StreamReader output = camera.StandardOutput;
            new Thread(() => { string l; while ((l = output.ReadLine()) != null) cameraLines.Enqueue(l); }) { IsBackground = true }.Start();
            main = new MainForm();
            main.Show();
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
        }

        string Status { get { return Ctl<ToolStripMenuItem>(main, "ConnectStatusToolStripMenuItem").Text; } }
        int Recorded(string line) { return cameraLines.Count(l => l == line); }
        HE201DeviceClass Device { get { return (HE201DeviceClass)g.deviceObj; } }
        bool KeepAliveOnDevice(out uint ms)
        {
            bool en;
            Assert.True(Device.GetKeepAliveConf(out en, out ms));
            return en;
        }

        [Fact]
        public void SaveCommunicationConfigAsksThenSavesOnTheCamera()
        {
            StartConnected();
            Click(main, "保存通信配置ToolStripMenuItem1_Click");
            Assert.Equal(3, messages.Count);        // 是否保存？ → OK；记住配置的提示；成功
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SAVE_BAURATE"), messages[0]);
            Assert.Contains("port:" + port, messages[1]);
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), messages[2]);
            Assert.True(Pump(() => Recorded("camera: transport conf saved") == 1));
        }

        [Fact]
        public void HeartbeatSetsTheCameraAndKeepsItAliveWhileStreamingUntilTurnedOff()
        {
            StartConnected();
            ToolStripMenuItem menu = Ctl<ToolStripMenuItem>(main, "心跳检测toolStripMenuItem");
            uint ms;
            answer = "2";
            Click(main, "心跳检测toolStripMenuItem_Click");
            Assert.True(menu.Checked);
            Assert.True(KeepAliveOnDevice(out ms));
            Assert.Equal(2000u, ms);

            Click(main, "开始ToolStripMenuItem_Click");                    // 开始时发一次，之后计时器每秒一次
            Assert.True(Pump(() => Recorded("camera: keep alive") >= 3, 3500));

            Click(main, "心跳检测toolStripMenuItem_Click");
            Assert.False(menu.Checked);
            Assert.False(KeepAliveOnDevice(out ms));
            int sent = Recorded("camera: keep alive");
            Pump(() => false, 1500);
            Assert.Equal(sent, Recorded("camera: keep alive"));
            Assert.True((bool)Field(main, "isStartFlag"));
        }

        [Fact]
        public void HeartbeatCancelledOrNonNumericChangesNothing()
        {
            StartConnected();
            uint ms;
            foreach (string typed in new[] { null, "abc" })
            {
                answer = typed;
                Click(main, "心跳检测toolStripMenuItem_Click");
                Assert.False(Ctl<ToolStripMenuItem>(main, "心跳检测toolStripMenuItem").Checked);
                Assert.False(Ctl<System.Windows.Forms.Timer>(main, "timer_keepAlive").Enabled);
                Assert.False(KeepAliveOnDevice(out ms));
                Assert.Equal(1000u, ms);
            }
            Assert.Empty(messages);
        }

        /// <summary>every label a user can see on a form: its controls (those not hidden nor lying outside their parent) and menu items, on every tab</summary>
        static List<string> Texts(Control c)
        {
            List<string> all = new List<string>();
            if (!(c is TextBoxBase || c is UpDownBase || c is ListControl))      // 不含输入框、数值框里的数值
                all.Add(c.Text);
            Action<ToolStripItemCollection> items = null;
            items = list => { foreach (ToolStripItem i in list.Cast<ToolStripItem>().Where(i => i.Available)) { all.Add(i.Text); if (i is ToolStripDropDownItem) items(((ToolStripDropDownItem)i).DropDownItems); } };
            if (c is ToolStrip) items(((ToolStrip)c).Items);
            foreach (Control child in c.Controls)
                if ((bool)typeof(Control).GetField("is_visible", Any).GetValue(child) && c.ClientRectangle.IntersectsWith(child.Bounds))
                    all.AddRange(Texts(child));
            return all;
        }

        static bool Chinese(string s) { return s.Any(ch => ch >= 0x4E00 && ch <= 0x9FFF); }

        [Fact]
        public void LanguageSwitchesTheMainAdvancedAndObstacleWindows()
        {
            StartConnected();
            Click(main, "高级参数设定ToolStripMenuItem_Click");
            Ctl<CheckBox>(main, "checkBox4").Checked = true;
            Form[] windows = { main, AdvanceParamSettings.getInstance(), ObstacleForm.getInstance() };
            Func<List<string>> shown = () => windows.SelectMany(w => Texts(w))
                .Where(t => t != "语言/Language" && t != "中文").ToList();    // 语言菜单本身中英并列
            List<string> chinese = shown();

            Click(main, "englishToolStripMenuItem_Click");
            Assert.True(Pump(() => !shown().Any(Chinese), 2000), string.Join(" | ", shown().Where(Chinese)));
            Assert.True(Ctl<ToolStripMenuItem>(main, "englishToolStripMenuItem").Checked);

            Click(main, "chineseToolStripMenuItem_Click");
            Assert.True(Pump(() => shown().SequenceEqual(chinese), 2000), string.Join(" | ", shown().Except(chinese)) + " <> " + string.Join(" | ", chinese.Except(shown())));
        }

        /// <summary>the running updaters started from this test's folder</summary>
        static int Updaters(string exe)
        {
            return Directory.GetDirectories("/proc").Count(d =>
            {
                try { return File.ReadAllText(Path.Combine(d, "cmdline")).Contains(exe); }
                catch (Exception) { return false; }
            });
        }

        [Fact]
        public void FirmwareUpdateDisconnectsAndStartsOneUpdaterFromTheClientsFolder()
        {
            StartConnected();
            Click(main, "固件升级ToolStripMenuItem_Click");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_DISCONNECT"), Status);
            Assert.False((bool)Field(main, "isStart"));
            Process updater = (Process)Field(main, "UpDateFirmware");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RALTERIX-3D160-Update.exe");
            Assert.Equal(exe, updater.StartInfo.FileName);
            Pump(() => false, 1000);
            Assert.False(updater.HasExited);

            Click(main, "固件升级ToolStripMenuItem_Click");                 // 仍在运行：不再启动
            Pump(() => false, 500);
            Assert.Same(updater, Field(main, "UpDateFirmware"));
            Assert.Equal(1, Updaters(exe));
        }

        [Fact]
        public void AlarmServerAnswersTheRoiAlarmStateUntilStopped()
        {
            main = new MainForm();
            IntPtr handle = main.Handle;
            ROI.ROIStructBuff[,] saved = g.RoiBuffer;
            g.RoiBuffer = new ROI.ROIStructBuff[g.CurrentROIGroupID + 1, 2];
            try
            {
                Click(main, "button_CreatServer_Click");
                Assert.True(((Thread)Field(main, "serverThread")).IsBackground);   // 不拖住进程的退出
                using (TcpClient client = new TcpClient("127.0.0.1", 6666))
                {
                    NetworkStream s = client.GetStream();
                    s.ReadTimeout = 3000;
                    Func<string> ask = () => { s.WriteByte((byte)'?'); return ((char)s.ReadByte()).ToString(); };
                    Assert.Equal("0", ask());
                    g.RoiBuffer[g.CurrentROIGroupID, 1].RoiIDEnable = true;
                    g.RoiBuffer[g.CurrentROIGroupID, 1].AlarmStat = 2;
                    Assert.Equal("1", ask());

                    Click(main, "button_CreatServer_Click");
                    Assert.Equal(g.getLocalizationString("KEY_MAIN_CREATE_SERVER"), Ctl<Button>(main, "button_CreatServer").Text);
                    Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 6666));
                }
            }
            finally
            {
                g.RoiBuffer = saved;
            }
        }
    }
}
