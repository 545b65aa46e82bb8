/*
 * Drives the dialogs the main window opens, through ClientHarness. Each test starts a main window,
 * either connected to a CameraStandIn process with StartConnected or holding only a handle with
 * OpenMainForm. It opens a dialog through the main window's own menu handler, edits controls by
 * field name and clicks buttons. The harness timer answers message boxes and records their texts
 * in messages, so counting messages tells a test when an action has finished. onModal lets a test
 * take one particular window before the timer's default handling.
 */
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 对话框：ROI 设置窗口、高级参数、设备信息、关于、密码框与热键，按主窗口打开它们的方式，连到相机替身
    /// </summary>
    public class DialogsTests : ClientHarness
    {
        [Fact]
        public void RoiSetInTheRoiWindowComesBackInRoiFramesWithItsStatisticsAndAlarm()
        {
            StartConnected();
            Click(main, "敏感区域设置ToolStripMenuItem_Click");
            // getInstance returns the window the menu handler just showed.
            ROI roi = ROI.getInstance();
            Assert.True(roi.Visible);
            Ctl<ComboBox>(roi, "comboBox_RoiID").SelectedIndex = 2;
            Ctl<CheckBox>(roi, "checkBox_RoiEnable").Checked = true;
            // Start and end are inclusive: columns 10 to 29 and rows 5 to 24 make 20 × 20 = 400
            // pixels, the count expected below.
            Ctl<NumericUpDown>(roi, "numericUpDown_StartX").Value = 10;
            Ctl<NumericUpDown>(roi, "numericUpDown_StartY").Value = 5;
            Ctl<NumericUpDown>(roi, "numericUpDown_EndX").Value = 29;
            Ctl<NumericUpDown>(roi, "numericUpDown_EndY").Value = 24;
            Ctl<CheckBox>(roi, "checkBox_ThrEnable").Checked = true;
            Ctl<NumericUpDown>(roi, "numericUpDown_Threshold").Value = 60000;
            Ctl<ComboBox>(roi, "comboBox_Direction").SelectedIndex = 1;     // 反向: 平均距离小于阈值时报警
            Ctl<ComboBox>(roi, "comboBox_AlarmType").SelectedIndex = 1;
            Ctl<ComboBox>(roi, "comboBox_GpioFunc").SelectedIndex = 1;
            Ctl<Button>(roi, "button_Set").PerformClick();
            // A successful Set answers with exactly one message box, which the timer records.
            Assert.True(Pump(() => messages.Count == 1));
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), messages[0]);

            // 读回: 改动的界面值被设备中的设置替换
            Ctl<NumericUpDown>(roi, "numericUpDown_StartX").Value = 0;
            Ctl<ComboBox>(roi, "comboBox_GpioFunc").SelectedIndex = 0;
            // Get fills the controls synchronously and shows no message box, so the values are
            // checked right away.
            Ctl<Button>(roi, "button_Get").PerformClick();
            Assert.Equal(10, Ctl<NumericUpDown>(roi, "numericUpDown_StartX").Value);
            Assert.Equal(1, Ctl<ComboBox>(roi, "comboBox_GpioFunc").SelectedIndex);
            Assert.True(Ctl<CheckBox>(roi, "checkBox_ThrEnable").Checked);

            // Starts streaming so that ROI frames update the statistics boxes.
            Click(main, "开始ToolStripMenuItem_Click");
            TextBox pixels = Ctl<TextBox>(roi, "textBox_PixelNumber");
            Assert.True(Pump(() => pixels.Text == "400"));                  // 20 × 20 像素的区域
            Assert.NotEqual("0", Ctl<TextBox>(roi, "textBox_DistAvg").Text);
            Assert.Equal("0", Ctl<TextBox>(roi, "textBox_Alarm").Text);      // 阈值0报警
            // The alarm state is static on ROI and set from the incoming frames.
            Assert.True(ROI.ROIAlarmStatus);
        }

        [Fact]
        public void TheRoiWindowShowsWhatTheCameraHoldsInTheLanguageChosenSinceItWasRead()
        {
            StartConnected();
            Click(main, "敏感区域设置ToolStripMenuItem_Click");
            ROI roi = ROI.getInstance();
            Ctl<ComboBox>(roi, "comboBox_RefType").SelectedIndex = 1;       // 最小距离
            Ctl<ComboBox>(roi, "comboBox_AlarmType").SelectedIndex = 1;
            Ctl<ComboBox>(roi, "comboBox_GpioFunc").SelectedIndex = 1;
            Ctl<Button>(roi, "button_Set").PerformClick();
            Assert.True(Pump(() => messages.Count == 1));
            // Closing marks the singleton for re-creation, so the next getInstance builds a window
            // in the new language.
            roi.Close();

            Click(main, "englishToolStripMenuItem_Click");
            Click(main, "敏感区域设置ToolStripMenuItem_Click");
            roi = ROI.getInstance();
            // The reopened window shows the settings read from the camera as English item texts.
            Assert.Equal("DistMin", Ctl<ComboBox>(roi, "comboBox_RefType").Text);
            Assert.Equal("GPIO Alarm", Ctl<ComboBox>(roi, "comboBox_AlarmType").Text);
            Assert.Equal("Threshold0 Alarm", Ctl<ComboBox>(roi, "comboBox_GpioFunc").Text);
        }

        [Fact]
        public void RoiHelpOpensTheRoiAbout()
        {
            // No camera is needed: the help window only shows fixed text.
            OpenMainForm();
            ROI roi = ROI.getInstance();
            roi.Show();
            Click(roi, "关于ToolStripMenuItem_Click");
            // Exactly one ROIAbout window must be open after the click.
            ROIAbout about = Application.OpenForms.OfType<ROIAbout>().Single();
            Pump(() => about.Visible);
            Assert.Contains("16组", Ctl<TextBox>(about, "textBoxDescription").Text);
        }

        [Fact]
        public void AdvancedParametersSetThenGetShowsWhatTheCameraKept()
        {
            StartConnected();
            Click(main, "高级参数设定ToolStripMenuItem_Click");
            AdvanceParamSettings adv = AdvanceParamSettings.getInstance();
            Ctl<NumericUpDown>(adv, "DistanceOffset").Value = 123;
            Ctl<TextBox>(adv, "textBox_AmpMin").Text = "55";
            Ctl<ComboBox>(adv, "FilterType").Text = "AVERAGE";
            Ctl<TextBox>(adv, "FilterArg").Text = "3";
            Click(adv, "SetDistOffset_Click");
            Ctl<ComboBox>(adv, "comboBox_Kalman").Text = "SIMPLE-KALMAN";
            Ctl<TextBox>(adv, "textBox_KalmanThr").Text = "250";
            Click(adv, "button_setKalman_Click");
            Ctl<ComboBox>(adv, "comboBox_AutoHDRMode").Text = "SUPER-HDR";
            Ctl<TextBox>(adv, "super_hdr_max_integration").Text = "1800";
            Ctl<TextBox>(adv, "textBox_super_hdr_frame_number").Text = "4";
            Click(adv, "button_SetAutoHDR_Click");
            // Each of the three Set handlers reports its own success box.
            Assert.True(Pump(() => messages.Count == 3));
            Assert.All(messages, m => Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), m));

            Ctl<NumericUpDown>(adv, "DistanceOffset").Value = 0;
            Ctl<TextBox>(adv, "textBox_AmpMin").Text = "0";
            Ctl<ComboBox>(adv, "FilterType").Text = "DISABLE";
            Ctl<TextBox>(adv, "textBox_KalmanThr").Text = "0";
            Ctl<ComboBox>(adv, "comboBox_AutoHDRMode").Text = "HDR-DISABLE";
            Ctl<TextBox>(adv, "super_hdr_max_integration").Text = "0";
            Click(adv, "GetDistOffset_Click");
            Click(adv, "button_getKalman_Click");
            Click(adv, "button_GetAutoHDR_Click");
            // Waits up to one second for any extra box; the Get handlers must show none.
            Pump(() => messages.Count > 3, 1000);
            Assert.Equal(3, messages.Count);
            Assert.Equal(123, Ctl<NumericUpDown>(adv, "DistanceOffset").Value);
            Assert.Equal("55", Ctl<TextBox>(adv, "textBox_AmpMin").Text);
            Assert.Equal("AVERAGE", Ctl<ComboBox>(adv, "FilterType").Text);
            Assert.Equal("SIMPLE-KALMAN", Ctl<ComboBox>(adv, "comboBox_Kalman").Text);
            Assert.Equal("250", Ctl<TextBox>(adv, "textBox_KalmanThr").Text);
            Assert.Equal("SUPER-HDR", Ctl<ComboBox>(adv, "comboBox_AutoHDRMode").Text);
            Assert.Equal("1800", Ctl<TextBox>(adv, "super_hdr_max_integration").Text);
            Assert.Equal("4", Ctl<TextBox>(adv, "textBox_super_hdr_frame_number").Text);
            // GPIO 输入: 以太网连接时不可设 (串口时见 MainFormTests)
            Assert.False(Ctl<ComboBox>(adv, "Enable").Enabled || Ctl<Button>(adv, "button4").Enabled || Ctl<Button>(adv, "button3").Enabled);
        }

        [Fact]
        public void AdvancedParametersRefuseANonNumericEntryWithTheFormsMessage()
        {
            StartConnected();
            Click(main, "高级参数设定ToolStripMenuItem_Click");
            AdvanceParamSettings adv = AdvanceParamSettings.getInstance();
            Ctl<TextBox>(adv, "textBox_AmpMin").Text = "abc";
            Click(adv, "SetDistOffset_Click");
            Assert.True(Pump(() => messages.Count == 1));
            // The expected text comes from the runtime's own FormatException for the same input,
            // so the check does not depend on the UI language.
            string expected = Assert.Throws<FormatException>(() => Convert.ToUInt16("abc")).Message;
            Assert.Equal(expected, messages[0]);
            // the Kalman threshold too: the error is shown, the window stays
            Ctl<TextBox>(adv, "textBox_KalmanThr").Text = "abc";
            Click(adv, "button_setKalman_Click");
            Assert.True(Pump(() => messages.Count == 2));
            Assert.Equal(expected, messages[1]);
        }

        [Fact]
        public void DeviceInfoShowsSerialNumberVersionAndHardwareInfo()
        {
            StartConnected();
            Click(main, "设备信息ToolStripMenuItem_Click");
            HardwareInfo info = HardwareInfo.getInstance();
            Assert.True(Pump(() => info.Visible));
            string text = Ctl<TextBox>(info, "textBox_info").Text;
            // With no --sn option, the test expects the serial number to be SN followed by the
            // port.
            Assert.Contains("SN" + g.ethernet_conf.port, text);
            Assert.Contains("1.2.0", text);
            Assert.Contains("cpu_id: ", text);
        }

        [Fact]
        public void ResetServerIpSendsTheEnteredAddressReconnectsAndSavesIt()
        {
            StartConnected();
            onModal = f =>
            {
                // Takes only the first EthernetFrom and then resets itself, so the reconnect that
                // follows is not answered twice.
                if (!(f is EthernetFrom)) return false;
                onModal = x => false;
                Ctl<TextBox>(f, "textBox_Netmask").Text = "255.255.255.0";
                Ctl<TextBox>(f, "textBox_Gateway").Text = "127.0.0.1";
                // Clicks OK after the tick returns, so the timer can answer the message boxes the
                // dialog raises.
                f.BeginInvoke(new Action(() => ((Button)f.AcceptButton).PerformClick()));
                return true;
            };
            // 设置成功，是否重新连接？ → OK；保存？ → OK；然后提示记住配置
            Click(main, "重置波特率ToolStripMenuItem_Click");
            Assert.True(EthernetFrom.isEthernetSettings);
            // Three boxes: reconnect, save, and the remembered configuration, which includes the
            // netmask.
            Assert.Equal(3, messages.Count);
            Assert.Contains("Mask:255.255.255.0", messages[2]);
            byte addr;
            // An answered address query shows that the device is reachable again after the
            // reconnect.
            Assert.True(Device.GetDevAddr(out addr));
        }

        [Fact]
        public void AboutShowsTheClientVersion()
        {
            OpenMainForm();
            string shown = null;
            onModal = f =>
            {
                if (!(f is About)) return false;
                // Reads the texts before closing, because the timer would otherwise close About
                // unseen.
                shown = string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
                f.Close();
                return true;
            };
            Click(main, "aboutToolStripMenuItem_Click");
            Assert.Contains("V" + typeof(MainForm).Assembly.GetName().Version, shown);
        }

        [Fact]
        public void HiddenHotKeyAsksForAPasswordAndRefusesEveryEntry()
        {
            OpenMainForm();
            // The handler registers the hotkey without throwing; registering again fails, as the
            // following assertion expects.
            Click(main, "MainForm_Activated");          // 注册热键：Mono 下没有 user32，不抛出
            Assert.False(HotKey.RegisterHotKey(main.Handle, 100, HotKey.KeyModifiers.Shift, Keys.PageUp));

            bool typed = false;
            onModal = f =>
            {
                if (!(f is passwordForm)) return false;
                if (!typed)
                {
                    // Types only once; afterwards the form is left open until the refusal box has
                    // been recorded.
                    typed = true;
                    Ctl<TextBox>(f, "textBox_Password").Text = "admin";
                    // 在计时器之外按确定：拒绝的提示框是模态的
                    f.BeginInvoke(new Action(() => ((Button)f.AcceptButton).PerformClick()));
                }
                else if (messages.Count > 0)
                    ((Button)f.CancelButton).PerformClick();
                // The form is claimed on every tick so that the timer's default branches never
                // touch it.
                return true;
            };
            Message m = Message.Create(main.Handle, (int)HotKey.Msgs.WM_HOTKEY, (IntPtr)100, IntPtr.Zero);
            // Delivers a WM_HOTKEY with id 100 straight to WndProc, as a key press would.
            typeof(MainForm).GetMethod("WndProc", Any).Invoke(main, new object[] { m });
            Assert.Single(messages);
            // One refusal message and no debug window: the password was not accepted.
            Assert.Empty(Application.OpenForms.OfType<DebugModeSettings>());
        }
    }
}
