using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _3D_ToF_Client;
using Utils;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// 主窗口：按 Program 的方式打开 MainForm (Load 弹出连接窗口)，连到相机替身
    /// (build/CameraStandIn.exe)，再像用户一样点菜单和控件
    /// </summary>
    [Collection("ClientWindows")]
    public class MainFormTests : IDisposable, InterfaceObserver
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        readonly SharedObjects g = SharedObjects.getInstance();
        readonly List<string> messages = new List<string>();
        readonly ConcurrentQueue<int> rids = new ConcurrentQueue<int>();
        readonly System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>what the user does in the connect dialog when it appears</summary>
        Action<connect> user;
        Process camera;
        MainForm main;

        public MainFormTests()
        {
            connect.isConnect = connect.isOfflineMode = false;
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.Visible) continue;
                    if (f is connect && user != null)
                    {
                        // after this tick returns: a message box the action opens needs this timer again
                        Action<connect> u = user;
                        user = null;
                        f.BeginInvoke(u, f);
                    }
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                        f.DialogResult = DialogResult.OK;
                    }
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            ((HE201DeviceClass)g.deviceObj).removeObserver(this);
            if (main != null && !main.IsDisposed)
                main.Close();
            closer.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            if (camera != null) { camera.Kill(); camera.WaitForExit(); }
        }

        /// <summary>records the ids of the frames the camera sends</summary>
        public void newEventHandler(ISubjectEventArgs e)
        {
            if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd && Enum.IsDefined(typeof(HE201DeviceClass.SpecialRIDTypeDef), e.RID))
                rids.Enqueue(e.RID);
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

        static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>starts the stand-in; returns its TCP port</summary>
        int StartCamera(string options = "")
        {
            int port = FreePort();
            string exe = null;
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); exe == null && d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "build", "CameraStandIn.exe")))
                    exe = Path.Combine(d.FullName, "build", "CameraStandIn.exe");
            camera = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " " + options) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("camera ", camera.StandardOutput.ReadLine());
            return port;
        }

        /// <summary>the program's start: MainForm as Program.Main creates it; its Load shows the connect dialog</summary>
        void Start(Action<connect> inDialog)
        {
            user = inDialog;
            main = new MainForm();
            main.Show();
        }

        static void Ethernet(connect c, int port)
        {
            Ctl<RadioButton>(c, "radioButton_Ethernet").Checked = true;
            Ctl<TextBox>(c, "textBox_IP").Text = "127.0.0.1";
            Ctl<TextBox>(c, "textBox_NetPort").Text = port.ToString();
            Ctl<Button>(c, "button_Connect").PerformClick();
        }

        void StartConnected()
        {
            int port = StartCamera();
            Start(c => Ethernet(c, port));
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            ((HE201DeviceClass)g.deviceObj).addObserver(this, ISubjectEvent.E_NOTIFY_CAMERA_CHANGED);
        }

        string Status { get { return Ctl<ToolStripMenuItem>(main, "ConnectStatusToolStripMenuItem").Text; } }
        string Text(string control) { return Ctl<Control>(main, control).Text; }
        ushort DistAvg { get { return (ushort)Field(main, "DistAvg"); } }
        double Number(string control) { double v; return double.TryParse(Text(control), out v) ? v : 0; }

        [Fact]
        public void StartConnectsOverEthernetAndTheStatusLineShowsTheCamera()
        {
            int port = StartCamera("--sn SN-E1 --version 1.2.5");
            Start(c => Ethernet(c, port));
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            Assert.True(main.Visible);
            Assert.Equal("SN-E1", Ctl<ToolStripMenuItem>(main, "SerialNumberToolStripMenuItem").Text);
            Assert.EndsWith("V1.2 Rev:5", Ctl<ToolStripMenuItem>(main, "VersionToolStripMenuItem").Text);
            Assert.Equal("127.0.0.1", Ctl<ToolStripMenuItem>(main, "COMToolStripMenuItem").Text);
        }

        [Fact]
        public void OfflineOpensTheMainWindowWithoutADevice()
        {
            Start(c => Ctl<Button>(c, "button_Offline").PerformClick());
            Assert.True(Pump(() => main.Visible));
            Assert.Equal(g.getLocalizationString("KEY_MAIN_DISCONNECT"), Status);
            Assert.False((bool)Field(main, "isStart"));
        }

        [Fact]
        public void AFailedConnectSaysSoAndStaysOpenAndClosingTheDialogEndsTheProgram()
        {
            int nobody = FreePort();
            connect dialog = null;
            user = c =>
            {
                dialog = c;
                Ethernet(c, nobody);
            };
            main = new MainForm();
            System.Windows.Forms.Timer closeDialog = new System.Windows.Forms.Timer { Interval = 100 };
            closeDialog.Tick += (s, e) =>
            {
                if (messages.Count == 1 && dialog.Visible)
                {
                    closeDialog.Stop();
                    dialog.Close();
                }
            };
            closeDialog.Start();
            Application.Run(main);      // returns once the main window has closed, as Program.Main does
            closeDialog.Stop();
            Assert.Equal(new[] { "Connect Failed！！" }, messages);
            Assert.True(main.IsDisposed);
            Assert.False(connect.isConnect);
        }

        [Fact]
        public void StartStreamsTheMeasurementsAndStopHaltsThem()
        {
            StartConnected();
            Click(main, "开始ToolStripMenuItem_Click");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_STOP"), Ctl<ToolStripMenuItem>(main, "开始ToolStripMenuItem").Text);
            Assert.True(Pump(() => Number("textBox1") > 0 && Number("textBox_dist") > 0));
            Assert.True(Number("textBox_dist") > Number("textBox2"));
            Assert.True(Number("textBox2") > 0);
            Assert.Equal("0", Text("textBox_Sat"));

            Click(main, "开始ToolStripMenuItem_Click");
            Pump(() => false, 300);
            ushort last = DistAvg;
            int frames = rids.Count;
            Assert.True(Pump(() => Number("textBox1") == 0, 3000));
            Assert.Equal(frames, rids.Count);
            Assert.Equal(last, DistAvg);
        }

        [Fact]
        public void SingleMeasurementTakesOneFrame()
        {
            StartConnected();
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => Number("textBox_dist") > 0));
            Pump(() => false, 1000);
            Assert.Equal(new[] { (int)HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET }, rids.ToArray());
            Assert.Equal(DistAvg.ToString(), Text("textBox_dist"));
        }

        [Fact]
        public void PacketAndImageModeSwitchesChangeWhatTheCameraSends()
        {
            StartConnected();
            HE201DeviceClass dev = (HE201DeviceClass)g.deviceObj;
            Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked = true;
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => rids.Contains((int)HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET)));
            Assert.True(Pump(() => (HE201DeviceClass.SpecialRIDTypeDef)Field(main, "current_rid") == HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET));

            Ctl<RadioButton>(main, "radioButton_FullPacket").Checked = true;
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => (HE201DeviceClass.SpecialRIDTypeDef)Field(main, "current_rid") == HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET));

            Ctl<RadioButton>(main, "radioButton_2D").Checked = true;
            HE201DeviceClass.OpModeTypeDef mode = HE201DeviceClass.OpModeTypeDef.MinOfOpMode;
            Assert.True(dev.getOpMode(ref mode));
            Assert.Equal(HE201DeviceClass.OpModeTypeDef.GRAYSCALE_LED, mode);
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => rids.Contains((int)HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE)));

            Ctl<RadioButton>(main, "radioButton_3D").Checked = true;
            HE201DeviceClass.OutputDataTypeDef output = HE201DeviceClass.OutputDataTypeDef.OUTPUT_GRAYSCALE;
            Assert.True(dev.getOutputDataType(ref output));
            Assert.Equal(HE201DeviceClass.OutputDataTypeDef.OUTPUT_DISTANCE, output);
        }

        [Fact]
        public void DisconnectRefusesStartAndTheMenuConnectsAgain()
        {
            StartConnected();
            Click(main, "断开连接ToolStripMenuItem_Click");
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_DISCONNECT")));
            Click(main, "开始ToolStripMenuItem_Click");
            Assert.Equal(new[] { g.getLocalizationString("KEY_MAIN_DONOT_CONNECT") }, messages);
            Assert.Equal(g.getLocalizationString("KEY_MAIN_START"), Ctl<ToolStripMenuItem>(main, "开始ToolStripMenuItem").Text);

            // 连接窗口按上次的设置填好，用户只需按连接
            string ip = null;
            user = c => { ip = Ctl<TextBox>(c, "textBox_IP").Text; Ctl<Button>(c, "button_Connect").PerformClick(); };
            Click(main, "连接ToolStripMenuItem1_Click");
            Assert.Equal("127.0.0.1", ip);
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
        }

        [Fact]
        public void ConnectOverTheSerialPortWorksTheSame()
        {
            // the host side of the pty needs the stand-ins' LD_PRELOAD library (stubs/Serial)
            Assert.Contains("libptyshim.so", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "");
            string tty = "/dev/ttyUSB73";
            StartCamera("--tty " + tty + " --sn TTY-73");
            Start(c =>
            {
                Ctl<RadioButton>(c, "radioButton_Uart").Checked = true;
                Ctl<ComboBox>(c, "comboBox_Port").Text = tty;
                Ctl<ComboBox>(c, "comboBox_Baud").Text = "115200";
                Ctl<Button>(c, "button_Connect").PerformClick();
            });
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            Assert.Equal(tty, Ctl<ToolStripMenuItem>(main, "COMToolStripMenuItem").Text);
            Assert.Equal("TTY-73", Ctl<ToolStripMenuItem>(main, "SerialNumberToolStripMenuItem").Text);
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => Number("textBox_dist") > 0));
        }
    }
}
