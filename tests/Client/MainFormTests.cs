/*
 * Drives the single-camera main window end to end. Each test starts a camera process and opens
 * MainForm through its connect dialog. It then invokes menu handlers and sets controls, checking
 * status text, menu labels, text boxes and settings read back from the device. The class also
 * observes the connected device and queues the ids of the data frames it receives. Tests that
 * inspect those ids must use StartObserved rather than StartConnected. Dispose removes the
 * observer before the base cleanup runs.
 */
using System.Collections.Concurrent;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 主窗口：按 Program 的方式打开 MainForm (Load 弹出连接窗口)，连到相机替身，再像用户一样点菜单和控件
    /// </summary>
    public class MainFormTests : ClientHarness, InterfaceObserver
    {
        /// <summary>
        /// Filled in newEventHandler and read by the test methods, hence a concurrent queue; it
        /// only ever holds ids that are named members of SpecialRIDTypeDef.
        /// </summary>
        readonly ConcurrentQueue<int> rids = new ConcurrentQueue<int>();

        public override void Dispose()
        {
            // The observer is dropped first so that no frame is queued while the base cleanup
            // tears the connection down.
            Device.removeObserver(this);
            base.Dispose();
        }

        /// <summary>records the ids of the frames the camera sends</summary>
        public void newEventHandler(ISubjectEventArgs e)
        {
            // Other event types and ids with no SpecialRIDTypeDef name are discarded, so the queue
            // can be compared directly against enum values, as in SingleMeasurementTakesOneFrame.
            if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd && Enum.IsDefined(typeof(HE201DeviceClass.SpecialRIDTypeDef), e.RID))
                rids.Enqueue(e.RID);
        }

        void StartObserved()
        {
            StartConnected();
            // Registered only after StartConnected, so Device is the connected camera;
            // newEventHandler narrows these notifications further to data-received events.
            Device.addObserver(this, ISubjectEvent.E_NOTIFY_CAMERA_CHANGED);
        }

        /// <summary>
        /// Read by reflection from MainForm; the cast requires the field to hold a boxed ushort,
        /// otherwise it throws InvalidCastException.
        /// </summary>
        ushort DistAvg { get { return (ushort)Field(main, "DistAvg"); } }
        /// <summary>
        /// Empty or non-numeric text yields 0, so a condition such as Number(...) &gt; 0 stays
        /// false until a real measurement is shown.
        /// </summary>
        double Number(string control) { double v; return double.TryParse(Text(control), out v) ? v : 0; }

        [Fact]
        public void StartConnectsOverEthernetAndTheStatusLineShowsTheCamera()
        {
            // The version given here, 1.2.5, is expected back in the menu as "V1.2 Rev:5".
            int port = StartCamera("--sn SN-E1 --version 1.2.5");
            Start(c => Ethernet(c, port));
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            Assert.True(main.Visible);
            Assert.Equal("SN-E1", Ctl<ToolStripMenuItem>(main, "SerialNumberToolStripMenuItem").Text);
            Assert.EndsWith("V1.2 Rev:5", Ctl<ToolStripMenuItem>(main, "VersionToolStripMenuItem").Text);
            // For an Ethernet connection the COM item shows the address connected to, here the
            // loopback address.
            Assert.Equal("127.0.0.1", Ctl<ToolStripMenuItem>(main, "COMToolStripMenuItem").Text);
        }

        [Fact]
        public void OfflineOpensTheMainWindowWithoutADevice()
        {
            // Offline leaves the dialog without a device: the main window still shows, but with
            // the disconnected status and isStart false.
            Start(c => Ctl<Button>(c, "button_Offline").PerformClick());
            Assert.True(Pump(() => main.Visible));
            Assert.Equal(g.getLocalizationString("KEY_MAIN_DISCONNECT"), Status);
            Assert.False((bool)Field(main, "isStart"));
        }

        [Fact]
        public void AFailedConnectSaysSoAndStaysOpenAndClosingTheDialogEndsTheProgram()
        {
            // FreePort gives a port nobody listens on, so the connect attempt must fail.
            int nobody = FreePort();
            connect dialog = null;
            // The dialog is captured here so that onModal can tell it apart from any other modal
            // form.
            user = c =>
            {
                dialog = c;
                Ethernet(c, nobody);
            };
            // The dialog is closed only once exactly one message, the failure, has been recorded;
            // returning false leaves every other modal form to the harness.
            onModal = f =>
            {
                if (f != dialog || messages.Count != 1) return false;
                dialog.Close();
                return true;
            };
            // Built by hand instead of through Start, so that Application.Run blocks until closing
            // the dialog has closed the main window as well.
            main = new MainForm();
            Application.Run(main);      // returns once the main window has closed, as Program.Main does
            Assert.Equal(new[] { "Connect Failed！！" }, messages);
            Assert.True(main.IsDisposed);
            Assert.False(connect.isConnect);
        }

        [Fact]
        public void StartStreamsTheMeasurementsAndStopHaltsThem()
        {
            StartObserved();
            // The same handler toggles; the first click starts streaming and relabels the item
            // with the Stop text.
            Click(main, "开始ToolStripMenuItem_Click");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_STOP"), Ctl<ToolStripMenuItem>(main, "开始ToolStripMenuItem").Text);
            Assert.True(Pump(() => Number("textBox1") > 0 && Number("textBox_dist") > 0));
            Assert.True(Number("textBox_dist") > Number("textBox2"));
            Assert.True(Number("textBox2") > 0);
            Assert.Equal("0", Text("textBox_Sat"));

            // Second click stops; the 300 ms wait lets frames already on their way arrive before
            // the frame count and DistAvg are snapshotted.
            Click(main, "开始ToolStripMenuItem_Click");
            Pump(() => false, 300);
            ushort last = DistAvg;
            int frames = rids.Count;
            // While textBox1 falls to 0 within 3 s, an unchanged frame count and DistAvg show that
            // no further frames arrived.
            Assert.True(Pump(() => Number("textBox1") == 0, 3000));
            Assert.Equal(frames, rids.Count);
            Assert.Equal(last, DistAvg);
        }

        [Fact]
        public void SingleMeasurementTakesOneFrame()
        {
            StartObserved();
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => Number("textBox_dist") > 0));
            // The extra second gives a second frame time to show up; the queue must still hold
            // exactly one full-3D id.
            Pump(() => false, 1000);
            Assert.Equal(new[] { (int)HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET }, rids.ToArray());
            Assert.Equal(DistAvg.ToString(), Text("textBox_dist"));
        }

        [Fact]
        public void PacketAndImageModeSwitchesChangeWhatTheCameraSends()
        {
            StartObserved();
            HE201DeviceClass dev = Device;
            // Setting Checked fires the radio button's change handling as a click would;
            // current_rid only follows once a frame of the new packet type has arrived.
            Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked = true;
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => rids.Contains((int)HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET)));
            Assert.True(Pump(() => (HE201DeviceClass.SpecialRIDTypeDef)Field(main, "current_rid") == HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET));

            Ctl<RadioButton>(main, "radioButton_FullPacket").Checked = true;
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => (HE201DeviceClass.SpecialRIDTypeDef)Field(main, "current_rid") == HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET));

            Ctl<RadioButton>(main, "radioButton_2D").Checked = true;
            // The seed value differs from the expected result, so the assertion cannot pass on an
            // untouched variable.
            HE201DeviceClass.OpModeTypeDef mode = HE201DeviceClass.OpModeTypeDef.MinOfOpMode;
            Assert.True(dev.getOpMode(ref mode));
            Assert.Equal(HE201DeviceClass.OpModeTypeDef.GRAYSCALE_LED, mode);
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => rids.Contains((int)HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE)));

            Ctl<RadioButton>(main, "radioButton_3D").Checked = true;
            // Seeded with grayscale so that only a real read-back can produce OUTPUT_DISTANCE.
            HE201DeviceClass.OutputDataTypeDef output = HE201DeviceClass.OutputDataTypeDef.OUTPUT_GRAYSCALE;
            Assert.True(dev.getOutputDataType(ref output));
            Assert.Equal(HE201DeviceClass.OutputDataTypeDef.OUTPUT_DISTANCE, output);
        }

        [Fact]
        public void DisconnectRefusesStartAndTheMenuConnectsAgain()
        {
            // The camera reports two GPIO inputs, so the per-pin check after reconnecting has a
            // second pin to read.
            StartConnected("--gpio-in 2");
            // the second input pin is set apart from the first; the next connect reads each pin's own settings
            Assert.True(Device.SetGPIOIn(HE201DeviceClass.GPIOTypeDef.GPIN_2, HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_CAPTURE, HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH));
            Click(main, "断开连接ToolStripMenuItem_Click");
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_DISCONNECT")));
            // Start while disconnected only shows the not-connected message; the item keeps its
            // Start label.
            Click(main, "开始ToolStripMenuItem_Click");
            Assert.Equal(new[] { g.getLocalizationString("KEY_MAIN_DONOT_CONNECT") }, messages);
            Assert.Equal(g.getLocalizationString("KEY_MAIN_START"), Ctl<ToolStripMenuItem>(main, "开始ToolStripMenuItem").Text);

            // 连接窗口按上次的设置填好，用户只需按连接
            string ip = null;
            // The dialog is expected to be prefilled with the last address, so the user only
            // presses Connect.
            user = c => { ip = Ctl<TextBox>(c, "textBox_IP").Text; Ctl<Button>(c, "button_Connect").PerformClick(); };
            Click(main, "连接ToolStripMenuItem1_Click");
            Assert.Equal("127.0.0.1", ip);
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            // Pin 1 keeps DISABLE/low, while pin 2 shows CAPTURE START/high, matching the
            // SetGPIOIn call made before the disconnect.
            Assert.Equal(new[] { "DISABLE", "CAPTURE START" }, g.AdvanceParamBuffer.GpioIn.Select(i => i.GPFunc));
            Assert.Equal(new[] { false, true }, g.AdvanceParamBuffer.GpioIn.Select(i => i.GPPolarity));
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
                // Text is set directly, so the port does not need to appear in the combo box's
                // list.
                Ctl<ComboBox>(c, "comboBox_Port").Text = tty;
                Ctl<ComboBox>(c, "comboBox_Baud").Text = "115200";
                Ctl<Button>(c, "button_Connect").PerformClick();
            });
            Assert.True(Pump(() => Status == g.getLocalizationString("KEY_MAIN_CONNECTED")));
            Assert.Equal(tty, Ctl<ToolStripMenuItem>(main, "COMToolStripMenuItem").Text);
            Assert.Equal("TTY-73", Ctl<ToolStripMenuItem>(main, "SerialNumberToolStripMenuItem").Text);
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => Number("textBox_dist") > 0));

            // GPIO 输入只在串口连接时可设
            Click(main, "高级参数设定ToolStripMenuItem_Click");
            AdvanceParamSettings adv = AdvanceParamSettings.getInstance();
            Ctl<ComboBox>(adv, "Enable").Text = "CAPTURE START";
            // button4 writes the GPIO input setting to the camera; success shows exactly one
            // message.
            Ctl<Button>(adv, "button4").PerformClick();
            Assert.True(Pump(() => messages.Count == 1));
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), messages[0]);
            Ctl<ComboBox>(adv, "Enable").Text = "DISABLE";
            // button3 brings the box back to CAPTURE START, the value the camera now holds,
            // discarding the unsaved DISABLE edit.
            Ctl<Button>(adv, "button3").PerformClick();
            Assert.Equal("CAPTURE START", Ctl<ComboBox>(adv, "Enable").Text);
        }
    }
}
