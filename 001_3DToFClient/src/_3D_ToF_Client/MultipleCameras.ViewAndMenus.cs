/*
 * Implements the multi-camera window's UI handlers: connection teardown, single-shot mode, a timer
 * that refreshes images and readouts, a SharpGL scene whose two arc-ball effects follow mouse
 * drags, in-place mirroring of depth buffers, mapping clicks to pixels, attitude reading and menu
 * actions. The handlers share devList, the deviceInfo array, ConnectNumber, the start flags and
 * the MouseClick fields. Disconnect, factory restore and firmware update run one teardown: stop
 * each device with MinOfRunModeType, disconnect, clear devList and reallocate every deviceInfo
 * buffer. Rebuilding the scene must go in this order: clear children, set the camera, call
 * InitElements, then set the arc-ball scales.
 */
using Microsoft.VisualBasic.Devices;
using SharpGL.SceneGraph; //界面渲染库文件引用，可通过NuGet引入
using SharpGL.SceneGraph.Cameras;
using SharpGL.SceneGraph.Core;
using SharpGL.SceneGraph.Effects;
using SharpGL.SceneGraph.Primitives;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms; //界面Form控件库文件引用
using Utils;

namespace _3D_ToF_Client
{
  public partial class MultipleCameras : Form, InterfaceObserver
  {
    //退出连接
    private void button_DisConnecct_Click(object sender, EventArgs e)
    {
      // When nothing was started, the handler returns at once and no buffer or scene state is
      // reset.
      if (!isStart)
        return;
      foreach (AbstractDeviceClass dev in this.devList)
      {
        // Every entry of devList is cast to HE201DeviceClass; an entry of any other type throws
        // InvalidCastException here.
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
        heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
        dev.disconnect();
      }
      // The list is cleared after the loop, because clearing it while the foreach enumerates it
      // would throw.
      this.devList.Clear();

      isStartFlag = false;
      // The start button goes back to its localized "start" text and orange colour, as in every
      // other handler that stops streaming.
      this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
      this.button9.BackColor = Color.Orange;
      isStart = false;

      this.comboBox_DeviceID.Items.Clear();
      this.comboBox_DeviceID.Text = "";
      this.textBox4.Text = "";
      this.textBox5.Text = "";
      // The timer writes ConnectNumber into textBox6, so "0" here matches the count reset below.
      this.textBox6.Text = "0";

      //释放缓存内存
      for (int deviceIndx = 0; deviceIndx < deviceInfo.Length; ++deviceIndx)
      {
        // The loop runs over the whole deviceInfo array, not just ConnectNumber entries, so every
        // slot is reset.
        deviceInfo[deviceIndx].DistanceBitmap = null;
        deviceInfo[deviceIndx].point_cloud_data = new MainForm.PointCloudDataTypeDef();
        // Fresh FRAMESIZE arrays, not null, keep the timer's point_data and DistanceBuff lookups
        // valid after a disconnect.
        deviceInfo[deviceIndx].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];

        //用于偏移参数保存
        deviceInfo[deviceIndx].MoveXYZ.x = deviceInfo[deviceIndx].MoveXYZ.y = deviceInfo[deviceIndx].MoveXYZ.z = 0.0f;
        deviceInfo[deviceIndx].angle_x = deviceInfo[deviceIndx].angle_y = deviceInfo[deviceIndx].angle_z = 0.0;
        deviceInfo[deviceIndx].DistanceBuff = new int[SharedObjects.FRAMESIZE];
      }

