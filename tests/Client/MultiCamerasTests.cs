/*
 * Tests the multi-camera window. Each test starts several camera processes, opens MultipleCameras
 * as the --multi start does, and connects through the MultiConnect dialog, which onModal fills
 * from connectTo and confirms. Much of the window's state is static, such as ConnectNumber,
 * deviceInfo, UpDateFirmware and M_RoiBuffer, so tests reach it through Info and Static. Dispose
 * disconnects cameras still connected before the base cleanup, then restores the working directory
 * the constructor changed. Cameras started without --sn are expected to report the serial "SN"
 * plus their port, which tells them apart in the assertions.
 */
using System.Diagnostics;
using System.Drawing;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 多目窗口：按 Program --multi 的方式打开 MultipleCameras，用"连接设备"连到 N 个相机替身，再像用户一样点菜单和控件
    /// </summary>
    public class MultiCamerasTests : ClientHarness
    {
        /// <summary>
        /// Captured before the constructor moves into dir, so Dispose can return to it.
        /// </summary>
        readonly string cwd = Directory.GetCurrentDirectory();
        /// <summary>
        /// A one-shot list of addresses or tty paths: onModal consumes it and sets it back to null,
        /// and while it is null no modal form is treated as a connect dialog.
        /// </summary>
        string[] connectTo;
        MultipleCameras form;

        public MultiCamerasTests()
        {
            Directory.SetCurrentDirectory(dir);     // AttitudeConfig.* 等写在当前目录
            onModal = f =>
            {
                if (!(f is MultiConnect) || connectTo == null) return false;
                // A first entry that is a /dev path selects UART, anything else Ethernet; all
                // entries must use the same transport.
                Ctl<RadioButton>(f, connectTo[0].StartsWith("/dev/") ? "radioButton_UART" : "radioButton_Ethernet").Checked = true;
                Ctl<TextBox>(f, "textBox_Cameras").Lines = connectTo;
                connectTo = null;
                // after the tick: a refused line raises a message box
                f.BeginInvoke(new Action(() => ((Button)f.Controls.Find("button_OK", true)[0]).PerformClick()));
                return true;
            };
        }

        public override void Dispose()
        {
            try
            {
                // Disconnect is clicked only for a live window with cameras connected.
                if (form != null && !form.IsDisposed && MultipleCameras.ConnectNumber > 0)
                    Click("断开连接ToolStripMenuItem_Click");
            }
            finally
            {
                base.Dispose();
                // Inside finally, so the directory is restored even if the disconnect or base
                // cleanup throws.
                Directory.SetCurrentDirectory(cwd);
            }
        }

        static object Static(string name) { return Field(typeof(MultipleCameras), name); }
        static MultipleCameras.MultiCamerasInfo Info(int i) { return MultipleCameras.deviceInfo[i]; }
        void Click(string handler) { Click(form, handler); }
        void Mouse(string handler, int x, int y) { Mouse(form, handler, x, y); }
        /// <summary>
        /// Hides the harness's Text so that callers only name a control of this form.
        /// </summary>
        new string Text(string control) { return Ctl<Control>(form, control).Text; }

        /// <summary>starts one stand-in per version (or options); returns their TCP ports</summary>
        int[] StartCameras(params string[] versions)
        {
            // "1.2.7" becomes "--version 1.2.7", while "--tty /dev/x --sn Y" is passed on
            // unchanged.
            return versions.Select(v => StartCamera((v.StartsWith("--") ? "" : "--version ") + v)).ToArray();
        }

        /// <summary>the window as Program.Main --multi opens it, then 连接 → 连接设备 to the stand-ins</summary>
        int[] Connect(params string[] versions)
        {
            int[] ports = StartCameras(versions);
            Open();
            connectTo = ports.Select(p => "127.0.0.1:" + p).ToArray();
            Click("连接ToolStripMenuItem1_Click");
            // null proves onModal met the MultiConnect dialog during the click.
            Assert.Null(connectTo);
            return ports;
        }

        void Open()
        {
            // The static flag is set before the form is built, as the --multi start does.
            MultipleCameras.isMutileCameras = true;
            form = new MultipleCameras();
            form.Show();
            // SharpGL 替身只在控件有句柄时(页面显示过)才发 OpenGLInitialized; 真的 SceneControl 在 EndInit 时就发
            Ctl<TabControl>(form, "tabControl1").SelectedTab = Ctl<TabPage>(form, "DepthDataView");
            // Waits until the point cloud object exists, then returns to the distance tab used by
            // most tests.
            Assert.True(Pump(() => Field(form, "rendingPointCloudObj") != null));
            Ctl<TabControl>(form, "tabControl1").SelectedTab = Ctl<TabPage>(form, "DistanceView");
        }

        /// <summary>
        /// Tests compare this reference before and after a shot; a new bitmap means a new frame was
        /// combined.
        /// </summary>
        Bitmap Mosaic { get { return form.M_DistanceBitmap; } }

        [Fact]
        public void ConnectListsEveryCameraThatAnswersWithItsVersionAndTheyStream()
        {
            int[] ports = StartCameras("1.2.7", "1.2.7");
            Open();
            connectTo = new[] { "127.0.0.1:" + ports[0], "127.0.0.1:" + FreePort(), "127.0.0.1:" + ports[1] };     // no camera behind the second
            Click("连接ToolStripMenuItem1_Click");
            // The address with no camera is skipped without any message, leaving two cameras in
            // connect order.
            Assert.Equal(2, MultipleCameras.ConnectNumber);
            Assert.Equal(ports.Select(p => "SN" + p), new[] { Info(0).SerialNO, Info(1).SerialNO });
            Assert.Equal(ports.Select(p => "SN" + p), Ctl<ComboBox>(form, "comboBox_DeviceID").Items.Cast<string>());
            Assert.Equal("SN" + ports[0], Text("comboBox_DeviceID"));
            // Version 1.2.7 appears as "V1.2 Rev:7".
            Assert.EndsWith("V1.2 Rev:7", Text("textBox4"));
            Assert.Equal("127.0.0.1", Text("textBox5"));
            Assert.True(Pump(() => Text("textBox6") == "2"));
            // Two 160×60 frames side by side: 320 × 60 = 19200 distances.
            Assert.Equal(320 * 60, form.M_Distance.Length);
            Assert.Empty(messages);
            Bitmap last = Mosaic;
            Click("button_single_Click");
            Assert.True(Pump(() => Mosaic != last));
        }

        [Fact]
        public void ConnectOverSerialPortsWorksTheSame()
        {
            // the host side of the ptys needs the stand-ins' LD_PRELOAD library (stubs/Serial)
            Assert.Contains("libptyshim.so", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "");
            string[] ttys = { "/dev/ttyUSB81", "/dev/ttyUSB82" };
            // Substring(11) drops "/dev/ttyUSB", so "/dev/ttyUSB81" gets the serial TTY81.
            StartCameras(ttys.Select(t => "--tty " + t + " --sn TTY" + t.Substring(11)).ToArray());
            Open();
            connectTo = ttys;
            Click("连接ToolStripMenuItem1_Click");
            // "U" is the transport type expected after a UART connect.
            Assert.Equal("U", g.M_TransportType);
            Assert.Equal(new[] { "TTY81", "TTY82" }, Ctl<ComboBox>(form, "comboBox_DeviceID").Items.Cast<string>());
            Assert.Equal(ttys, new[] { Info(0).portName, Info(1).portName });
            Click("button_single_Click");
            Assert.True(Pump(() => Info(1).DistanceBitmap != null));
        }

        [Fact]
        public void ACameraWhoseFirmwareMajorMinorDiffersIsRefused()
        {
            // The second camera's 1.1 differs from 1.2 in the minor number, so it is refused; the
            // message names its version, V1.1.
            int[] ports = Connect("1.2.0", "1.1.0", "1.2.0");
            Assert.Equal(new[] { "软件版本不匹配，请更新软件后重试!!当前设备版本为:V1.1" }, messages);
            Assert.Equal(1, MultipleCameras.ConnectNumber);      // 版本不符即停止连接后面的相机
            Assert.Equal(new[] { "SN" + ports[0] }, Ctl<ComboBox>(form, "comboBox_DeviceID").Items.Cast<string>());
        }

        [Fact]
        public void StartStreamsEveryViewAndTheMosaicAndSingleTakesOneRound()
        {
            Connect("1.2.0", "1.2.0", "1.2.0", "1.2.0");
            Click("button_Continues");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_STOP"), Text("button9"));
            double fps;
            Assert.True(Pump(() => double.TryParse(Text("textBox1"), out fps) && fps > 0 && int.Parse(Text("textBox_dist")) > 0));
            Assert.Equal("0", Text("textBox_Sat"));
            // Every listed picture box must receive an image once streaming runs.
            Assert.True(Pump(() => new[] { "pictureBox1", "pictureBox3", "pictureBox5", "pictureBox7", "pictureBox10" }.All(p => Ctl<PictureBox>(form, p).Image != null)));
            // Four 160×60 frames, two to a row, give 320 × 120.
            Assert.Equal(new Size(320, 120), Ctl<PictureBox>(form, "pictureBox10").Image.Size);

            Click("button_Continues");
            Assert.Equal(g.getLocalizationString("KEY_MAIN_START"), Text("button9"));
            // The 500 ms wait lets the last frame land; afterwards no new mosaic may appear within
            // 1.5 s.
            Pump(() => false, 500);
            Bitmap last = Mosaic;
            Assert.False(Pump(() => Mosaic != last, 1500));
            Click("button_single_Click");
            Assert.True(Pump(() => Mosaic != last));
        }

        [Fact]
        public void MirrorFlipsOneCameraAndTheMosaicCanBeRearrangedAndReset()
        {
            int[] ports = Connect("1.2.0", "1.2.0");
            ComboBox id = Ctl<ComboBox>(form, "comboBox_DeviceID"), mirror = Ctl<ComboBox>(form, "comboBox_Mirror");
            Click("button3_Click");         // 复位 before any 应用排列 keeps the connect order
            Assert.Equal(new[] { "SN" + ports[0], "SN" + ports[1], "SN" + ports[0], "SN" + ports[1] }, new[] { Info(0).SerialNO, Info(1).SerialNO, Text("comboBox1"), Text("comboBox2") });
            id.SelectedIndex = 1;
            // Picked by its string form; the change applies the horizontal mirror only to the
            // camera chosen in the ID box, index 1.
            mirror.SelectedItem = mirror.Items.Cast<object>().First(o => o.ToString() == "MIRROR_HORIZONTAL");
            Assert.Equal(MultipleCameras.MirrorTypeDef.MIRROR_HORIZONTAL, Info(1).mirrorType);
            Assert.Equal(MultipleCameras.MirrorTypeDef.MIRROR_DISABLE, Info(0).mirrorType);
            Click("button_single_Click");
            // Two 160×60 frames give a 320×60 mosaic.
            Assert.True(Pump(() => Mosaic.Size == new Size(320, 60) && Info(0).DistanceBitmap != null && Info(1).DistanceBitmap != null));
            Pump(() => false, 300);
            int[] a = Info(0).DistanceBuff, b = Info(1).DistanceBuff;
            for (int x = 0; x < 160; x++)                  // 两台替身第一帧相同，镜像后左右颠倒
                Assert.Equal(a[30 * 160 + x], b[30 * 160 + 159 - x]);

            // both views show the second camera; frames since then leave 复位 the connect order
            Ctl<ComboBox>(form, "comboBox1").SelectedIndex = 1;
            Click("button2_Click");
            Assert.Equal(new[] { "SN" + ports[1], "SN" + ports[1] }, new[] { Info(0).SerialNO, Info(1).SerialNO });
            // -1 is a marker: once a new frame overwrites it, frames have been taken in the
            // arranged order before the reset below.
            Info(0).DistanceBuff[0] = -1;
            Click("button_single_Click");
            Assert.True(Pump(() => Info(0).DistanceBuff[0] != -1));
            Pump(() => false, 300);
            Click("button3_Click");
            // Reset restores the connect order, and comboBox2 keeps the selection it had.
            Assert.Equal(new[] { "SN" + ports[0], "SN" + ports[1] }, new[] { Info(0).SerialNO, Info(1).SerialNO });
            Assert.Equal("SN" + ports[1], Text("comboBox2"));

            // swapped: the device menus still reach the camera whose serial is chosen
            List<AbstractDeviceClass> devs = (List<AbstractDeviceClass>)Field(form, "devList");
            Ctl<ComboBox>(form, "comboBox1").SelectedIndex = 1;
            Ctl<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            Click("button2_Click");
            Assert.Equal(new[] { "SN" + ports[1], "SN" + ports[0] }, new[] { Info(0).SerialNO, Info(1).SerialNO });
            id.SelectedIndex = 0;
            Click("设备信息ToolStripMenuItem_Click");
            // ID index 0 is the first camera connected, so the menus reach devs[0] even though
            // Info(0) now holds the other serial.
            Assert.Same(devs[0], g.deviceObj);
            id.SelectedIndex = 1;
            Click("高级ToolStripMenuItem_Click");
            Assert.Same(devs[1], g.deviceObj);

            // a second arrangement starts from the connect order too
            Ctl<ComboBox>(form, "comboBox1").SelectedIndex = 0;
            Ctl<ComboBox>(form, "comboBox2").SelectedIndex = 1;
            Click("button2_Click");
            Assert.Equal(new[] { "SN" + ports[0], "SN" + ports[1] }, new[] { Info(0).SerialNO, Info(1).SerialNO });

            // connected again the other way round: arranging and 复位 keep this connection's order
            Click("断开连接ToolStripMenuItem_Click");
            connectTo = ports.Reverse().Select(p => "127.0.0.1:" + p).ToArray();
            Click("连接ToolStripMenuItem1_Click");
            Click("button2_Click");
            Assert.Equal(new[] { "SN" + ports[1], "SN" + ports[0] }, new[] { Info(0).SerialNO, Info(1).SerialNO });
            Click("button3_Click");
            Assert.Equal(new[] { "SN" + ports[1], "SN" + ports[0] }, new[] { Info(0).SerialNO, Info(1).SerialNO });

            // arranged, then the address of the camera chosen in the ID box is reset: that camera is
            // reconfigured and disconnected, and it leaves every list
            HE201DeviceClass[] now = devs.Cast<HE201DeviceClass>().ToArray();
            Ctl<ComboBox>(form, "comboBox1").SelectedIndex = 1;
            Ctl<ComboBox>(form, "comboBox2").SelectedIndex = 0;
            Click("button2_Click");
            id.SelectedIndex = 1;
            Click("设备信息ToolStripMenuItem_Click");
            HardwareInfo.getInstance().Close();
            id.SelectedIndex = 0;
            // Replaced to answer only the Ethernet settings form, once: it disarms itself, fills
            // in the new address and presses Accept after the current tick.
            onModal = f =>
            {
                if (!(f is EthernetFrom)) return false;
                onModal = x => false;
                Ctl<TextBox>(f, "textBox_IP").Text = "192.168.1.20";
                Ctl<TextBox>(f, "textBox_Netmask").Text = "255.255.255.0";
                Ctl<TextBox>(f, "textBox_Gateway").Text = "192.168.1.1";
                Ctl<TextBox>(f, "textBox_Port").Text = "5000";
                f.BeginInvoke(new Action(() => ((Button)f.AcceptButton).PerformClick()));
                return true;
            };
            Click("重置服务器IPToolStripMenuItem_Click");
            short offset;
            // This connection was made in reverse, so ID index 0 and now[0] are the camera on
            // ports[1]; it no longer answers, while now[1] on ports[0] still does.
            Assert.False(now[0].GetDistanceOffset(out offset));
            Assert.True(now[1].GetDistanceOffset(out offset));
            Assert.Equal(new[] { now[1] }, devs);
            Assert.Equal(1, MultipleCameras.ConnectNumber);
            // Only ports[0]'s camera is left, in Info(0) and in the ID box alike.
            Assert.Equal(new[] { "SN" + ports[0], "SN" + ports[0] }, new[] { Info(0).SerialNO, (string)id.Items.Cast<string>().Single() });
            Click("button2_Click");
            Assert.Equal("SN" + ports[0], Info(0).SerialNO);
            Click("设备信息ToolStripMenuItem_Click");
            Assert.Same(now[1], g.deviceObj);
        }

        [Fact]
        public void PointCloudTabAndThePixelProbe()
        {
            Connect("1.2.0", "1.2.0");
            TabControl tabs = Ctl<TabControl>(form, "tabControl1");
            tabs.SelectedTab = Ctl<TabPage>(form, "DepthDataView");
            Assert.True(Pump(() => Field(form, "rendingPointCloudObj") != null));
            // The button toggles the point-cloud conversion and relabels itself.
            Click("button4_Click");
            Assert.True(MultipleCameras.isConverFlag);
            Assert.Equal("深度图显示", Text("button4"));
            Mouse("sceneControl1_MouseDown", 10, 10);
            Mouse("sceneControl1_MouseMove", 40, 30);
            Mouse("sceneControl1_MouseUp", 40, 30);

            // rotated and moved: a pixel with no distance is the origin moved, not last frame's point turned again
            MultipleCameras.deviceInfo[1].angle_z = 90;
            MultipleCameras.deviceInfo[1].MoveXYZ.x = 100;
            ((HE201DeviceClass)((List<AbstractDeviceClass>)Field(form, "devList"))[1]).SetDistanceOffset(-2700);     // the nearest rows read 0
            // Two shots, so the second conversion starts from points the first one already
            // rotated.
            for (int shot = 0; shot < 2; shot++)
            {
                Bitmap last = Mosaic;
                Click("button_single_Click");
                Assert.True(Pump(() => Mosaic != last));
            }
            // Indices of camera 1's zero-distance pixels in its 160×60 frame.
            int[] none = Enumerable.Range(0, 160 * 60).Where(i => Info(1).DistanceBuff[i] == 0).ToArray();
            Assert.NotEmpty(none);
            // Each such pixel must sit exactly at the moved origin, (100, 0, 0).
            Assert.All(none, i => Assert.Equal(new[] { 100.0, 0, 0 }, new[] { Info(1).point_cloud_data.point_data[i].x, Info(1).point_cloud_data.point_data[i].y, Info(1).point_cloud_data.point_data[i].z }));
            Click("ClearPointCloud_Click");
            Click("button4_Click");
            Assert.False(MultipleCameras.isConverFlag);

            tabs.SelectedTab = Ctl<TabPage>(form, "DistanceView");
            Click("button_single_Click");
            Assert.True(Pump(() => Info(1).DistanceBitmap != null));
            PictureBox box = Ctl<PictureBox>(form, "pictureBox2");
            Mouse("pictureBox2_MouseClick", box.Width / 2, box.Height / 2);
            Assert.Equal(1, MultipleCameras.MouseClickDeviceIndx);
            // Multiplying before dividing maps the click into 160×60 frame coordinates: for a box
            // 400 wide, 200 * 160 / 400 = 80.
            int x = box.Width / 2 * 160 / box.Width, y = box.Height / 2 * 60 / box.Height, d = Info(1).DistanceBuff[x + y * 160];
            Assert.True(d > 0);
            // The probe shows pixel x, pixel y and distance; the XYZ box ends with the same
            // distance.
            Assert.True(Pump(() => Text("textBox2") == "(" + x + "," + y + "," + d + ")"));
            Assert.StartsWith("(", Text("textBox_XYZ"));
            Assert.EndsWith("," + d + ")", Text("textBox_XYZ"));
        }

        [Fact]
        public void ROIOnTheMosaicAlarmsClearsAndRoundTripsThroughItsFile()
        {
            Connect("1.2.0", "1.2.0");
            Ctl<TabControl>(form, "tabControl1").SelectedTab = Ctl<TabPage>(form, "tabPage1");
            PictureBox box = Ctl<PictureBox>(form, "pictureBox9");
            Click("button_DrawROI_Click");
            // Drags a rectangle from 10 %,10 % to 40 %,80 % of the box, then clicks inside it.
            Mouse("pictureBox9_MouseDown", box.Width / 10, box.Height / 10);
            Mouse("pictureBox9_MouseMove", box.Width * 4 / 10, box.Height * 8 / 10);
            Mouse("pictureBox9_MouseUp", box.Width * 4 / 10, box.Height * 8 / 10);
            Mouse("pictureBox9_MouseClick", box.Width / 5, box.Height / 2);
            // Indexed [group, ROI id]; ROI 0 of group 0 must now be enabled and cover more than
            // 100 pixels.
            ROI.ROIStructBuff[,] rois = (ROI.ROIStructBuff[,])Static("M_RoiBuffer");
            Assert.True(rois[0, 0].RoiIDEnable);
            Assert.True(rois[0, 0].PixelNumber > 100);

            Ctl<NumericUpDown>(form, "ROITHR").Value = 3500;         // 替身的平面约 2900mm: 整个ROI都"近"
            Ctl<NumericUpDown>(form, "PixelNumber").Value = 10;
            Click("button1_Click");
            Assert.Equal(3500u, rois[0, 0].threshold[0].Threshold);
            Click("button_single_Click");
            // ROI 0 alarms in red, while ROI 1, not yet drawn, stays lime.
            Assert.True(Pump(() => Text("ROI1A") != "" && Ctl<Label>(form, "Alarm0").ForeColor == Color.Red));
            Assert.True(int.Parse(Text("ROI1MI")) <= int.Parse(Text("ROI1A")));
            Assert.Equal(Color.Lime, Ctl<Label>(form, "Alarm1").ForeColor);

            // a second ROI of the group, elsewhere on the other camera: its statistics are its own region's
            Ctl<ComboBox>(form, "comboBox_ROI_ID").Text = "1";
            Click("button_DrawROI_Click");
            Mouse("pictureBox9_MouseDown", box.Width * 9 / 10, box.Height * 9 / 10);       // dragged up and to the left
            Mouse("pictureBox9_MouseMove", box.Width * 7 / 10, box.Height * 3 / 10);
            Mouse("pictureBox9_MouseUp", box.Width * 7 / 10, box.Height * 3 / 10);
            // Zeroed as a marker: a non-zero value shows that a new frame computed this ROI's
            // statistics.
            rois[0, 1].DistAvg = 0;
            Click("button_single_Click");
            Assert.True(Pump(() => rois[0, 1].DistAvg != 0));
            ROI.ROIStructBuff r = rois[0, 1];
            // The drag ran up and to the left, yet the stored start corner is still the smaller
            // one.
            Assert.True(r.startPosition_x < r.endPosition_x && r.startPosition_y < r.endPosition_y);
            // Recomputes over the rectangle in the 320-wide mosaic, keeping distances between 0
            // and LOW_AMPLITUDE; the integer average and the minimum must match.
            int[] own = Enumerable.Range(r.startPosition_y, r.endPosition_y - r.startPosition_y + 1)
                .SelectMany(y => Enumerable.Range(r.startPosition_x, r.endPosition_x - r.startPosition_x + 1).Select(x => form.M_Distance[x + y * 320]))
                .Where(d => d > 0 && d < SharedObjects.LOW_AMPLITUDE).ToArray();
            Assert.Equal(own.Sum() / own.Length, r.DistAvg);
            Assert.Equal(own.Min(), r.DistMin);

            // each tick draws the regions anew and frees the image it replaces
            Image shown = box.Image;
            Assert.True(Pump(() => box.Image != shown));
            shown = box.Image;
            Assert.True(Pump(() => box.Image != shown));
            // The replaced image has been disposed, so reading its Width throws ArgumentException.
            Assert.Throws<ArgumentException>(() => shown.Width);

            string file = Path.Combine(dir, "roi.txt");
            // typed supplies the path the file dialog returns.
            typed.Enqueue(file);
            Click("保存ROI配置文件ToolStripMenuItem_Click");
            Assert.Equal(new[] { "是否保存到配置文件", "保存成功" }, messages);
            // Kept so the reload can be checked against the saved coordinates.
            ushort x1 = rois[0, 0].endPosition_x;
            Ctl<ComboBox>(form, "comboBox_ROI_ID").Text = "0";
            Click("button_ClearROI_Click");
            Assert.False(rois[0, 0].RoiIDEnable);
            typed.Enqueue(file);
            // Loading brings back ROI 0's enable flag, its corner and its 3500 threshold.
            Click("加载ROI配置文件ToolStripMenuItem_Click");
            Assert.Equal("加载成功", messages.Last());
            Assert.True(rois[0, 0].RoiIDEnable);
            Assert.Equal(x1, rois[0, 0].endPosition_x);
            Assert.Equal(3500u, rois[0, 0].threshold[0].Threshold);
        }

        [Fact]
        public void AttitudeIsReadFromEveryCameraAndSaved()
        {
            Connect("1.2.0", "1.2.0");
            Click("获取姿态参数ToolStripMenuItem_Click");
            Assert.Equal(new[] { "姿态获取时需保证支架水平放置，请确认", "姿态获取中请耐心等待，2秒后自动关闭", "姿态获取成功，2秒后自动关闭" }, messages);
            Assert.Equal("(0,0,90)", Text("textBox_Attitude"));        // 替身水平放置: 角度 0,0,0; z 存为 90 - z
            Click("保存姿态参数ToolStripMenuItem_Click");
            Assert.Equal("保存成功，2秒后自动关闭", messages.Last());
            string[] csv = File.ReadAllLines(Path.Combine(dir, "AttitudeConfig.CSV"));
            Assert.Equal(3, csv.Length);
            // The third line belongs to camera 1: index 1, angles 0,0,90, then three zeros.
            Assert.Equal("1,0,0,90,0,0,0", csv[2]);
            string ini = File.ReadAllText(Path.Combine(dir, "AttitudeConfig.ini"));
            Assert.Contains("[AttitudeSensorConfig]", ini);
            Assert.Contains("1:Z=90", ini);
        }

        [Fact]
        public void ProfilesAdvancedInfoAboutUpdaterEdgeFilterDisconnectAndClose()
        {
            int[] ports = Connect("1.2.0", "1.2.0");
            // Copied because the form empties devList when cameras are disconnected later.
            List<AbstractDeviceClass> devs = new List<AbstractDeviceClass>((List<AbstractDeviceClass>)Field(form, "devList"));

            Click("saveToUserProfileToolStripMenuItem_Click");
            Assert.Equal(new[] { "是否保存到用户配置?", "已保存到用户配置，1秒后自动关闭" }, messages);

            string ini = Path.Combine(dir, "adv.ini");
            // Every key in this file is checked on camera 1 below: offset 12, integration time
            // 1500, Gauss filter with argument 5, simple Kalman with K 0.6.
            File.WriteAllText(ini, "[Advance Param]\nDistance Offset=12\nHDR Mode=HDR-DISABLE\nAmpMin=30\nIntegration Time=1500\nFilter Type=GAUSS\nFilter Arg=5\n"
                + "Kalman Filter Mode=SIMPLE-KALMAN\nKalman K=0.6\nGpio number=2\nGpio In1=GPIN_2\n");
            typed.Enqueue(ini);
            Click("加载配置文件ToolStripMenuItem_Click");
            // Skips the two messages from the profile save.
            Assert.Equal(new[] { "配置文件加载成功，是否立即生效?", "配置文件已生效，1秒后自动关闭" }, messages.Skip(2));
            short offset;
            Assert.True(((HE201DeviceClass)devs[1]).GetDistanceOffset(out offset));
            Assert.Equal(12, offset);
            int integ;
            HE201DeviceClass.SmoothFilterConfTypeDef smooth;
            HE201DeviceClass.DistanceFilterConfTypeDef kalman;
            HE201DeviceClass dev1 = (HE201DeviceClass)devs[1];
            Assert.Equal(new[] { true, true, true }, new[] { dev1.getIntegTime(out integ), dev1.GetSmoothFilterConf(out smooth), dev1.GetDistanceFilterConf(out kalman) });
            Assert.Equal(new object[] { 1500, HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS, 5u, HE201DeviceClass.DistanceFilterTypeDef.DISTANCE_FILTER_SIMPLE_KALMAN, 0.6f },
                new object[] { integ, smooth.type, smooth.arg1, kalman.filter_type, kalman.kalman_K });

            Ctl<ComboBox>(form, "comboBox_DeviceID").SelectedIndex = 1;
            Click("高级ToolStripMenuItem_Click");
            Assert.Same(devs[1], g.deviceObj);
            Assert.True(AdvanceParamSettings.getInstance().Visible);
            AdvanceParamSettings.getInstance().Close();
            Click("设备信息ToolStripMenuItem_Click");
            Assert.True(HardwareInfo.getInstance().Visible);
            HardwareInfo.getInstance().Close();
            Click("aboutToolStripMenuItem_Click");          // 模态, closer 关闭

            Click("边缘滤波使能ToolStripMenuItem_Click");
            Assert.True(g.EdgeDetectionEnable && Ctl<ToolStripMenuItem>(form, "边缘滤波使能ToolStripMenuItem").Checked);
            Click("边缘滤波使能ToolStripMenuItem_Click");
            Assert.False(g.EdgeDetectionEnable);

            Click("retoreFactoryProfileToolStripMenuItem_Click");   // 恢复出厂后断开所有相机
            Assert.Equal(0, MultipleCameras.ConnectNumber);
            Assert.Empty((List<AbstractDeviceClass>)Field(form, "devList"));
            // Once disconnected, the old camera object no longer answers.
            Assert.True(((HE201DeviceClass)devs[1]).GetDistanceOffset(out offset) == false);
            Click("设备信息ToolStripMenuItem_Click");         // 断开后与连接前一样
            Assert.Equal("请先连接设备", messages.Last());

            messages.Clear();
            connectTo = ports.Select(p => "127.0.0.1:" + p).ToArray();
            Click("连接ToolStripMenuItem1_Click");
            Assert.Equal(2, MultipleCameras.ConnectNumber);
            Assert.True(((HE201DeviceClass)((List<AbstractDeviceClass>)Field(form, "devList"))[1]).GetDistanceOffset(out offset));
            // Offset 12 is gone after the factory restore.
            Assert.Equal(0, offset);
            Assert.Equal(ports.Select(p => "SN" + p), Ctl<ComboBox>(form, "comboBox1").Items.Cast<string>());     // this connection's cameras only

            // 固件升级: 断开所有相机并启动同目录下的升级程序
            Directory.SetCurrentDirectory(Build);
            Click("固件升级ToolStripMenuItem_Click");
            Process updater = (Process)Static("UpDateFirmware");
            Assert.False(updater.HasExited);
            // Killed here, since nothing in this class's Dispose ends it.
            updater.Kill();
            Assert.Equal(0, MultipleCameras.ConnectNumber);
            // The updater disconnected every camera, so the count box shows "0".
            Assert.Equal("0", Text("textBox6"));

            connectTo = ports.Select(p => "127.0.0.1:" + p).ToArray();
            Click("连接ToolStripMenuItem1_Click");
            Click("断开连接ToolStripMenuItem_Click");
            Assert.Equal("已断开连接", messages.Last());
            Assert.Equal(0, MultipleCameras.ConnectNumber);
            Assert.Empty(Ctl<ComboBox>(form, "comboBox1").Items);
            Click("高级ToolStripMenuItem_Click");
            Assert.Equal("请先连接设备", messages.Last());
            Click("重置服务器IPToolStripMenuItem_Click");
            Assert.Equal("请先连接设备", messages.Last());

            // a camera with more GPIO inputs than the shared buffer (read from the last camera) holds: its failure is told
            int two = StartCamera("--version 1.2.0 --gpio-in 2");
            // The two-input camera comes first, so the shared buffer is read from the one-input
            // camera connected last.
            connectTo = new[] { "127.0.0.1:" + two, "127.0.0.1:" + ports[0] };
            Click("连接ToolStripMenuItem1_Click");
            typed.Enqueue(ini);
            Click("加载配置文件ToolStripMenuItem_Click");
            Assert.Equal("SN" + two + "设置失败,请重试", messages.Last());
            devs = new List<AbstractDeviceClass>((List<AbstractDeviceClass>)Field(form, "devList"));
            form.Close();                                     // 关闭时停止并断开所有相机
            Assert.True(form.IsDisposed);
            // Closing disconnected the camera, so it no longer answers.
            Assert.False(((HE201DeviceClass)devs[0]).GetDistanceOffset(out offset));
        }
    }
}
