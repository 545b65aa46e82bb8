/*
 * Drives the main window through its click handlers against a connected device, then checks what
 * reaches disk and screen. It covers depth, point and ROI recordings, their replay into the
 * window, DistanceView and PlotChart, PLY export, client INI round trips and the user-profile
 * menus. Each file dialog's answer is queued in typed before the click, with null standing for
 * cancel, and the window's messages are read from messages. Record is the common path: start
 * recording, stream briefly, stop. Client statics a test changes are checked or put back within
 * that test.
 */
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 录制、回放、点云 PLY、客户端配置 (INI) 与设备档案：主窗口连到相机替身，再点按钮和菜单；
    /// 文件对话框里像用户一样填文件名按保存/打开 (或取消)
    /// </summary>
    public class RecordingTests : ClientHarness
    {
        /// <summary>
        /// The singleton the window writes and replays through; tests read its wHandle, rHandle and
        /// HeaderProcessed to see whether a file is open.
        /// </summary>
        readonly Util util = Util.getInstance();

        /// <summary>
        /// A recording or replay still running (StopRecRep enabled) is stopped first so its file is
        /// closed. The finally block makes base.Dispose run even if that check or click throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                if (main != null && !main.IsDisposed && Ctl<Button>(main, "StopRecRep").Enabled)
                    Click(main, "StopRecRep_Click");
            }
            finally
            {
                base.Dispose();
            }
        }

        string Path_(string name) { return Path.Combine(dir, name); }

        /// <summary>StartRecording → file dialog → the camera streams a moment → stop streaming → StopRecRep</summary>
        void Record(string file)
        {
            // The queued name is what the recording's save dialog returns.
            typed.Enqueue(file);
            Click(main, "StartRecording_Click");
            Assert.Equal(file, Text("RecordingName"));
            Assert.True(Ctl<Button>(main, "StopRecRep").Enabled);
            // The same menu item toggles streaming: this click starts it, the one after stops it,
            // and the 700 ms pump lets frames arrive in between.
            Click(main, "开始ToolStripMenuItem_Click");
            Pump(() => false, 700);
            Click(main, "开始ToolStripMenuItem_Click");
            Pump(() => false, 300);
            Click(main, "StopRecRep_Click");
            // Stopping clears the write handle, which means the file has been closed and can be
            // read.
            Assert.Null(util.wHandle);
            Assert.Equal(g.getLocalizationString("KEY_MAIN_STOP"), messages.Last());
        }

        /// <summary>a depth recording with full packets: per frame its 13 fields, then 60 rows of 160 distances and a blank line</summary>
        static List<KeyValuePair<string[], int[]>> DepthFrames(string[] lines)
        {
            var frames = new List<KeyValuePair<string[], int[]>>();
            for (int i = 2; i < lines.Length; i += 1 + SharedObjects.height + 1)
            {
                int[] matrix = lines.Skip(i + 1).Take(SharedObjects.height).SelectMany(l => l.Split(',').Select(int.Parse)).ToArray();
                // A matrix of any length other than FRAMESIZE, or a missing blank line, means the
                // stride has lost alignment, so the parse fails fast.
                Assert.Equal(SharedObjects.FRAMESIZE, matrix.Length);
                Assert.Equal("", lines[i + 1 + SharedObjects.height]);
                frames.Add(new KeyValuePair<string[], int[]>(lines[i].Split(','), matrix));
            }
            return frames;
        }

        [Fact]
        public void RecordDepthDataWritesTheHeaderAndEachFrameWithItsDistances()
        {
            StartConnected();
            Assert.True(Ctl<RadioButton>(main, "radioButton_RecDepthData").Checked);
            string file = Path_("depth.txt");
            Record(file);

            string[] lines = File.ReadAllLines(file);
            Assert.Equal("DepthData Recording Data", lines[0]);
            // The header names the same 13 fields that each frame line carries.
            Assert.Equal(13, lines[1].Split(',').Length);
            var frames = DepthFrames(lines);
            Assert.True(frames.Count >= 3, frames.Count + " frames");
            for (int i = 0; i < frames.Count; i++)
            {
                Assert.Equal(13, frames[i].Key.Length);
                // DistMedium is the pixel w*h/2-w/2 of the frame's own matrix; FrameCnt counts on by one
                Assert.Equal(frames[i].Value[SharedObjects.FRAMESIZE / 2 - SharedObjects.width / 2].ToString(), frames[i].Key[1]);
                // Field 7 is the frame counter; frame i must read the first frame's value plus i,
                // so no frame is dropped or duplicated.
                Assert.Equal(uint.Parse(frames[0].Key[7]) + i, uint.Parse(frames[i].Key[7]));
            }
            Assert.True(Ctl<Button>(main, "StartRecording").Enabled);
            Assert.False(Ctl<Button>(main, "StopRecRep").Enabled);

            // the window closed while recording: the frames taken are in the file
            string closed = Path_("closed.txt");
            typed.Enqueue(closed);
            Click(main, "StartRecording_Click");
            // A single measurement yields exactly one frame; waiting on HeaderProcessed shows it
            // has been handled before the window closes.
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => util.HeaderProcessed));
            main.Close();
            // Closing the window must flush and close the file, with exactly that one frame in it.
            Assert.Single(DepthFrames(File.ReadAllLines(closed)));
        }

        [Fact]
        public void RecordPointDataWritesOnePointFilePerFrame()
        {
            StartConnected();
            Ctl<RadioButton>(main, "radioButton_RecPointData").Checked = true;
            string file = Path_("points.txt");
            // Point data goes to one file per frame beside the chosen name; the chosen file itself
            // is left out of the count.
            Func<string[]> pointFiles = () => Directory.GetFiles(dir, "points*.txt").Where(f => f != file).ToArray();
            typed.Enqueue(file);
            Click(main, "StartRecording_Click");
            for (int shot = 0; shot < 3; shot++)
            {
                // The count is taken before each shot, and the wait ends only when exactly one new
                // file appears for that frame.
                int count = pointFiles().Length;
                Click(main, "单步测量ToolStripMenuItem_Click");
                Assert.True(Pump(() => pointFiles().Length == count + 1));
            }
            Pump(() => false, 300);
            Click(main, "StopRecRep_Click");

            foreach (string frame in pointFiles())
            {
                // x,y,z per point, each followed by a blank line
                string[] points = File.ReadAllLines(frame).Where(l => l != "").ToArray();
                Assert.Equal(SharedObjects.FRAMESIZE, points.Length);
                Assert.All(points, p => Assert.Equal(3, p.Split(',').Select(double.Parse).Count()));
                // At least one point lies in front of the camera, so the file holds real data
                // rather than zeros.
                Assert.Contains(points, p => double.Parse(p.Split(',')[2]) > 0);
            }
        }

        [Fact]
        public void ReplayShowsTheRecordedFramesInTheWindowTheDistanceViewAndThePlotChart()
        {
            StartConnected();
            string file = Path_("replay.txt");
            Record(file);      // the recording leaves HeaderProcessed set: the replay must read the header all the same
            var frames = DepthFrames(File.ReadAllLines(file));
            // Both boxes are set before replay so that the DistanceView and PlotChart singletons
            // read below receive the replayed frames.
            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            Ctl<CheckBox>(main, "checkBox1").Checked = true;
            DistanceView view = DistanceView.getInstance();
            PlotChart chart = PlotChart.getInstance();

            typed.Enqueue(file);
            Click(main, "StartReplay_Click");
            Assert.True(Ctl<Timer>(main, "timer_replay").Enabled);
            // The first replayed frame's arguments appear only once the timer has read the file's
            // header and first frame.
            Assert.True(Pump(() => MainForm.ReplayDataArgs[0] != null, 2000));
            Click(main, "button_zt_Click");        // pause on the first frame
            string first = frames[0].Key[0];
            // textBox_dist shows field 0 and textBox2 field 2 of the paused frame's line.
            Assert.True(Pump(() => Text("textBox_dist") == first, 500));
            Assert.Equal(frames[0].Key[2], Text("textBox2"));
            // While paused, 1.2 s of pumping must leave the first frame on screen.
            Pump(() => false, 1200);
            Assert.Equal(first, Text("textBox_dist"));

            // 回放速度 10 帧/秒，继续播放到文件尾；距离视图和曲线图跟着显示录下的帧
            TrackBar fps = Ctl<TrackBar>(main, "trackBar_fps_set");
            Assert.True(fps.Enabled);
            fps.Value = 10;
            Click(main, "trackBar_fps_set_Scroll");
            // At 10 frames per second the timer interval is 1000 / 10 = 100 ms.
            Assert.Equal(100, Ctl<Timer>(main, "timer_replay").Interval);
            Click(main, "button_zt_Click");
            // These sets collect which recorded frames were seen in the view's private Distance
            // matrix and which frame's field 0 appeared as the chart's first value, read by
            // reflection on each pump.
            HashSet<int> shown = new HashSet<int>(), charted = new HashSet<int>();
            Assert.True(Pump(() =>
            {
                int[] viewed = (int[])Field(view, "Distance");
                double plotted = ((double[])Field(chart, "ChartAllData"))[0];
                for (int i = 0; i < frames.Count; i++)
                {
                    if (frames[i].Value.SequenceEqual(viewed)) shown.Add(i);
                    if (plotted == double.Parse(frames[i].Key[0])) charted.Add(i);
                }
                return messages.Contains(g.getLocalizationString("KEY_MAIN_REPLEY_END"));
            }));
            // Frames may pass between polls, so only two of each are required, not every frame.
            Assert.True(shown.Count >= 2 && charted.Count >= 2, shown.Count + " shown, " + charted.Count + " charted of " + frames.Count);
            Assert.Equal(frames.Last().Key[0], Text("textBox_dist"));
            // Reaching the end of the file stops the replay timer by itself.
            Assert.False(Ctl<Timer>(main, "timer_replay").Enabled);

            // 再放一次，中途停止
            messages.Clear();
            typed.Enqueue(file);
            Click(main, "StartReplay_Click");
            Assert.True(Pump(() => Text("textBox_dist") == first, 3000));
            Click(main, "StopRecRep_Click");
            // Stopping midway reports the same end message as reaching the file's end, and
            // releases the read handle.
            Assert.Equal(g.getLocalizationString("KEY_MAIN_REPLEY_END"), messages.Last());
            Assert.Null(util.rHandle);
            Assert.False(Ctl<Timer>(main, "timer_replay").Enabled);
            Assert.True(Ctl<Button>(main, "StartRecording").Enabled);
        }

        [Fact]
        public void ReplayOfAnRoiRecordingGivesTheViewsItsGroupRoisAndDistances()
        {
            StartConnected();
            // Group 3 with ROIs 0 and 1 enabled on the device; CurrentROIGroupID tells the client
            // which group it is recording.
            Assert.True(Device.SelectROIGroup(3));
            Assert.True(Device.SetROIEnable(0, true));
            Assert.True(Device.SetROIEnable(1, true));
            g.CurrentROIGroupID = 3;
            string file = Path_("roi.txt");
            Record(file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("FullRoiData Recording Data", lines[0]);
            // per frame: a line per ROI (group first), the NaN line, 60 rows of distances, a blank line
            List<string[]> rois = new List<string[]>();
            List<int[]> matrices = new List<int[]>();
            // Each frame takes ROI 0's line, ROI 1's line, the NaN line, height rows and a blank
            // line, so the stride is 3 + 60 + 1 = 64.
            for (int i = 2; i < lines.Length; i += 3 + SharedObjects.height + 1)
            {
                rois.Add(lines[i].Split(','));
                Assert.StartsWith("3,1,", lines[i + 1]);
                Assert.StartsWith("NaN,", lines[i + 2]);
                matrices.Add(lines.Skip(i + 3).Take(SharedObjects.height).SelectMany(l => l.Split(',').Select(int.Parse)).ToArray());
            }
            Assert.True(rois.Count >= 3);
            // Every frame's first ROI line starts with group 3, ROI 0.
            Assert.All(rois, r => Assert.Equal(new[] { "3", "0" }, r.Take(2)));
            // replayed with simple packets chosen, beside a camera that has a single ROI per group
            Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked = true;
            // ROInumber is shrunk to 1 for the replay; it is put back to 8 at the end so later
            // tests see the usual value.
            g.ROInumber = 1;

            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            Ctl<CheckBox>(main, "checkBox1").Checked = true;
            DistanceView view = DistanceView.getInstance();
            PlotChart chart = PlotChart.getInstance();
            DistanceView.MouseMoveRoiID = 0;       // the user points at ROI 0 in the distance view
            // Group 0 is set here so that the later check can show the replay switched it to the
            // recorded group 3.
            g.CurrentROIGroupID = 0;
            // Compares bitmaps by sampling row 30 across the full width as ARGB values. The
            // recorded matrices are rendered through the same ToBMPmap so that the colours match.
            Func<System.Drawing.Bitmap, int[]> row = b => Enumerable.Range(0, SharedObjects.width).Select(x => b.GetPixel(x, 30).ToArgb()).ToArray();
            List<int[]> rows = matrices.Select(m => row(util.ToBMPmap(m, SharedObjects.width, SharedObjects.height))).ToList();
            typed.Enqueue(file);
            Click(main, "StartReplay_Click");
            Ctl<TrackBar>(main, "trackBar_fps_set").Value = 10;
            Click(main, "trackBar_fps_set_Scroll");
            int shown = 0, charted = 0;
            Assert.True(Pump(() =>
            {
                int[] viewed = row((System.Drawing.Bitmap)Field(view, "DistanceBitmap"));
                double plotted = ((double[])Field(chart, "ChartAllData"))[0];
                if (rows.Any(m => m.SequenceEqual(viewed))) shown++;
                // Field 9 of a ROI line is the value the chart must plot for it.
                if (rois.Any(r => double.Parse(r[9]) == plotted)) charted++;
                return messages.Contains(g.getLocalizationString("KEY_MAIN_REPLEY_END"));
            }));
            Assert.True(shown > 0 && charted > 0, shown + " shown, " + charted + " charted");
            // Replay takes its group from the file, not from the client's current choice.
            Assert.Equal(3, g.CurrentROIGroupID);
            // Static state shared with other tests goes back to its defaults.
            DistanceView.MouseMoveRoiID = -1;
            g.ROInumber = 8;
        }

        [Fact]
        public void ASimpleRoiRecordingReplaysIntoThePlotChart()
        {
            StartConnected();
            Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked = true;
            Assert.True(Device.SetROIEnable(0, true));
            string file = Path_("simple-roi.txt");
            Record(file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("SimpleRoiData Recording Data", lines[0]);
            // per frame the ROI's line, its 15 fields as the header names them (group, ROI, …), and the NaN line
            string[][] rows = lines.Skip(2).Where((l, i) => i % 2 == 0).Select(l => l.Split(',')).ToArray();
            Assert.True(rows.Length >= 3);
            Assert.All(rows, r => Assert.Equal(new[] { "0", "0" }, r.Take(2)));
            // Every ROI line has exactly as many fields as the header names.
            Assert.All(rows, r => Assert.Equal(lines[1].Split(',').Length, r.Length));

            Ctl<CheckBox>(main, "checkBox1").Checked = true;
            PlotChart chart = PlotChart.getInstance();
            typed.Enqueue(file);
            Click(main, "StartReplay_Click");
            Ctl<TrackBar>(main, "trackBar_fps_set").Value = 10;
            Click(main, "trackBar_fps_set_Scroll");
            int charted = 0;
            Assert.True(Pump(() =>
            {
                // For a simple ROI line field 4 is the one plotted.
                if (rows.Any(r => double.Parse(r[4]) == ((double[])Field(chart, "ChartAllData"))[0])) charted++;
                return messages.Contains(g.getLocalizationString("KEY_MAIN_REPLEY_END"));
            }));
            Assert.True(charted > 0);
        }

        [Fact]
        public void ACancelledReplayFileDialogLeavesTheWindowAsItWas()
        {
            StartConnected();
            // A null answer stands for a cancelled open dialog.
            typed.Enqueue(null);
            Click(main, "StartReplay_Click");
            Assert.Null(util.rHandle);
            Assert.False(MainForm.isReplayFlag);
            Assert.False(Ctl<Timer>(main, "timer_replay").Enabled);
            Assert.False(Ctl<Button>(main, "button_zt").Enabled);
            Assert.False(Ctl<TrackBar>(main, "trackBar_fps_set").Enabled);
            Assert.False(Ctl<Button>(main, "StopRecRep").Enabled);
            Assert.True(Ctl<Button>(main, "StartRecording").Enabled);
        }

        [Fact]
        public void SavePointCloudWritesTheNextFullFrameAsPly()
        {
            StartConnected();
            typed.Enqueue(null);        // a cancelled dialog arms nothing: the next frame is only shown
            Click(main, "button2_Click");
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => Text("textBox_dist") != "0"));
            // A cancelled save must leave the window out of recording mode after the frame is
            // shown.
            Assert.False((bool)Field(main, "isRecording"));

            string file = Path_("cloud.ply");
            typed.Enqueue(file);
            Click(main, "button2_Click");
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => util.wHandle == null));      // written, and closed by the blink timer

            string[] lines = File.ReadAllLines(file);
            Assert.Equal("ply", lines[0]);
            // 9600 vertices is one per pixel, 160 × 60.
            Assert.Contains("element vertex 9600", lines);
            string[] vertices = lines.SkipWhile(l => l != "end_header").Skip(1).Where(l => l != "").ToArray();
            Assert.Equal(9600, vertices.Length);
            // Each vertex line has six integer columns separated by spaces.
            Assert.All(vertices, v => Assert.Equal(6, v.Split(' ').Select(int.Parse).Count()));
            Assert.Contains(vertices, v => int.Parse(v.Split(' ')[2]) > 0);
        }

        [Fact]
        public void ClientConfigurationSavedAndLoadedBackReachesTheDevice()
        {
            StartConnected();
            HE201DeviceClass dev = Device;
            // the user's ROI 2 of group 9 (set up as the ROI form would), simple packets
            Assert.True(dev.SelectROIGroup(9));
            Assert.True(dev.SetROIRegion(2, 10, 5, 49, 30));
            Assert.True(dev.SetROIEnable(2, true));
            Assert.True(dev.SetROIThresholdEnable(2, 1, true));
            Assert.True(dev.SetROIThresholdConf(2, 1, 1234, 56, true, 77));
            Assert.True(dev.SetROIThresholdEnable(2, 0, true));
            Assert.True(dev.SetROIAlarmType(2, 0, HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO));
            Assert.True(dev.SelectROIGroup(0));
            Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked = true;
            // HDR off with integration time 1500, a Gauss filter of 5, the simple Kalman filter; the client reads them back
            HE201DeviceClass.HDRConfTypeDef hdr;
            Assert.True(dev.GetHDRConfig(out hdr));
            hdr.hdr_mode = HE201DeviceClass.HDRModeTypeDef.HDR_DISABLE;
            HE201DeviceClass.DistanceFilterConfTypeDef kalman = new HE201DeviceClass.DistanceFilterConfTypeDef { kalman_K = 0.6f, num_check = 4, kalman_threshold = 150 };
            Assert.True(dev.SetHDRMode(hdr) && dev.setIntegrationTime(1500) && dev.SetDistanceFilterType(HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN) && dev.SetSimpleKalman(kalman)
                && dev.SetSmoothFilter(new HE201DeviceClass.SmoothFilterConfTypeDef { type = HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS, arg1 = 5 }));
            // LoadAdvanceParam is private and is invoked by reflection so the client's
            // AdvanceParamBuffer holds these device values before the save.
            Assert.True((bool)typeof(MainForm).GetMethod("LoadAdvanceParam", Any).Invoke(main, null));

            string ini = Path_("client.ini");
            typed.Enqueue(ini);
            Click(main, "saveClientConfigurationFileToolStripMenuItem_Click");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_SUCCEED"), messages.Last());
            // Each enabled threshold gets its own section, named by group, ROI and threshold
            // index.
            Assert.Contains("[GroupID-9  ROI-2  Threshold-1]", File.ReadAllLines(ini));
            // Snapshots taken right after saving, to compare with what a later load brings back.
            ROI.ROIStructBuff saved = g.RoiBuffer[9, 2];
            ROI.ThrsholdStruct savedThreshold = saved.threshold[1];
            AdvanceParamSettings.AdvanceParamStruct savedAdvance = g.AdvanceParamBuffer;

            // a cancelled open dialog keeps the client's ROI configuration
            typed.Enqueue(null);
            Click(main, "selectTheClientConfigurationFileToolStripMenuItem_Click");
            Assert.True(g.RoiBuffer[9, 2].RoiIDEnable);
            // the profile of a camera with two GPIO inputs; loaded while streaming and not applied: the camera stops
            File.WriteAllLines(ini, File.ReadAllLines(ini).SelectMany(l => l == "Gpio number=1" ? new[] { "Gpio number=2", "Gpio In1=GPIN_2", "Gpio Polarity1=True", "Gpio Func1=DISABLE" } : new[] { l }));
            Click(main, "开始ToolStripMenuItem_Click");
            Assert.True(Pump(() => double.Parse(Text("textBox1")) > 0));
            // The hook answers only the message box showing the KEY_MAIN_EFFECT text, and answers
            // it with Cancel. The assignment inside the expression makes the hook return true for
            // that box alone.
            onModal = f => f.GetType().Name == "MessageBoxForm" && (string)Field(f, "msgbox_text") == g.getLocalizationString("KEY_MAIN_EFFECT") && (f.DialogResult = DialogResult.Cancel) == DialogResult.Cancel;
            typed.Enqueue(ini);
            Click(main, "selectTheClientConfigurationFileToolStripMenuItem_Click");
            onModal = f => false;
            // Loading while streaming stops it: the menu text returns to start, and textBox1 must
            // fall to 0 within 3 s.
            Assert.Equal(g.getLocalizationString("KEY_MAIN_START"), Ctl<ToolStripMenuItem>(main, "开始ToolStripMenuItem").Text);
            Assert.True(Pump(() => double.Parse(Text("textBox1")) == 0, 3000));

            // the device forgets everything; the client's packet type changes
            Assert.True(dev.ProfileRestoreFactory());
            SharedObjects.FullPacketType = true;

            messages.Clear();
            typed.Enqueue(ini);
            Click(main, "selectTheClientConfigurationFileToolStripMenuItem_Click");
            // This time the load asks about applying once and then reports success, with no other
            // message.
            Assert.Equal(new[] { g.getLocalizationString("KEY_MAIN_EFFECT"), g.getLocalizationString("KEY_MAIN_SUCCEED") }, messages);

            // read back equal what was saved
            Assert.False(SharedObjects.FullPacketType);
            Assert.True(Ctl<RadioButton>(main, "radioButton_SimplePacket").Checked);
            Assert.Equal(savedAdvance.IntegrationTime, g.AdvanceParamBuffer.IntegrationTime);
            Assert.Equal(savedAdvance.HdrParam.simple_hdr_max_integration, g.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration);
            Assert.Equal(savedAdvance.KalmanParam.kalman_threshold, g.AdvanceParamBuffer.KalmanParam.kalman_threshold);
            Assert.Equal(savedAdvance.AmpMin, g.AdvanceParamBuffer.AmpMin);
            // Only ROI 2 of group 9 may be enabled after loading, across every group and ROI.
            for (int j = 0; j < g.ROIGroupNumber; j++)
                for (int i = 0; i < g.ROInumber; i++)
                    Assert.Equal(j == 9 && i == 2, g.RoiBuffer[j, i].RoiIDEnable);
            ROI.ROIStructBuff loaded = g.RoiBuffer[9, 2];
            Assert.Equal(new[] { saved.startPosition_x, saved.startPosition_y, saved.endPosition_x, saved.endPosition_y },
                new[] { loaded.startPosition_x, loaded.startPosition_y, loaded.endPosition_x, loaded.endPosition_y });
            ROI.ThrsholdStruct t = loaded.threshold[1];
            Assert.Equal(new object[] { savedThreshold.ThrsholdEnable, savedThreshold.Threshold, savedThreshold.hysteresis, savedThreshold.Positive, savedThreshold.ReferenceType, savedThreshold.AlarmType, savedThreshold.pixel_number_threshold },
                new object[] { t.ThrsholdEnable, t.Threshold, t.hysteresis, t.Positive, t.ReferenceType, t.AlarmType, t.pixel_number_threshold });

            // the stand-in holds them again
            HE201DeviceClass.PacketTypeDef packet;
            Assert.True(dev.GetPacketType(out packet));
            Assert.Equal(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE, packet);
            Assert.True(dev.SelectROIGroup(9));
            HE201DeviceClass.ROIConfTypeDef conf;
            Assert.True(dev.GetROIConfById(2, out conf));
            Assert.True(conf.enable);
            // The region as it was set at the top of the test: 10, 5, 49, 30.
            Assert.Equal(new ushort[] { 10, 5, 49, 30 }, new[] { conf.left_top_x, conf.left_top_y, conf.right_bottom_x, conf.right_bottom_y });
            Assert.True(conf.hysteresis_conf[1].enable);
            Assert.Equal(1234u, conf.hysteresis_conf[1].threshold);
            Assert.Equal(56u, conf.hysteresis_conf[1].hysteresis);
            Assert.Equal((ushort)77, conf.pixel_number_threshold[1]);
            // Threshold 0 carries the GPIO alarm; threshold 1's alarm stays disabled.
            Assert.Equal(new[] { HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO, HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_DISABLE }, conf.alarm_type.Take(2).ToArray());
            int integ;
            HE201DeviceClass.SmoothFilterConfTypeDef smooth;
            // Every getter must succeed before its out value is compared.
            Assert.Equal(new[] { true, true, true }, new[] { dev.getIntegTime(out integ), dev.GetSmoothFilterConf(out smooth), dev.GetDistanceFilterConf(out kalman) });
            Assert.Equal(new object[] { 1500, HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS, 5u, HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN, 0.6f, 4u, 150u },
                new object[] { integ, smooth.type, smooth.arg1, kalman.filter_type, kalman.kalman_K, kalman.num_check, kalman.kalman_threshold });
        }

        [Fact]
        public void UserProfileMenusAskSendTheirCommandAndReportTheResult()
        {
            StartConnected();
            HE201DeviceClass dev = Device;
            Click(main, "saveToUserProfileToolStripMenuItem_Click");
            Click(main, "clearUserProfileToolStripMenuItem_Click");
            // Integration time 321 is set after clearing so that the factory restore has something
            // to undo; 1000 is then read back.
            Assert.True(dev.setIntegrationTime(321));
            Click(main, "retoreFactoryProfileToolStripMenuItem_Click");
            string ok = g.getLocalizationString("KEY_MAIN_SUCCEED");
            // Each of the three menus first asks its question and then reports success, in click
            // order.
            Assert.Equal(new[] { g.getLocalizationString("KEY_MAIN_SAVE_USER_?"), ok, g.getLocalizationString("KEY_MAIN_CLEAR_USER?"), ok,
                g.getLocalizationString("KEY_MAIN_RESTORE_FACTORY?"), ok }, messages);
            int integration;
            Assert.True(dev.getIntegTime(out integration));
            Assert.Equal(1000, integration);

            // not connected: the window says so and asks nothing
            messages.Clear();
            Click(main, "断开连接ToolStripMenuItem_Click");
            // Disconnecting is asynchronous, so the test waits for isStart to drop before trying
            // the menu.
            Assert.True(Pump(() => !(bool)Field(main, "isStart")));
            Click(main, "saveToUserProfileToolStripMenuItem_Click");
            // Without a connection the menu shows only the not-connected message and asks nothing.
            Assert.Equal(new[] { g.getLocalizationString("KEY_MAIN_DONOT_CONNECT") }, messages);
        }
    }
}