      //释放内存
      ConnectNumber = 0;
      this.status = 0;
      // Reallocated at width*2 by height*2 by 3 floats, the same doubled size InitElements gives
      // the rendering element.
      this.pointClouds = new float[width * 2, height * 2, 3];
      //初始化3D场景
      Scene scene = this.sceneControl1.Scene;
      LookAtCamera camera = this.GetCamera();
      // Clearing the children drops the old Root and axis folders and the old point-cloud element;
      // InitElements adds new ones.
      scene.SceneContainer.Children.Clear();
      scene.RenderBoundingVolumes = false;
      camera.Near = near;
      camera.Far = far;
      // The camera sits at z = -5 looking at the origin with -Y as up, so image rows grow downward
      // on screen.
      camera.Position = new Vertex(0.0f, 0.0f, -5f);
      camera.Target = new Vertex(0.0f, 0.0f, 0.0f);
      camera.UpVector = new Vertex(0.0f, -1f, 0.0f);
      this.InitElements(scene);
      // The scales are set after InitElements because that call replaces both effect objects;
      // setting them earlier would touch the discarded ones.
      this.objectArcBallEffect.ArcBall.Scale = 0.06f;
      this.axisArcBallEffect.ArcBall.SetTranslate(0.0, 0.0, 0.0);
      this.axisArcBallEffect.ArcBall.Scale = 0.0f;
      MessageBox.Show("已断开连接");
    }

    //设置单帧显示
    private void button_single_Click(object sender, EventArgs e)
    {
      // isStart is not checked; with an empty devList the loop does nothing and only the button
      // changes.
      isStartFlag = false;
      this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
      this.button9.BackColor = Color.Orange;
      foreach (AbstractDeviceClass dev in this.devList)
      {
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
        heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
      }
    }

    //帧率求取
    private void fps_cal()
    {
      // Worked example: 45 frames counted over 1500 ms gives 45 / 1.5 = 30 fps.
      DateTime now = DateTime.Now;
      TimeSpan timeSpan = now.Subtract(this.last_time);
      // Within the first second nothing changes, so FrameRateCnt keeps adding up until more than
      // 1000 ms have passed.
      if (timeSpan.TotalMilliseconds <= 1000.0)
        return;
      
      MainForm.fps = (double) this.FrameRateCnt / (timeSpan.TotalMilliseconds / 1000.0);
      // The counter and the timestamp are reset together so that each window is measured on its
      // own.
      this.FrameRateCnt = 0U;
      this.last_time = now;
    }

    //定时显示
    private void timer_updateUI_Tick(object sender, EventArgs e)
    {
      //显示图片
      this.pictureBox10.Image = M_DistanceBitmap;
      // Slots 0 to 3 go to pictureBox1, 3, 5 and 7, so deviceInfo must hold at least four entries
      // or this throws.
      this.pictureBox1.Image = deviceInfo[0].DistanceBitmap;
      this.pictureBox3.Image = deviceInfo[1].DistanceBitmap;
      this.pictureBox5.Image = deviceInfo[2].DistanceBitmap;
      this.pictureBox7.Image = deviceInfo[3].DistanceBitmap;

      //显示鼠标选取点的距离、坐标
      if (MouseClickDeviceIndx < ConnectNumber && deviceInfo[MouseClickDeviceIndx].point_cloud_data.point_data != null)
      {
        // The guard limits the readout to connected slots; MouseClickIndx comes from the click
        // handlers below and is a row-major index into the frame.
        this.textBox_XYZ.Text = "(" + ((int) deviceInfo[MouseClickDeviceIndx].point_cloud_data.point_data[MouseClickIndx].x).ToString() + "," + ((int) deviceInfo[MouseClickDeviceIndx].point_cloud_data.point_data[MouseClickIndx].y).ToString() + "," + ((int) deviceInfo[MouseClickDeviceIndx].point_cloud_data.point_data[MouseClickIndx].z).ToString() + ")";
        // Shows pixel column, row and the raw distance value from that device's DistanceBuff.
        this.textBox2.Text = "(" + MouseClickX.ToString() + "," + MouseClickY.ToString() + "," + deviceInfo[MouseClickDeviceIndx].DistanceBuff[MouseClickIndx].ToString() + ")";
      }

      //统计帧率数
      this.textBox6.Text = ConnectNumber.ToString();
      this.textBox_dist.Text = this.DistAvg.ToString();
      this.textBox_Sat.Text = this.SatCnt.ToString();
      // fps_cal runs before textBox1 is filled, so the value shown is the latest computed.
      this.fps_cal();
      this.textBox1.Text = MainForm.fps.ToString("F4");
    }

