/*
 * Exercises the main window's menus against a connected camera process. The camera prints a line
 * for each save or keep-alive it handles, and Recorded counts exact matches in cameraLines to
 * prove a request arrived, and how often. Dispose undoes state these tests leave behind: it
 * restores the Chinese language, stops a running alarm server and kills an updater still alive.
 * base.Dispose always runs afterwards through finally.
 */
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 主窗口的菜单：保存通信配置、心跳检测、语言、固件升级、报警服务器。主窗口连到相机替身；
    /// 替身把收到的保存与心跳写到标准输出
    /// </summary>
    public class MenusTests : ClientHarness
    {
        public override void Dispose()
        {
            // Language is static, so resetting it keeps later tests from starting in English.
            SharedObjects.Language = SharedObjects.language_enum_t.ZH_CN;
            try
            {
                // The handler toggles, so it is clicked only while serverStartFlag says the server
                // runs; clicking while stopped would start it.
                if (main != null && (bool)Field(main, "serverStartFlag"))
                    Click(main, "button_CreatServer_Click");
                Process updater = main == null ? null : (Process)Field(main, "UpDateFirmware");
                // WaitForExit after Kill lets the process disappear before another test counts
                // updaters in /proc.
                if (updater != null && !updater.HasExited) { updater.Kill(); updater.WaitForExit(); }
            }
            finally
            {
                base.Dispose();
            }
        }

        int Recorded(string line) { return cameraLines.Count(l => l == line); }
        /// <summary>
        /// Asserts that the read succeeded, returns the enable flag and hands back the interval in
        /// milliseconds.
        /// </summary>
        bool KeepAliveOnDevice(out uint ms)
        {
            bool en;
            Assert.True(Device.GetKeepAliveConf(out en, out ms));
            return en;
        }

        [Fact]
        public void SaveCommunicationConfigAsksThenSavesOnTheCamera()
        {
            int port = StartConnected();
            Click(main, "保存通信配置ToolStripMenuItem1_Click");
            Assert.Equal(3, messages.Count);        // 是否保存？ → OK；记住配置的提示；成功
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SAVE_BAURATE"), messages[0]);
            Assert.Contains("port:" + port, messages[1]);
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), messages[2]);
            // The camera prints asynchronously, hence Pump; requiring exactly one line also
            // catches a save sent twice.
            Assert.True(Pump(() => Recorded("camera: transport conf saved") == 1));
        }

        [Fact]
        public void HeartbeatSetsTheCameraAndKeepsItAliveWhileStreamingUntilTurnedOff()
        {
            StartConnected();
            ToolStripMenuItem menu = Ctl<ToolStripMenuItem>(main, "心跳检测toolStripMenuItem");
            uint ms;
            // The input box answer is in seconds: "2" becomes 2000 ms on the camera.
            answer = "2";
            Click(main, "心跳检测toolStripMenuItem_Click");
            Assert.True(menu.Checked);
            Assert.True(KeepAliveOnDevice(out ms));
            Assert.Equal(2000u, ms);

            Click(main, "开始ToolStripMenuItem_Click");                    // 开始时发一次，之后计时器每秒一次
            // The 3500 ms window covers the send at start plus at least two timer ticks.
            Assert.True(Pump(() => Recorded("camera: keep alive") >= 3, 3500));

            Click(main, "心跳检测toolStripMenuItem_Click");
            Assert.False(menu.Checked);
            Assert.False(KeepAliveOnDevice(out ms));
            int sent = Recorded("camera: keep alive");
            // Over 1.5 s with heartbeat off the count must not grow, so the timer has stopped.
            Pump(() => false, 1500);
            Assert.Equal(sent, Recorded("camera: keep alive"));
            // Streaming itself keeps running after heartbeat is turned off.
            Assert.True((bool)Field(main, "isStartFlag"));
        }

        [Fact]
        public void HeartbeatCancelledOrNonNumericChangesNothing()
        {
            StartConnected();
            uint ms;
            // null stands for a cancelled input box and "abc" for non-numeric input; neither may
            // check the menu, start the timer or show a message.
            foreach (string typed in new[] { null, "abc" })
            {
                answer = typed;
                Click(main, "心跳检测toolStripMenuItem_Click");
                Assert.False(Ctl<ToolStripMenuItem>(main, "心跳检测toolStripMenuItem").Checked);
                Assert.False(Ctl<System.Windows.Forms.Timer>(main, "timer_keepAlive").Enabled);
                Assert.False(KeepAliveOnDevice(out ms));
                // The camera keeps the 1000 ms interval it started with.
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
            // Declared null first so the lambda can call itself; only Available items are taken,
            // descending into every drop-down.
            items = list => { foreach (ToolStripItem i in list.Cast<ToolStripItem>().Where(i => i.Available)) { all.Add(i.Text); if (i is ToolStripDropDownItem) items(((ToolStripDropDownItem)i).DropDownItems); } };
            if (c is ToolStrip) items(((ToolStrip)c).Items);
            // The control's own visibility flag is read by reflection because Visible is also
            // false when an ancestor, such as an unselected tab, is hidden. Children lying wholly
            // outside the parent's client area are skipped.
            foreach (Control child in c.Controls)
                if ((bool)typeof(Control).GetField("is_visible", Any).GetValue(child) && c.ClientRectangle.IntersectsWith(child.Bounds))
                    all.AddRange(Texts(child));
            return all;
        }

        /// <summary>
        /// Any character in the CJK Unified Ideographs block, U+4E00 to U+9FFF, marks the text as
        /// Chinese.
        /// </summary>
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
            // Snapshot of the Chinese labels; after switching back they must return in the same
            // order.
            List<string> chinese = shown();

            Click(main, "englishToolStripMenuItem_Click");
            // On failure the message lists the labels still in Chinese.
            Assert.True(Pump(() => !shown().Any(Chinese), 2000), string.Join(" | ", shown().Where(Chinese)));
            Assert.True(Ctl<ToolStripMenuItem>(main, "englishToolStripMenuItem").Checked);

            Click(main, "chineseToolStripMenuItem_Click");
            // The failure message shows the differences in both directions, separated by "<>".
            Assert.True(Pump(() => shown().SequenceEqual(chinese), 2000), string.Join(" | ", shown().Except(chinese)) + " <> " + string.Join(" | ", chinese.Except(shown())));
        }

        /// <summary>the running updaters started from this test's folder</summary>
        static int Updaters(string exe)
        {
            // Counts /proc entries whose cmdline contains the path; entries that cannot be read
            // count as none.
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
            // Starting the update first disconnects: the status reads disconnected and isStart is
            // false.
            Assert.Equal(g.getLocalizationString("KEY_MAIN_DISCONNECT"), Status);
            Assert.False((bool)Field(main, "isStart"));
            Process updater = (Process)Field(main, "UpDateFirmware");
            // The updater is expected to be started from the application's base directory.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RALTERIX-3D160-Update.exe");
            Assert.Equal(exe, updater.StartInfo.FileName);
            Pump(() => false, 1000);
            Assert.False(updater.HasExited);

            Click(main, "固件升级ToolStripMenuItem_Click");                 // 仍在运行：不再启动
            Pump(() => false, 500);
            Assert.Same(updater, Field(main, "UpDateFirmware"));
            // Exactly one matching process must exist, so the second click started nothing.
            Assert.Equal(1, Updaters(exe));
        }

        [Fact]
        public void AlarmServerAnswersTheRoiAlarmStateUntilStopped()
        {
            OpenMainForm();
            // The shared ROI buffer is swapped for a fresh one just large enough for the current
            // group and two ROIs, then restored in finally.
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
                    // One '?' byte is sent and a single reply character is read back; with fresh,
                    // all-default ROIs the reply is "0".
                    Func<string> ask = () => { s.WriteByte((byte)'?'); return ((char)s.ReadByte()).ToString(); };
                    Assert.Equal("0", ask());
                    // Enabling ROI 1 with AlarmStat 2 turns the reply to "1".
                    g.RoiBuffer[g.CurrentROIGroupID, 1].RoiIDEnable = true;
                    g.RoiBuffer[g.CurrentROIGroupID, 1].AlarmStat = 2;
                    Assert.Equal("1", ask());

                    Thread server = (Thread)Field(main, "serverThread");
                    // Stopping restores the button label, refuses new connections, closes the open
                    // client and ends the thread within 3 s.
                    Click(main, "button_CreatServer_Click");
                    Assert.Equal(g.getLocalizationString("KEY_MAIN_CREATE_SERVER"), Ctl<Button>(main, "button_CreatServer").Text);
                    Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 6666));
                    Assert.Equal(0, s.Read(new byte[1], 0, 1));        // the client is let go
                    Assert.True(server.Join(3000));
                }

                Click(main, "button_CreatServer_Click");                // again: a client that leaves ends the thread
                Thread again = (Thread)Field(main, "serverThread");
                // A client that connects and leaves at once must end the server thread.
                new TcpClient("127.0.0.1", 6666).Close();
                Assert.True(again.Join(3000));
                Click(main, "button_CreatServer_Click");
                Click(main, "button_CreatServer_Click");                // started and stopped with no client
                Thread idle = (Thread)Field(main, "serverThread");
                Click(main, "button_CreatServer_Click");
                // A server that never saw a client must also end its thread when stopped.
                Assert.True(idle.Join(3000));
            }
            finally
            {
                g.RoiBuffer = saved;
            }
        }
    }
}
