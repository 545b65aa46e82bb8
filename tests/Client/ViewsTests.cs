/*
 * UI tests that drive the real main window through the base harness and check what the point
 * cloud, distance view, plot chart and obstacle form show for single-shot frames. The fixture
 * registers as an observer of the device and clones each full 3D packet's distances into frame, so
 * a test can compare what a view shows with what the camera sent. Shot clicks one measurement,
 * waits for the packet counter to move, and then keeps pumping so the views can process that
 * frame. Dispose unhooks the observer and resets the statics, flags and checkboxes the tests turn
 * on before tearing down the harness.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using SharpGL.SceneGraph.Core;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 视图：点云、距离视图、曲线图、障碍物。主窗口连到相机替身，
    /// 再用单步测量取确定的帧 (替身的盒子每帧右移 3 像素，平面不动)
    /// </summary>
    public class ViewsTests : ClientHarness, InterfaceObserver
    {
        /// <summary>
        /// Frames are indexed row-major as y * W + x, the same as the At helper.
        /// </summary>
        const int W = SharedObjects.width, H = SharedObjects.height;
        /// <summary>the distances of the last full 3D frame the camera sent</summary>
        volatile ushort[] frame;
        /// <summary>
        /// Counts full 3D packets seen by the handler; Shot compares it with its value before the
        /// click to detect a new frame.
        /// </summary>
        int frames;

        public ViewsTests()
        {
            try { StartConnected(); }
            catch { base.Dispose(); throw; }       // xunit disposes no test it could not build
            // Registered only after the connection succeeds and only for data-received events;
            // Dispose removes it first.
            Device.addObserver(this, ISubjectEvent.ISubject_Event_DataRecvd);
        }

        public override void Dispose()
        {
            Device.removeObserver(this);
            MultipleCameras.isConverFlag = false;
            MainForm.MountingAngle = 90;
            g.EdgeDetectionEnable = false;
            SharedObjects.DistanceFilterEnbale = false;
            try
            {
                // Returns the view, obstacle, filter and conversion boxes to unchecked; the
                // finally still disposes the harness if a control lookup throws.
                foreach (string box in new[] { "checkBox1", "checkBox2", "checkBox4", "checkBox6", "checkBox_ConvertPointCloud" })
                    Ctl<CheckBox>(main, box).Checked = false;
            }
            finally
            {
                base.Dispose();
            }
        }

        public void newEventHandler(ISubjectEventArgs e)
        {
            if (e.RID == (int)HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET)
            {
                // Only full 3D packets are kept, and the distances are cloned so the copy stays
                // fixed while later packets arrive.
                frame = (ushort[])((HE201DeviceClass.DepthDataTypeDef)e.data).distance.Clone();
                frames++;
            }
        }

        /// <summary>one single shot; returns its distances once the views have had it</summary>
        ushort[] Shot()
        {
            int before = frames;
            Click(main, "单步测量ToolStripMenuItem_Click");
            Assert.True(Pump(() => frames > before));
            // The condition is never true, so this pumps for the whole 300, letting the views
            // handle the frame before the test reads them.
            Pump(() => false, 300);
            return frame;
        }

        static ushort At(ushort[] d, int x, int y) { return d[y * W + x]; }

        [Fact]
        public void PointCloudViewDrawsEachFrameAndTheMouseTurnsAndZoomsIt()
        {
            Ctl<CheckBox>(main, "checkBox3").Checked = true;
            Control scene = Ctl<Control>(main, "sceneControl1");
            object element = Field(main, "rendingPointCloudObj");
            Func<SceneElement, bool> holds = null;
            // Declared before it is assigned so the lambda can call itself while walking the scene
            // graph's children.
            holds = e => e == element || e.Children.Any(holds);
            Assert.True(holds(((SharpGL.SceneGraph.Scene)scene.GetType().GetProperty("Scene").GetValue(scene)).SceneContainer));

            ushort[] d = Shot();
            // xyzdata is indexed [x, y, component]; each checked pixel's z must equal the distance
            // the camera sent.
            float[,,] drawn = (float[,,])Field(element, "xyzdata");
            Assert.Equal(At(d, 5, 50), drawn[5, 50, 2]);
            Assert.Equal(At(d, 150, 10), drawn[150, 10, 2]);
            scene.Refresh();        // the stand-in renders the scene's elements

            // The ArcBall object held by the effect, read before and after the clear to see
            // whether it was replaced.
            object ball = Field(Field(main, "objectArcBallEffect"), "<ArcBall>k__BackingField");
            Mouse(main, "sceneControl1_MouseDown", 100, 100);
            Mouse(main, "sceneControl1_MouseMove", 130, 90);
            Mouse(main, "sceneControl1_MouseUp", 130, 90);
            // A drag of 30 pixels right and 10 up sets turnY to the horizontal 30.
            Assert.Equal(30.0, (double)Field(ball, "turnY"));
            Mouse(main, "sceneControl1_MouseWheel", 0, 0, 120);
            // One wheel notch of 120 takes the scale from the initial 0.06 to 0.048.
            Assert.Equal(0.048f, (float)ball.GetType().GetProperty("Scale").GetValue(ball), 4);

            Click(main, "ClearPointCloud_Click");
            object fresh = Field(Field(main, "objectArcBallEffect"), "<ArcBall>k__BackingField");
            // Clearing replaces the ArcBall, so the turn goes back to 0 and the scale back to
            // 0.06.
            Assert.NotSame(ball, fresh);
            Assert.Equal(0.0, (double)Field(fresh, "turnY"));
            Assert.Equal(0.06f, (float)fresh.GetType().GetProperty("Scale").GetValue(fresh));
        }

        [Fact]
        public void TheMountingAngleAndHeightRotateThePoints()
        {
            Click(main, "button3_Click");       // 点云坐标
            Ctl<CheckBox>(main, "checkBox3").Checked = true;
            object element = Field(main, "rendingPointCloudObj");
            Shot();
            float[,,] drawn = (float[,,])Field(element, "xyzdata");
            // Pixel (10, 55) lies on the still plane, so the next frame has the same point there;
            // its y is compared times 15 on both sides.
            float y = drawn[10, 55, 1] * 15, z = drawn[10, 55, 2];       // a point of the plane, which does not move
            Assert.True(z > 2000);

            Ctl<TextBox>(main, "textBox_Angle").Text = "30";
            Ctl<TextBox>(main, "textBox_hight").Text = "100";
            Click(main, "button1_Click");
            Ctl<CheckBox>(main, "checkBox_ConvertPointCloud").Checked = true;
            Shot();
            double a = 60 * Math.PI / 180;
            // The expected rotation is by 60 degrees, 90 minus the mounting angle of 30, and the
            // height 100 is subtracted from y; both results are compared rounded to whole units.
            Assert.Equal(y * Math.Cos(a) - z * Math.Sin(a) - 100, drawn[10, 55, 1] * 15, 0);
            Assert.Equal(y * Math.Sin(a) + z * Math.Cos(a), drawn[10, 55, 2], 0);
        }

        [Fact]
        public void DistanceViewShowsTheDepthImageAndTheClickedPixelAndSavesIt()
        {
            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            DistanceView view = DistanceView.getInstance();
            Assert.True(Pump(() => view.Visible));
            ushort[] d = Shot();
            PictureBox image = Ctl<PictureBox>(view, "pictureBox1");
            Assert.True(Pump(() => image.Image != null && image.Image.Width == W));
            PictureBox overlay = Ctl<PictureBox>(view, "pictureBox_Draw");
            Image drawn = overlay.Image;
            Assert.True(Pump(() => overlay.Image != drawn));
            // Reading Width of a disposed GDI+ Image throws ArgumentException, which shows the
            // view released the overlay it replaced.
            Assert.Throws<ArgumentException>(() => drawn.Width);       // the overlay it replaced is released

            // a click at the image's right quarter, lower half: pixel (120, 45)
            Mouse(view, "pictureBox_Draw_MouseClick", 120 * image.Width / W + 1, 45 * image.Height / H + 1);
            // The box shows (x,y,distance) for the clicked pixel; the +1 keeps the click inside
            // pixel (120, 45) after scaling from control size to frame size.
            Assert.True(Pump(() => Ctl<TextBox>(view, "textBox2").Text == "(120,45," + At(d, 120, 45) + ")"));

            string file = Path.Combine(dir, "view.bmp");
            // The path is queued before the click, and the saved bitmap must have the frame's W x
            // H size, not the control's.
            typed.Enqueue(file);
            Click(view, "button_save_img_Click");
            using (Bitmap saved = new Bitmap(file))
                Assert.Equal(new Size(W, H), saved.Size);
        }

        [Fact]
        public void GrayscaleModeShowsTheGrayImageInTheDistanceView()
        {
            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            Ctl<RadioButton>(main, "radioButton_2D").Checked = true;
            Click(main, "单步测量ToolStripMenuItem_Click");
            // Waits until the view's current RID is the grayscale one before reading its static
            // Distance buffer.
            Assert.True(Pump(() => Field(DistanceView.getInstance(), "current_rid").Equals(HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE)));
            int[] shown = (int[])Field(typeof(DistanceView), "Distance");
            // the plane's checkers (reflectivity 0.6 / 0.4) show as two gray levels
            Assert.True(shown[5 * W + 5] > shown[5 * W + 25]);
            // Nonzero shows the darker checker still has a gray value and was not blanked.
            Assert.True(shown[5 * W + 25] > 0);
        }

        [Fact]
        public void PlotChartPlotsTheChosenSeriesOverTheWindowAndClearEmptiesIt()
        {
            Ctl<CheckBox>(main, "checkBox1").Checked = true;
            PlotChart plot = PlotChart.getInstance();
            Assert.True(Pump(() => plot.Visible));
            // A window of 10 samples; slots not yet filled stay NaN, so two shots leave two
            // values.
            Ctl<NumericUpDown>(plot, "numericUpDown1").Value = 10;
            Ctl<ComboBox>(plot, "comboBox2").SelectedItem = "Minimum";
            Shot();
            Shot();
            double[] data = Ctl<double[]>(plot, "ChartDataBuffer");
            Assert.Equal(10, data.Length);
            Assert.Equal(new[] { 1.2, 1.2 }, data.Where(v => !double.IsNaN(v)));        // the box, 1.2 m away
            // Two equal samples give a standard deviation shown as 0.000.
            Assert.True(Pump(() => Ctl<TextBox>(plot, "textBox_Standard").Text == "0.000"));

            // Selects pixel (5, 50) by its row-major index for the PixelValue series.
            SharedObjects.MouseClickIndx = 5 + 50 * W;
            Ctl<ComboBox>(plot, "comboBox2").SelectedItem = "PixelValue";
            ushort[] d = Shot();
            // The newest sample is in slot 9 and is the sent distance divided by 1000.
            Assert.Equal(At(d, 5, 50) / 1000.0, Ctl<double[]>(plot, "ChartDataBuffer")[9]);
            Ctl<ComboBox>(plot, "comboBox2").SelectedItem = "PointCloud_Z";
            Shot();
            // The plane's Z at that pixel lies beyond 2, since the plane is more than 2000 away.
            Assert.True(Ctl<double[]>(plot, "ChartDataBuffer")[9] > 2);

            Chart chart = Ctl<Chart>(plot, "DistanceChart");
            Assert.True(Pump(() => chart.Series[0].Points.Count == 10 && chart.Series[0].Points[9].YValues[0] > 2));
            double[] now = Ctl<double[]>(plot, "ChartDataBuffer");
            // The text must be GetStandardDeviation of the current buffer, formatted to three
            // decimals.
            Assert.True(Pump(() => Ctl<TextBox>(plot, "textBox_Standard").Text == Util.getInstance().GetStandardDeviation(now).ToString("F3")));

            Ctl<Button>(plot, "ClearPolt").PerformClick();
            // Clearing sets every plotted point to NaN while keeping the points themselves.
            Assert.True(Pump(() => chart.Series[0].Points.All(p => double.IsNaN(p.YValues[0]))));
        }

        [Fact]
        public void TheCamerasBoxIsListedAsAnObstacleWithinTheValidRange()
        {
            Ctl<CheckBox>(main, "checkBox6").Checked = true;       // 膨胀腐蚀
            // One checkbox turns on both dilation and erosion.
            Assert.True(g.DilatationEnable && g.ErosionEnable);
            Ctl<CheckBox>(main, "checkBox4").Checked = true;
            Ctl<CheckBox>(main, "checkBox2").Checked = true;       // the distance view then shows the obstacles' pixels only
            ObstacleForm obstacles = ObstacleForm.getInstance();
            Assert.True(Pump(() => obstacles.Visible));
            Func<string> found = () => Ctl<TextBox>(main, "textBox_obstale").Text;
            Func<int> shown = () => ((int[])Field(typeof(DistanceView), "Distance")).Count(v => v > 0);
            Shot();
            ushort[] d = Shot();     // the form lists what the main window found on the frame before
            Assert.True(Pump(() => found() == "1"));
            // 24 x 18 = 432 pixels, every pixel of the box and nothing else.
            Assert.Equal(24 * 18, shown());      // the whole box
            TextBox avg = Ctl<TextBox>(obstacles, "textBox_avg1");
            // Pixels nearer than 1500 belong to the box, so their mean is the box's average
            // distance.
            double box = d.Where(v => v < 1500).Average(v => v);
            Assert.True(Pump(() => Math.Abs(int.Parse(avg.Text) - box) < 20));
            // its nearest point is a point of the box, and the box spans many rows
            string[] min = Ctl<TextBox>(obstacles, "textBox_min1").Text.Trim('(', ')').Split(',');
            // The reported minimum lies between the frame's nearest value less a 20 margin and the
            // box mean.
            Assert.InRange(int.Parse(min[2]), d.Min() - 20, box);
            Assert.NotEqual(Ctl<TextBox>(obstacles, "textBox_upper1").Text, Ctl<TextBox>(obstacles, "textBox_under1").Text);

            // A minimum distance of 1300 excludes the box at about 1200, so the form shows an
            // average of 0.
            Ctl<NumericUpDown>(obstacles, "numericUpDown_DistMin").Value = 1300;
            Shot();
            Assert.True(Pump(() => avg.Text == "0"));
            Ctl<NumericUpDown>(obstacles, "numericUpDown_DistMin").Value = 0;

            // 500 is above the box's 432 pixels, so the connected-pixel threshold removes it.
            Ctl<NumericUpDown>(main, "numericUpDown_connected_pix_num_thre").Value = 500;
            Shot();
            Assert.True(Pump(() => found() == "0"));
            Ctl<NumericUpDown>(main, "numericUpDown_connected_pix_num_thre").Value = 10;

            // a threshold offset below the local means keeps only what is far nearer than its surroundings
            Ctl<NumericUpDown>(main, "numericUpDown1").Value = -1500;
            Shot();
            // The result may be empty but must be smaller than the whole 432-pixel box.
            Assert.InRange(shown(), 0, 24 * 18 - 1);
            Ctl<NumericUpDown>(main, "numericUpDown1").Value = 0;
        }

        [Fact]
        public void ClosingAViewItselfUnchecksItsBoxAndLeavesNoHiddenViewListening()
        {
            // Counts entries in the device's observerList whose observer is a DistanceView or a
            // PlotChart.
            Func<int> listening = () => ((System.Collections.IEnumerable)Field((object)g.deviceObj, "observerList")).Cast<object>()
                .Count(o => Field(o, "observer") is DistanceView || Field(o, "observer") is PlotChart);
            int before = listening();
            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            Ctl<CheckBox>(main, "checkBox1").Checked = true;
            // Checking each box registers exactly one more observer.
            Assert.Equal(before + 2, listening());
            DistanceView.getInstance().Close();      // the views' own close buttons
            PlotChart.getInstance().Close();
            Assert.True(Pump(() => !Ctl<CheckBox>(main, "checkBox2").Checked && !Ctl<CheckBox>(main, "checkBox1").Checked));
            // Closing a view removes its observer again, back to the count before the boxes were
            // checked.
            Assert.Equal(before, listening());
        }

        [Fact]
        public void EdgeAndDistanceFiltersChangeTheFramesTheViewsGet()
        {
            Ctl<CheckBox>(main, "checkBox2").Checked = true;
            int[] Shown() { return (int[])Field(typeof(DistanceView), "Distance"); }
            ushort[] d = Shot();
            // With no filter the view shows the sent frame exactly, value for value.
            Assert.Equal(d.Select(v => (int)v), Shown());

            Click(main, "边缘滤波使能ToolStripMenuItem_Click");
            Assert.True(g.EdgeDetectionEnable);
            d = Shot();
            int changed = Enumerable.Range(0, W * H).Count(i => Shown()[i] != d[i]);
            // Some pixels must change, but no more than 500, which the box's edges stay within.
            Assert.InRange(changed, 1, 500);        // the box's edges only
            // Clicked again to turn the edge filter off before the distance filter is tested.
            Click(main, "边缘滤波使能ToolStripMenuItem_Click");

            // moving average and median over three frames: the box, moving 3 pixels a frame, keeps only what two frames share
            Click(main, "距离滤波ToolStripMenuItem_Click");
            Assert.True(SharedObjects.DistanceFilterEnbale);
            Shot();
            Shot();
            // Three shots fill the three-frame window, so the last one is filtered together with
            // the two before it.
            d = Shot();
            int[] shown = Shown();
            int near = Enumerable.Range(0, W * H).Count(i => d[i] < 1500);
            // Fewer near pixels than in the latest frame alone, but at least one.
            Assert.InRange(Enumerable.Range(0, W * H).Count(i => shown[i] < 1500), 1, near - 1);
        }
    }
}