    //关闭窗口，退出连接
    private void MultipleCameras_FormClosing(object sender, FormClosingEventArgs e)
    {
      // On close the devices are stopped and disconnected, but devList and the buffers are left as
      // they are.
      if (!isStart)
        return;
      foreach (AbstractDeviceClass dev in this.devList)
      {
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
        heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
        dev.disconnect();
      }
    }

    //初始化场景
    private void InitElements(Scene scene)
    {
      // The Root folder carries the object arc-ball; the point-cloud element is nested under it
      // and rotates with it.
      var sceneContainer = new SharpGL.SceneGraph.Primitives.Folder()
      {
        Name = "Root"
      };
      scene.SceneContainer.AddChild(sceneContainer);
      LookAtCamera camera = this.GetCamera();
      // The arc-ball starts from the current camera pose, so callers must set the camera before
      // calling InitElements.
      this.objectArcBallEffect = new ArcBallEffect((double) camera.Position.X, (double) camera.Position.Y, (double) camera.Position.Z, (double) camera.Target.X, (double) camera.Target.Y, (double) camera.Target.Z, (double) camera.UpVector.X, (double) camera.UpVector.Y, (double) camera.UpVector.Z);
      sceneContainer.AddEffect(objectArcBallEffect);
      var axis_container = new SharpGL.SceneGraph.Primitives.Folder()
      {
        Name = "axis root"
      };
      // The axis folder is a sibling of Root with its own arc-ball, so it can be turned and scaled
      // apart from the cloud.
      scene.SceneContainer.AddChild(axis_container);
      this.axisArcBallEffect = new ArcBallEffect((double) camera.Position.X, (double) camera.Position.Y, (double) camera.Position.Z, (double) camera.Target.X, (double) camera.Target.Y, (double) camera.Target.Z, (double) camera.UpVector.X, (double) camera.UpVector.Y, (double) camera.UpVector.Z);
      axis_container.AddEffect(this.axisArcBallEffect);
      this.InitRendingPointCloudElem(width * 2, height * 2, sceneContainer);
    }

    private LookAtCamera GetCamera()
    {
      // The as cast yields null if the scene camera is not a LookAtCamera, and every caller
      // dereferences the result.
      return this.sceneControl1.Scene.CurrentCamera as LookAtCamera;
    }

    //初始化绘制对象
    private void InitRendingPointCloudElem(int width, int height, SceneElement parent)
    {
      var folder = new SharpGL.SceneGraph.Primitives.Folder()
      {
        Name = "Frame"
      };
      parent.AddChild(folder);
      // Each call makes a new element and replaces the field; the old one leaves the scene only
      // through the preceding Children.Clear.
      this.rendingPointCloudObj = new RendingPointCloudElem(width, height);
      folder.AddChild(this.rendingPointCloudObj);
    }

    //清除点云
    private void ClearPointCloud_Click(object sender, EventArgs e)
    {
      // The same scene rebuild as on disconnect, but the devices stay connected and their buffers
      // are kept.
      Scene scene = this.sceneControl1.Scene;
      LookAtCamera camera = this.GetCamera();
      scene.SceneContainer.Children.Clear();
      scene.RenderBoundingVolumes = false;
      camera.Near = near;
      camera.Far = far;
      camera.Position = new Vertex(0.0f, 0.0f, -5f);
      camera.Target = new Vertex(0.0f, 0.0f, 0.0f);
      camera.UpVector = new Vertex(0.0f, -1f, 0.0f);
      this.InitElements(scene);
      this.objectArcBallEffect.ArcBall.Scale = 0.06f;
      this.axisArcBallEffect.ArcBall.SetTranslate(0.0, 0.0, 0.0);
      this.axisArcBallEffect.ArcBall.Scale = 0.0f;
    }

    //标记当前坐标轴旋转位置
    private void sceneControl1_MouseDown(object sender, MouseEventArgs e)
    {
      this.mouseDownFlag = true;
      // The bounds are refreshed on every press, so a resized control still maps drags correctly.
      this.objectArcBallEffect.ArcBall.SetBounds(this.sceneControl1.Width, this.sceneControl1.Height);
      // Only the object arc-ball gets MouseDown; the axis arc-ball gets only MouseMove and
      // MouseUp.
      this.objectArcBallEffect.ArcBall.MouseDown(e.X, e.Y);
    }

    //检测鼠标移动时坐标轴旋转的变化
    private void sceneControl1_MouseMove(object sender, MouseEventArgs e)
    {
      // Moves without a pressed button are ignored, so hovering does not rotate anything.
      if (!this.mouseDownFlag)
        return;
      this.objectArcBallEffect.ArcBall.MouseMove(e.X, e.Y);
      this.axisArcBallEffect.ArcBall.MouseMove(e.X, e.Y);
    }

    private void sceneControl1_MouseUp(object sender, MouseEventArgs e)
    {
      this.mouseDownFlag = false;
      this.objectArcBallEffect.ArcBall.MouseUp(e.X, e.Y);
      this.axisArcBallEffect.ArcBall.MouseUp(e.X, e.Y);
    }

    private void sceneControl1_MouseWheel(object sender, MouseEventArgs e)
    {
      // Worked example: a wheel delta of 120 lowers the scale by 0.012, taking 0.06 to 0.048; a
      // negative delta enlarges it.
      this.objectArcBallEffect.ArcBall.Scale -= (float) e.Delta * 0.0001f;
      // The lower bound of 0.014 keeps the cloud from shrinking to nothing. Above 0.1 the scale is
      // set to the value of near.
      if ((double) this.objectArcBallEffect.ArcBall.Scale < 0.014f)
        this.objectArcBallEffect.ArcBall.Scale = 0.014f;
      else if ((double) this.objectArcBallEffect.ArcBall.Scale > 0.1)
      {
        this.objectArcBallEffect.ArcBall.Scale = near;
      }
    }

    private void sceneControl1_OpenGLInitialized(object sender, EventArgs e)
    {
      // This runs once the OpenGL context exists and builds the first scene with the same steps as
      // ClearPointCloud_Click.
      Scene scene = this.sceneControl1.Scene;
      scene.SceneContainer.Children.Clear();
      scene.RenderBoundingVolumes = false;
      LookAtCamera camera = this.GetCamera();
      camera.Near = near;
      camera.Far = far;
      camera.Position = new Vertex(0.0f, 0.0f, -5f);
      camera.Target = new Vertex(0.0f, 0.0f, 0.0f);
      camera.UpVector = new Vertex(0.0f, -1f, 0.0f);
      this.InitElements(scene);
      this.objectArcBallEffect.ArcBall.Scale = 0.06f;
      this.axisArcBallEffect.ArcBall.SetTranslate(0.0, 0.0, 0.0);
      this.axisArcBallEffect.ArcBall.Scale = 0.0f;
    }

    private void comboBox_DeviceID_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The combo text is matched against each connected serial; with no match, isDeviceIndx and
      // the text boxes keep their old values, and with duplicates the last match wins.
      for (int index = 0; index < ConnectNumber; ++index)
      {
        if (this.comboBox_DeviceID.Text == deviceInfo[index].SerialNO)
        {
          isDeviceIndx = (byte)index;
          this.textBox4.Text= deviceInfo[index].version;
          this.textBox5.Text = deviceInfo[index].portName;
          this.comboBox_Mirror.Text = deviceInfo[index].mirrorType.ToString();
          this.textBox_Attitude.Text = "(" + deviceInfo[index].angle_x.ToString() + "," + deviceInfo[index].angle_y.ToString() + "," + deviceInfo[index].angle_z.ToString() + ")";
        }
      }
    }

    //UI UP
    private void MultipleCameras_SizeChanged(object sender, EventArgs e)
    {
      // The asc helper rescales the child controls to the new form size.
      this.asc.controlAutoSize((Control) this);
    }

    //点云处理-镜像
    private void DistanceMirror(int[] Distance, MultipleCameras.MirrorTypeDef type)
    {
        // Works in place on a row-major buffer of width*height values, index col + row * width.
        int temp = 0;
        switch (type)
        {
            case MultipleCameras.MirrorTypeDef.MIRROR_HORIZONTAL://水平镜像
                // Worked example for width 4: row 0 swaps columns 0 and 3, then 1 and 2; with an
                // odd width the middle column stays put.
                for (int row = 0; row < height; ++row)
                {
                    for (int col = 0; col < width / 2; ++col)
                    {
                        temp = Distance[col + row * width];
                        Distance[col + row * width] = Distance[width - col - 1 + row * width];
                        Distance[width - col - 1 + row * width] = temp;
                    }
                }
                break;
            case MultipleCameras.MirrorTypeDef.MIRROR_VERTICLA://垂直镜像
                // Only the top half of the rows is walked, each swapped with its partner counted
                // from the bottom; with an odd height the middle row stays put.
                for (int row = 0; row < height / 2; ++row)
                {
                    for (int col = 0; col < width; ++col)
                    {
                        temp = Distance[col + row * width];
                        Distance[col + row * width] = Distance[col + (height - row - 1) * width];
                        Distance[col + (height - row - 1) * width] = temp;
                    }
                }
                break;
            case MultipleCameras.MirrorTypeDef.MIRROR_HORIZONTAL_VERTICLA://垂直水平镜像
                // Reversing the whole buffer swaps index 0 with the last and so on, which equals a
                // horizontal plus a vertical mirror.
                for (int index = 0; index < height * width / 2; ++index)
                {
                    temp = Distance[index];
                    Distance[index] = Distance[height * width - 1 - index];
                    Distance[height * width - 1 - index] = temp;
                }
                break;
            case MultipleCameras.MirrorTypeDef.MIRROR_DISABLE://无镜像
                break;
        }
    }

    //UI Options Display
    private void comboBox_Mirror_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Text that matches no case leaves the default MIRROR_DISABLE.
      MultipleCameras.MirrorTypeDef mirrorType = MultipleCameras.MirrorTypeDef.MIRROR_DISABLE;
      switch (this.comboBox_Mirror.Text)
      {
        case "MIRROR_HORIZONTAL":
          mirrorType = MultipleCameras.MirrorTypeDef.MIRROR_HORIZONTAL;
          break;
        case "MIRROR_VERTICLA":
          mirrorType = MultipleCameras.MirrorTypeDef.MIRROR_VERTICLA;
          break;
        case "MIRROR_HORIZONTAL_VERTICLA":
          mirrorType = MultipleCameras.MirrorTypeDef.MIRROR_HORIZONTAL_VERTICLA;
          break;
        case "MIRROR_DISABLE":
          mirrorType = MultipleCameras.MirrorTypeDef.MIRROR_DISABLE;
          break;
      }
      // Only the slot whose serial equals the device combo text gets the new type; with no match
      // nothing is stored.
      for (int index = 0; index < ConnectNumber; ++index)
      {
        if (this.comboBox_DeviceID.Text == deviceInfo[index].SerialNO)
        {
          deviceInfo[index].mirrorType = mirrorType;
        }
      }
    }

    //UI Display
    private void pictureBox_Draw_MouseClick(object sender, MouseEventArgs e)
    {
      // Integer scaling maps control pixels to image pixels; e.g. with width 320 and a box 640
      // wide, e.X = 101 gives 101 * 320 / 640 = 50.
      MouseClickX = e.X * width / this.pictureBox_Draw.Width;
      MouseClickY = e.Y * height / this.pictureBox_Draw.Height;
      // Row-major, the same layout DistanceBuff and point_data use, so the timer can index them
      // directly.
      MouseClickIndx = MouseClickX + MouseClickY * width;
      // pictureBox_Draw and pictureBox1 both select device 0; boxes 2 and 3 select 1, 4 and 5
      // select 2, and 6 and 7 select 3.
      MouseClickDeviceIndx = 0;
    }

    //UI Display
    private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox1.Width;
      MouseClickY = e.Y * height / this.pictureBox1.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 0;
    }

    //UI Display
    private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox2.Width;
      MouseClickY = e.Y * height / this.pictureBox2.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 1;
    }

    //UI Display
    private void pictureBox3_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox3.Width;
      MouseClickY = e.Y * height / this.pictureBox3.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 1;
    }

    //UI Display
    private void pictureBox4_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox4.Width;
      MouseClickY = e.Y * height / this.pictureBox4.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 2;
    }

    //UI Display
    private void pictureBox5_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox5.Width;
      MouseClickY = e.Y * height / this.pictureBox5.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 2;
    }

    //UI Display
    private void pictureBox6_MouseClick(object sender, MouseEventArgs e)
    {
      MouseClickX = e.X * width / this.pictureBox6.Width;
      MouseClickY = e.Y * height / this.pictureBox6.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 3;
    }

    //UI Display
    private void pictureBox7_MouseClick(object sender, MouseEventArgs e)
    {
      //UI
      MouseClickX = e.X * width / this.pictureBox7.Width;
      MouseClickY = e.Y * height / this.pictureBox7.Height;
      MouseClickIndx = MouseClickX + MouseClickY * width;
      MouseClickDeviceIndx = 3;

      //Hardware information
      if (this.devList.Count > 3)
        this.g_params.deviceObj = this.devList[3];
      SharedObjects.MouseClickIndx = MouseClickIndx;
    }

    //UI Display
    private void button4_Click(object sender, EventArgs e)
    {
      // The three flags are switched together; the button text names the view the next click will
      // switch to.
      if (!isConverFlag)
      {
        isConverFlag = true;
        isPointCloudConvert = true;
        isMovePointCloudXYZ = true;
        this.button4.Text = "深度图显示";
      }
      else
      {
        isConverFlag = false;
        isPointCloudConvert = false;
        isMovePointCloudXYZ = false;
        this.button4.Text = "点云图显示";
      }
    }

    //姿态检测
    private void button5_Click(object sender, EventArgs e)
    {
      if (MessageBox.Show("姿态获取时需保证支架水平放置，请确认", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        return;
      // MessageBoxTimeoutA shows a note that closes by itself after 2000 ms.
      MessageBoxTimeoutA((IntPtr) 0, "姿态获取中请耐心等待，2秒后自动关闭", "消息框", 0, 0, 2000);
      // Every connected device is self-tested before any is read; the first failure or non-zero
      // error code ends the whole handler.
      for (int index = 0; index < ConnectNumber; ++index)
      {
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) this.devList[index];
        HE201DeviceClass.AttitudeSensorErrorTypeDef attitude_sensor_error;
        if (!heDeviceClass.AttitudeSensorSelfTest(out attitude_sensor_error))
        {
          MessageBox.Show("姿态自检失败");
          return;
        }
        else if (attitude_sensor_error != HE201DeviceClass.AttitudeSensorErrorTypeDef.AS_ERROR_NONE)
        {
          MessageBox.Show("Error:" + attitude_sensor_error.ToString());
          return;
        }
      }
      for (int index = 0; index < ConnectNumber; ++index)
      {
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) this.devList[index];
        // The array is replaced by the out argument; five readings are taken 30 ms apart and only
        // the last is kept.
        double[] angle = new double[5];
        for (int reading = 0; reading < 5; ++reading)
        {
          if (!heDeviceClass.GetSensorAttitude(out angle))
          {
            MessageBox.Show("获取姿态失败");
            return;
          }
          else
            Thread.Sleep(30);
        }
        deviceInfo[index].angle_x = angle[0];
        deviceInfo[index].angle_y = angle[1];
        // The z angle is stored as 90 minus the reading; x and y are stored as read.
        deviceInfo[index].angle_z = 90.0 - angle[2];
      }
      // Only device 0's attitude is shown; other devices show theirs when chosen in the device
      // combo.
      this.textBox_Attitude.Text = "(" + deviceInfo[0].angle_x.ToString() + "," + deviceInfo[0].angle_y.ToString() + "," + deviceInfo[0].angle_z.ToString() + ")";
      MessageBox.Show("姿态获取成功\n");
    }

    private void 系统错误ToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void toolStripMenuItem7_Click(object sender, EventArgs e)
    {
    }

    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Shown modally and centered on this window.
      About about = new About();
      about.StartPosition = FormStartPosition.CenterParent;
      about.ShowDialog((IWin32Window) this);
    }

    private void 固件升级ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The user is asked first; the updater is launched only when devices are started, after the
      // full teardown below.
      if (MessageBox.Show("将断开所有连接设备，是否继续？", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
        return; //不升级固件

      if (!isStart)
          return; //设备未启动不进行固件升级

      foreach (AbstractDeviceClass dev in this.devList)
      {
        HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
        heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
        
        dev.disconnect();
      }
      this.devList.Clear();

      isStartFlag = false;
      this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
      this.button9.BackColor = Color.Orange;
      isStart = false;

      this.comboBox_DeviceID.Items.Clear();
      this.comboBox_DeviceID.Text = "";
      this.textBox4.Text = "";
      this.textBox5.Text = "";
      this.textBox6.Text = "0";

      //释放缓存内存
      for (int deviceIndx = 0; deviceIndx < deviceInfo.Length; ++deviceIndx)
      {
        deviceInfo[deviceIndx].DistanceBitmap = null;

        deviceInfo[deviceIndx].point_cloud_data = new MainForm.PointCloudDataTypeDef();
        deviceInfo[deviceIndx].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];

        deviceInfo[deviceIndx].MoveXYZ.x = deviceInfo[deviceIndx].MoveXYZ.y = deviceInfo[deviceIndx].MoveXYZ.z = 0.0f;
        deviceInfo[deviceIndx].angle_x = deviceInfo[deviceIndx].angle_y = deviceInfo[deviceIndx].angle_z = 0.0;
        deviceInfo[deviceIndx].DistanceBuff = new int[SharedObjects.FRAMESIZE];
      }

      ConnectNumber = 0;
      this.status = 0;
      this.pointClouds = new float[width * 2, height * 2, 3];

      // The Process object is kept between calls: the first call creates and starts it, and later
      // calls start it again only once it has exited.
      if (UpDateFirmware == null)
      {
        UpDateFirmware = new Process();
        UpDateFirmware.StartInfo.FileName = "RALTERIX-3D160-Update.exe";
        UpDateFirmware.Start();
      }
      else
      {
        if (UpDateFirmware.HasExited)
          UpDateFirmware.Start();
      }

      UpDateFirmware.StartInfo.WindowStyle = ProcessWindowStyle.Normal;     
    }

    private void 设备信息ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The result of the OKCancel box is not used; both buttons just close it.
      if (!isStart)
      {
        MessageBox.Show("请先连接设备", "提示", MessageBoxButtons.OKCancel);
      }
      else
      {
        isStartFlag = false;
        this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
        this.button9.BackColor = Color.Orange;
        
        // The loop below stops every connected device and looks up the combo text's position in
        // the serial list.
        int selectedIndex = 0;
        // Every device is stopped, not only the selected one. The list holds the serials in
        // connect order, as devList does. If no serial matches the combo text, device 0 is used.
        for (int index = 0; index < ConnectNumber; ++index)
        {
          var heDeviceClass = (HE201DeviceClass) this.devList[index];
          heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
          if (this.comboBox_DeviceID.Items.IndexOf(this.comboBox_DeviceID.Text) == index)
              selectedIndex = index;
        }

        this.g_params.deviceObj = this.devList[selectedIndex];
        // HardwareInfo is fetched through getInstance and shown with the device object set above.
        var hardwareInfo = HardwareInfo.getInstance();
        hardwareInfo.Show();
      }
    }

    private void saveToUserProfileToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!isStart)
      {
        MessageBox.Show(this.g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), this.g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
      }
      else
      {
        if (MessageBox.Show("是否保存到用户配置?", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
          return;
        isStartFlag = false;
        this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
        this.button9.BackColor = Color.Orange;
        // index walks deviceInfo alongside devList so a failure message can show that device's
        // serial.
        int index = 0;
        foreach (AbstractDeviceClass dev in this.devList)
        {
          HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
          heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
          // The first failure ends the loop: devices before it have already saved, and later ones
          // are not tried.
          if (!heDeviceClass.ProfileSaveToCurrent())
          {
            MessageBox.Show(deviceInfo[index].SerialNO + "  设置失败", "提示", MessageBoxButtons.OK);
            return;
          }
          ++index;
        }
        MessageBoxTimeoutA((IntPtr) 0, "已保存到用户配置，1秒后自动关闭", "消息框", 0, 0, 1000);
      }
    }

    private void 边缘滤波使能ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The menu check mark and g_params.EdgeDetectionEnable are flipped together so they always
      // match.
      if (this.边缘滤波使能ToolStripMenuItem.Checked)
      {
        this.边缘滤波使能ToolStripMenuItem.Checked = false;
        this.g_params.EdgeDetectionEnable = false;
      }
      else
      {
        this.边缘滤波使能ToolStripMenuItem.Checked = true;
        this.g_params.EdgeDetectionEnable = true;
      }
    }

    private void retoreFactoryProfileToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (!isStart)
      {
        MessageBox.Show(this.g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"), this.g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
      }
      else
      {
        if (MessageBox.Show("是否恢复出厂设置?", "提示", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
          return;
        isStartFlag = false;
        this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
        this.button9.BackColor = Color.Orange;
        int index = 0;
        foreach (AbstractDeviceClass dev in this.devList)
        {
          HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
          heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
          // As with saving, the first failing device stops the loop and leaves the rest untouched.
          if (!heDeviceClass.ProfileRestoreFactory())
          {
            MessageBox.Show(deviceInfo[index].SerialNO + "  设置失败", "提示", MessageBoxButtons.OK);
            return;
          }
          ++index;
        }
        // After the auto-closing note, the same teardown and scene rebuild as the disconnect
        // button follow, without its final message.
        MessageBoxTimeoutA((IntPtr) 0, "已恢复出厂设置，1秒后关闭并自动断开连接", "消息框", 0, 0, 1000);

        //退出
        foreach (AbstractDeviceClass dev in this.devList)
        {
          // Each device is put into MinOfRunModeType again before disconnecting, matching the
          // disconnect button's order.
          HE201DeviceClass heDeviceClass = (HE201DeviceClass) dev;
          heDeviceClass.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
          dev.disconnect();
        }
        this.devList.Clear();

        isStartFlag = false;
        this.button9.Text = this.g_params.getLocalizationString("KEY_MAIN_START");
        this.button9.BackColor = Color.Orange;
        isStart = false;

        this.comboBox_DeviceID.Items.Clear();
        this.comboBox_DeviceID.Text = "";
        this.textBox4.Text = "";
        this.textBox5.Text = "";
        this.textBox6.Text = "0";

        //释放缓存内存
        for (int deviceIndx = 0; deviceIndx < deviceInfo.Length; ++deviceIndx)
        {
          deviceInfo[deviceIndx].DistanceBitmap = null;
          deviceInfo[deviceIndx].point_cloud_data = new MainForm.PointCloudDataTypeDef();
          deviceInfo[deviceIndx].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];

          //用于偏移参数保存
          deviceInfo[deviceIndx].MoveXYZ.x = deviceInfo[deviceIndx].MoveXYZ.y = deviceInfo[deviceIndx].MoveXYZ.z = 0.0f;
          deviceInfo[deviceIndx].angle_x = deviceInfo[deviceIndx].angle_y = deviceInfo[deviceIndx].angle_z = 0.0;
          deviceInfo[deviceIndx].DistanceBuff = new int[SharedObjects.FRAMESIZE];
        }

        //释放内存
        ConnectNumber = 0;
        this.status = 0;
        this.pointClouds = new float[width * 2, height * 2, 3];
        //初始化3D场景
        Scene scene = this.sceneControl1.Scene;
        LookAtCamera camera = this.GetCamera();
        scene.SceneContainer.Children.Clear();
        scene.RenderBoundingVolumes = false;
        camera.Near = near;
        camera.Far = far;
        camera.Position = new Vertex(0.0f, 0.0f, -5f);
        camera.Target = new Vertex(0.0f, 0.0f, 0.0f);
        camera.UpVector = new Vertex(0.0f, -1f, 0.0f);
        this.InitElements(scene);
        this.objectArcBallEffect.ArcBall.Scale = 0.06f;
        this.axisArcBallEffect.ArcBall.SetTranslate(0.0, 0.0, 0.0);
        this.axisArcBallEffect.ArcBall.Scale = 0.0f;
      }
    }
  }
}
