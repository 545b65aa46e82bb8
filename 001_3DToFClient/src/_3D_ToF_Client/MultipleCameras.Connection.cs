/*
 * Connects several 3D ToF cameras through the UART ports or Ethernet servers listed in the shared
 * settings, and then manages them: it disconnects them all, reads and saves attitude angles,
 * rewrites one camera's network settings, maps cameras to four view slots and starts drawing an
 * ROI rectangle. Each camera that connects fills the next slot, so devList, deviceInfo and the
 * five serial-number combo boxes stay aligned by connect order, and ConnectNumber counts the slots
 * in use. Most handlers index devList and deviceInfo up to ConnectNumber, so they depend on the
 * connect handler having run first. The disconnect handler clears devList and sets the count back
 * to zero. The view-slot handlers share isViewIndx, the isViewDeviceInfo snapshot and
 * isViewStatus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Cameras;
using SharpGL.SceneGraph.Core;
using SharpGL.SceneGraph.Effects;
using SharpGL.SceneGraph.Primitives;
using Utils;
using Application = System.Windows.Forms.Application;

namespace _3D_ToF_Client
{
    public partial class MultipleCameras : Form, InterfaceObserver
    {
        //连接
        private void 连接ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Shows the multi-connect dialog, then works through each configured entry. For each
            // one it wires a device to a transport, packer and unpacker, connects it, checks its
            // firmware major and minor against this program's assembly version, gives it its own
            // illumModFreq and records it in the next free slot. The ID list is emptied even when
            // the dialog is then cancelled. After a successful connect, any failing step returns
            // at once, so the remaining entries are not tried.
            comboBox_DeviceID.Items.Clear();


            //弹窗显示
            MultiConnect multiConnectForm1 = new MultiConnect();

            multiConnectForm1.ShowDialog();

            if (MultiConnect.isMultiConnnect == false)               // 如果没有选择连接则直接退出
            {
                return; // 如果没有连接成功则会退出
            }
            // The flag is cleared here, so the dialog has to set it again before the next connect
            // can run.
            MultiConnect.isMultiConnnect = false;
            ConnectNumber = 0;      // counts the cameras this connect reaches; each fills the next slot
            isViewStatus = false;   // the first 应用排列 of this connection takes its own snapshot
            // The slot lists, like the ID list, hold this connection's cameras only, in connect order
            // (恢复出厂设置 and 固件升级 disconnect without clearing them).
            comboBox1.Items.Clear();
            comboBox2.Items.Clear();
            comboBox3.Items.Clear();
            comboBox4.Items.Clear();

            //下面以UART连接设备为例
            g_params = SharedObjects.getInstance();

            //配置UART传输类
            SimpleTransportFactoryClass transportFactory = new SimpleTransportFactoryClass();
            // Both transports are created up front, but only the one that matches M_TransportType
            // is used. The loop replaces that transport after each camera that connects.
            AbstractTransportClass Utransport = transportFactory.createTransportObject("UART");
            AbstractTransportClass Etransport = transportFactory.createTransportObject("Ethernet");

            //创建设备对象
            AbstractDeviceClass device = SimpleDeviceFactoryClass.createDeviceObject("3D ToF");

            //配置命名类
            HE201CommandClass HE201_Com = new HE201CommandClass();

            HE201DeviceClass HE201_Dev = null;

            //配置编解码类
            Pack pack = new Pack(40960);
            Unpack unpack = new Unpack();


            // The transport type is a single letter from the shared settings: "U" runs the UART
            // loop and "L" runs the Ethernet loop. Any other value connects nothing and ends in
            // the failure message below.
            if (g_params.M_TransportType == "U")   //UART连接设备
            {
                // i walks the configured entries, while ConnectNumber counts only the cameras that
                // connected, so the two differ once an entry fails. Example: with entries 0 to 2
                // and entry 1 failing, entry 2's camera lands in slot 1.
                for (int i = 0; i < g_params.M_ConnectNumber; i++)
                {
                    // 使能UART传输对象
                    ((UARTTransportClass)Utransport).portConfig(g_params.M_UartConfig[i].portName, 115200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8);
                    //设备对象设置传输对象
                    device.setTransportObj(Utransport);
                    //设置组包类及CRC像素
                    pack.setCRCObj(new CRCClass());
                    //将组包对象传给命名中断
                    HE201_Com.setPackObject(pack);
                    //
                    device.setCommandObject(HE201_Com);

                    //
                    unpack.setCRCObject(new CRCClass());
                    // The transport, command and unpack objects are wired into the device before
                    // connect. When a connect fails, the same objects are kept and wired again for
                    // the next entry.
                    device.setUnpackObj(unpack);

                    //类型转化
                    HE201_Dev = (HE201DeviceClass)device;
                    //设置观察者模式
                    HE201_Dev.addObserver(this, ISubjectEvent.ISubject_Event_Full_Mask);
                    //设置使能通知
                    HE201_Dev.setEnableNotify(true);

                    // The port name goes into the slot before connecting. If the connect fails,
                    // the next entry overwrites it, because ConnectNumber has not moved.
                    deviceInfo[ConnectNumber].portName = g_params.M_UartConfig[i].portName;
   
                    //连接相机
                    if (device.connect() == true)  // 
                    {
                        //获取版本对象
                        AbstractDeviceClass.version_t version = new AbstractDeviceClass.version_t();
                        //读取相机基本信息并打印出来
                        HE201_Dev.getDeviceVersion(ref version);
                        // Only major and minor are compared with the running assembly's version.
                        // Year, month, day and rev are used only in the displayed version text.
                        string deviceVersionStr = "V" + version.major + "." + version.minor;
                        Version currentVerion = Assembly.GetExecutingAssembly().GetName().Version;

                        string serialNO = "";
                        HE201_Dev.getDeviceID(out serialNO);

                        // Both major and minor must match; otherwise the else branch disconnects
                        // this camera and ends the whole connect.
                        if (currentVerion.Major == Convert.ToInt32(version.major) && currentVerion.Minor == Convert.ToInt32(version.minor))
                        {
                            HE201DeviceClass.OpticalParamConfTypeDef optical_param = new HE201DeviceClass.OpticalParamConfTypeDef();
                            // A failed optical-parameter read disconnects and returns without any
                            // message.
                            if (!HE201_Dev.GetOpticalParamConf(out optical_param))
                            {
                                device.disconnect();
                                return;
                            }
                            // The view angles are static and shared, so each connected camera
                            // overwrites them and the last camera's values remain.
                            SharedObjects.ViewAngleHorizontal = optical_param.viewing_angle_horiz;
                            SharedObjects.ViewAngleVertical = optical_param.viewing_angle_vertical;

                            HE201DeviceClass.FactoryMISCParam factory_param = new HE201DeviceClass.FactoryMISCParam();
                            if (!HE201_Dev.GetFactoryMISCParam(out factory_param))
                            {
                                device.disconnect();
                                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                                return;
                            }
                            // Each configured entry gets the enum member i + 1 places after
                            // ILLUM_MOD_FREQ_10000KHZ, so cameras on different entries get
                            // different illumModFreq values. Example: entry 0 gets the member one
                            // after the base and entry 2 the member three after. The offset
                            // follows the entry, not the slot, so a failed entry leaves a gap.
                            HE201DeviceClass.IllumModFreqTypeDef modFreq = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ;
                            modFreq += (i + 1);
                            factory_param.illumModFreq = modFreq;

                            // The changed factory parameters are written back to the camera. If
                            // the write fails, the camera is disconnected and a message is shown.
                            if (!HE201_Dev.SetFactoryMISCParam(factory_param))
                            {
                                device.disconnect();
                                MessageBox.Show("多机编码设置失败");
                                return;
                            }

                            // Dashes and null characters are stripped from the serial. The same
                            // text goes into the ID box and each of the four slot boxes, so their
                            // item indexes equal the slot indexes.
                            comboBox_DeviceID.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox1.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox2.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox3.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox4.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            // devList is appended at the same position, so its index matches the
                            // slot index ConnectNumber.
                            devList.Add(device);

                            deviceInfo[ConnectNumber].SerialNO = serialNO.Replace("-", "").Replace("\0", "");
                            deviceInfo[ConnectNumber].version = version.year + "-" + version.month + "-" + version.day + "  V" + version.major + "." + version.minor + " Rev:" + version.rev;
                            // The slot's distance buffer and point array are each sized to one
                            // frame of FRAMESIZE entries.
                            deviceInfo[ConnectNumber].DistanceBuff = new int[SharedObjects.FRAMESIZE];
                            deviceInfo[ConnectNumber].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                            // Only the UART path sets the point cloud's height, width and point
                            // count.
                            deviceInfo[ConnectNumber].point_cloud_data.height = (ushort)(SharedObjects.height);
                            deviceInfo[ConnectNumber].point_cloud_data.width = (ushort)(SharedObjects.width);
                            deviceInfo[ConnectNumber].point_cloud_data.points = (ushort)(SharedObjects.FRAMESIZE);
                            deviceInfo[ConnectNumber].mirrorType = MirrorTypeDef.MIRROR_DISABLE;

                            // Each slot starts out mapped to itself, so the views show cameras in
                            // connect order until 应用排列 changes the mapping.
                            isViewIndx[ConnectNumber] = ConnectNumber;

                            // The shared advanced-parameter buffer is replaced for each camera
                            // before LoadAdvanceParam is called with it. A failure there returns
                            // after the camera has been listed and added to devList, but before it
                            // is counted.
                            g_params.AdvanceParamBuffer = new AdvanceParamSettings.AdvanceParamStruct();
                            if (LoadAdvanceParam(HE201_Dev) == false)
                            {
                                MessageBox.Show("高级参数初始化失败", "提示", MessageBoxButtons.OK);
                                return;
                            }     
                        }
                        else
                        {
                            // Returning here leaves the cameras connected earlier still connected
                            // and listed, and it skips the layout setup after the loops.
                            device.disconnect();
                            MessageBox.Show("软件版本不匹配，请更新软件后重试!!当前设备版本为:" + deviceVersionStr);
                            return;
                        }

                        // isStart marks that at least one camera is connected. The count moves to
                        // the next slot only after every step for this camera has succeeded.
                        isStart = true;

                        ConnectNumber++;

                        //重新生成一个搜索设备对象，用于下次继续搜索设备
                        transportFactory = new SimpleTransportFactoryClass();
                        // New command, transport, device, Pack and Unpack objects are made because
                        // the device now in devList keeps the ones it was given. Wiring the next
                        // entry into the same objects would change that stored camera.
                        HE201_Com = new HE201CommandClass();
                        Utransport = transportFactory.createTransportObject("UART");
                        device = SimpleDeviceFactoryClass.createDeviceObject("3D ToF");
                        pack = new Pack(40960);
                        unpack = new Unpack();
                    }
                    else
                    {
                        // A failed connect is disconnected, and the loop goes on to the next entry
                        // with the same slot.
                        device.disconnect();
                    }

            }
            }
            else if (g_params.M_TransportType == "L")  //Ethernel连接设备
            {
                for (int i = 0; i < g_params.M_ConnectNumber; i++)
                {

                    // Each Ethernet entry waits 200 ms before it is configured.
                    Thread.Sleep(200);

                    // 使能Ethernet传输对象
                    ((EthernetTransportClass)Etransport).configServer(g_params.M_EthernetConf[i].ip, g_params.M_EthernetConf[i].port);


                    //设备对象设置传输对象
                    device.setTransportObj(Etransport);
                    //设置组包类及CRC像素
                    pack.setCRCObj(new CRCClass());
                    //将组包对象传给命名中断
                    HE201_Com.setPackObject(pack);
                    //
                    device.setCommandObject(HE201_Com);

                    //
                    unpack.setCRCObject(new CRCClass());
                    device.setUnpackObj(unpack);

                    //类型转化
                    HE201_Dev = (HE201DeviceClass)device;
                    //设置观察者模式
                    HE201_Dev.addObserver(this, ISubjectEvent.ISubject_Event_Full_Mask);
                    //设置使能通知
                    HE201_Dev.setEnableNotify(true);

                    // On the Ethernet path, the slot's portName holds the server IP string.
                    deviceInfo[ConnectNumber].portName = g_params.M_EthernetConf[i].ip;

                    //连接相机
                    if (device.connect() == true)  // 
                    {
                        //获取版本对象
                        AbstractDeviceClass.version_t version = new AbstractDeviceClass.version_t();
                        //读取相机基本信息并打印出来
                        HE201_Dev.getDeviceVersion(ref version);
                        string deviceVersionStr = "V" + version.major + "." + version.minor;
                        Version currentVerion = Assembly.GetExecutingAssembly().GetName().Version;

                        string serialNO = "";
                        HE201_Dev.getDeviceID(out serialNO);

                        if (currentVerion.Major == Convert.ToInt32(version.major) && currentVerion.Minor == Convert.ToInt32(version.minor))
                        {
                            HE201DeviceClass.OpticalParamConfTypeDef optical_param = new HE201DeviceClass.OpticalParamConfTypeDef();
                            if (HE201_Dev.GetOpticalParamConf(out optical_param) == false)
                            {
                                device.disconnect();
                                return;
                            }
                            SharedObjects.ViewAngleHorizontal = optical_param.viewing_angle_horiz;
                            SharedObjects.ViewAngleVertical = optical_param.viewing_angle_vertical;

                            HE201DeviceClass.FactoryMISCParam factory_param = new HE201DeviceClass.FactoryMISCParam();
                            if (HE201_Dev.GetFactoryMISCParam(out factory_param) == false)
                            {
                                device.disconnect();
                                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                                return;
                            }
                            HE201DeviceClass.IllumModFreqTypeDef modFreq = HE201DeviceClass.IllumModFreqTypeDef.ILLUM_MOD_FREQ_10000KHZ;
                            // The same per-entry frequency offset as on the UART path.
                            modFreq += i + 1;
                            factory_param.illumModFreq = modFreq;

                            if (HE201_Dev.SetFactoryMISCParam(factory_param) == false)
                            {
                                device.disconnect();
                                MessageBox.Show("多机编码设置失败");
                                return;
                            }

                            comboBox_DeviceID.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox1.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox2.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox3.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            comboBox4.Items.Add(serialNO.Replace("-", "").Replace("\0", ""));
                            devList.Add(device);

                            deviceInfo[ConnectNumber].SerialNO = serialNO.Replace("-", "").Replace("\0", "");
                            deviceInfo[ConnectNumber].version = version.year + "-" + version.month + "-" + version.day + "  V" + version.major + "." + version.minor + " Rev:" + version.rev;
                            deviceInfo[ConnectNumber].DistanceBuff = new int[SharedObjects.FRAMESIZE];

                            deviceInfo[ConnectNumber].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                            deviceInfo[ConnectNumber].mirrorType = MirrorTypeDef.MIRROR_DISABLE;

                            isViewIndx[ConnectNumber] = ConnectNumber;

                            g_params.AdvanceParamBuffer = new AdvanceParamSettings.AdvanceParamStruct();

                            if (LoadAdvanceParam(HE201_Dev) == false)
                            {
                                MessageBox.Show("高级参数初始化失败", "提示", MessageBoxButtons.OK);
                                return;
                            }
                        }
                        else
                        {
                            device.disconnect();
                            MessageBox.Show("软件版本不匹配，请更新软件后重试!!当前设备版本为:" + deviceVersionStr);
                            return;
                        }

                        isStart = true;

                        ConnectNumber++;

                        //重新生成一个搜索设备对象，用于下次继续搜索设备
                        transportFactory = new SimpleTransportFactoryClass();
                        HE201_Com = new HE201CommandClass();
                        // Only the Ethernet transport is recreated in this loop.
                        Etransport = transportFactory.createTransportObject("Ethernet");
                        device = SimpleDeviceFactoryClass.createDeviceObject("3D ToF");
                        pack = new Pack(40960);
                        unpack = new Unpack();
                    }
                    else
                    {
                        device.disconnect();
                    }
                }

            }

            // No camera counted, either because every connect failed or because the transport type
            // matched neither branch.
            if (ConnectNumber == 0)
            {
                MessageBox.Show("连接失败");
                return;
            }
            else
            {
                //将设备序列号、版本、端口设置
                comboBox_DeviceID.Text = deviceInfo[0].SerialNO;
                // The version and port boxes show slot 0's camera.
                textBox4.Text = deviceInfo[0].version;
                textBox5.Text = deviceInfo[0].portName;
                comboBox_Mirror.Text = deviceInfo[0].mirrorType.ToString();
                // Slot boxes 1 to 4 show slots 0 to 3. With fewer than four cameras, the extra
                // boxes show whatever those deviceInfo slots hold.
                comboBox1.Text = deviceInfo[0].SerialNO;
                comboBox2.Text = deviceInfo[1].SerialNO;
                comboBox3.Text = deviceInfo[2].SerialNO;
                comboBox4.Text = deviceInfo[3].SerialNO;

                // ROI setup needs ConnectNumber to be final, so it runs only after the loops.
                ConnectedConfigInit();

                // Sets the mosaic size: up to two cameras sit side by side, three or four use a
                // grid. Examples: 1 camera gives width × height, 2 give 2·width × height, 4 give
                // 2·width × 2·height, and 3 give width·3/2 × height·3/2 with integer division.
                M_Width = ConnectNumber > 2 ? SharedObjects.width * ConnectNumber / 2 : SharedObjects.width * ConnectNumber;
                M_Height = ConnectNumber >= 2 ? SharedObjects.height * ConnectNumber / 2 : SharedObjects.height * ConnectNumber;
                // M_Distance holds one value per mosaic pixel, and the bitmap has the same size.
                M_Distance = new int[M_Width * M_Height];
                M_DistanceBitmap = new Bitmap(M_Width, M_Height);

                w = width;
                h = height;

                // w and h start from width and height. Width is doubled for two cameras, both are
                // doubled for four, and one or three cameras leave them unchanged.
                switch (ConnectNumber)
                {
                    case 2:
                        w = width * 2; h = height;
                        break;
                    case 4:
                        w = width * 2; h = height * 2;
                        break;
                    default:
                        w = width; h = height;
                        break;
                }
            }
        }

        /*
         * @函数名：ConnectedConfigInit()
         * @函数功能：初始化已连接设备的ROI结构体缓存，并清除ROI设置标志.
         */
        private static void ConnectedConfigInit()
        {
            // 初始化ROI结构体缓存:设置IdEnable为false，设置Group的Id号和中心ROIId为255
            for (int i = 0; i < ConnectNumber; i++)
            {
                // Each connected slot gets a fresh ROI buffer and alarm GPIO setting. The per-slot
                // ROI-set flags are cleared for all MAX_DEVICE_NUMBER slots, connected or not.
                MainForm.InitRoiStructBuff(out deviceInfo[i].RoiBuffer, out deviceInfo[i].AlarmGpio);
            }

            for (int i = 0; i < MAX_DEVICE_NUMBER; i++)
            {
                isRoiSettingsFlag[i] = false;
            }

        }

        //断开连接
        private void 断开连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without a connection the handler does nothing. Otherwise each camera is set to
            // MinOfRunModeType before it is disconnected.
            if (isStart == false)
                return;

            foreach (var dev in devList)
            {
                HE201DeviceClass HE201_Dev = (HE201DeviceClass)dev;
                HE201_Dev.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                dev.disconnect();
            }

            devList.Clear();

            // Both start flags drop, and the start button goes back to its localized start label
            // and orange colour.
            isStartFlag = false;
            isStart = false;
            button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
            button9.BackColor = Color.Orange;

            comboBox_DeviceID.Items.Clear();
            comboBox_DeviceID.Text = "";
            comboBox1.Items.Clear();
            comboBox1.Text = "";
            comboBox2.Items.Clear();
            comboBox2.Text = "";
            comboBox3.Items.Clear();
            comboBox3.Text = "";
            comboBox4.Items.Clear();
            comboBox4.Text = "";

            textBox4.Text = "";
            textBox5.Text = "";
            textBox6.Text = "0";
            textBox_Attitude.Text = "";
            // Every deviceInfo slot is reset, not only the connected ones: image, point cloud,
            // offsets, angles and distance buffer. Serial, version and port name keep their
            // values.
            for (int i = 0; i < deviceInfo.Length; i++)
            {
                deviceInfo[i].DistanceBitmap = null;
                deviceInfo[i].point_cloud_data = new MainForm.PointCloudDataTypeDef();
                deviceInfo[i].point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                deviceInfo[i].MoveXYZ.x = deviceInfo[i].MoveXYZ.y = deviceInfo[i].MoveXYZ.z = 0;
                deviceInfo[i].angle_x = deviceInfo[i].angle_y = deviceInfo[i].angle_z = 0;
                deviceInfo[i].DistanceBuff = new int[SharedObjects.FRAMESIZE];
            }

            ConnectNumber = 0;
            status = 0;
            // The point cloud array is sized for a 2 × 2 mosaic of frames, with three coordinates
            // per point.
            pointClouds = new float[width * 2, height * 2, 3];


            Scene myScene = sceneControl1.Scene;

            LookAtCamera sceneCamera = GetCamera();

            // The scene is emptied here; InitElements rebuilds its contents after the camera is
            // reset.
            myScene.SceneContainer.Children.Clear();

            myScene.RenderBoundingVolumes = false;

            sceneCamera.Near = 0.1f;
            sceneCamera.Far = 10000;
            // The camera sits 5 units back on the Z axis, looks at the origin and has its up
            // vector along -Y.
            sceneCamera.Position = new Vertex(0.0f, 0.0f, -5.0f);
            sceneCamera.Target = new Vertex(0.0f, 0.0f, 0.0f);
            sceneCamera.UpVector = new Vertex(0.0f, -1.0f, 0.0f);

            InitElements(myScene);

            // The object arcball goes back to scale 0.06, and the axis arcball to zero offset and
            // zero scale.
            objectArcBallEffect.ArcBall.Scale = 6 * 0.01f;
            axisArcBallEffect.ArcBall.SetTranslate(0, 0, 0);
            axisArcBallEffect.ArcBall.Scale = 0;

            // ROI buffers are cleared for every group and every ROI index in the shared settings.
            for (int j = 0; j < g_params.ROIGroupNumber; j++)
            {
                for (int i = 0; i < g_params.ROInumber; i++)
                {
                    ROI.clearRoiBuffer(M_RoiBuffer, (byte)j, (byte)i);
                }
            }
            
            MessageBox.Show("已断开连接");
        }

        /// <summary>
        /// 应用排列: the first call after a connect copies each slot's port name, serial and version
        /// into isViewDeviceInfo. Every call then sets slot i from snapshot entry isViewIndx[i],
        /// and because it always reads the snapshot, repeating a choice gives the same layout.
        /// Example: cameras A and B, with box 1 set to B and box 2 set to A, give isViewIndx = {1,
        /// 0}, so slot 0 shows B and slot 1 shows A. Only these three fields move; buffers, angles
        /// and ROI data stay with their slot.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (isViewStatus == false)
            {
                for (int i = 0; i < ConnectNumber; i++)
                {
                    isViewDeviceInfo[i].portName = deviceInfo[i].portName;
                    isViewDeviceInfo[i].SerialNO = deviceInfo[i].SerialNO;
                    isViewDeviceInfo[i].version = deviceInfo[i].version;
                }
                isViewStatus = true;
            }
            else
            {
                // This restore puts the three fields back in connect order, and the loop below
                // then overwrites all of them from the snapshot.
                for (int i = 0; i < ConnectNumber; i++)
                {
                    deviceInfo[i].portName = isViewDeviceInfo[i].portName;
                    deviceInfo[i].SerialNO = isViewDeviceInfo[i].SerialNO;
                    deviceInfo[i].version = isViewDeviceInfo[i].version;
                }
            }

            for (int i = 0; i < ConnectNumber; i++)
            {
                deviceInfo[i].portName = isViewDeviceInfo[isViewIndx[i]].portName;
                deviceInfo[i].SerialNO = isViewDeviceInfo[isViewIndx[i]].SerialNO;
                deviceInfo[i].version = isViewDeviceInfo[isViewIndx[i]].version;
            }
        }

        /// <summary>
        /// Sets the four slot boxes to show slots 0 to 3 after the restore. isViewIndx keeps the
        /// mapping chosen earlier.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Undoes the view remapping by copying the snapshot back in the original order. Before
            // the first 应用排列 there is no snapshot, and the views are already in that order.
            for (int i = 0; isViewStatus && i < ConnectNumber; i++)
            {
                deviceInfo[i].portName = isViewDeviceInfo[i].portName;
                deviceInfo[i].SerialNO = isViewDeviceInfo[i].SerialNO;
                deviceInfo[i].version = isViewDeviceInfo[i].version;
            }

            comboBox1.Text = deviceInfo[0].SerialNO;
            comboBox2.Text = deviceInfo[1].SerialNO;
            comboBox3.Text = deviceInfo[2].SerialNO;
            comboBox4.Text = deviceInfo[3].SerialNO;
        }

        /// <summary>
        /// Records which connected camera view slot 0 should show. 应用排列 applies the choice.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ConnectNumber; i++)
            {
                // Finds the chosen serial by its index in the box's items, which are added in
                // connect order, as the snapshot is. When none matches, the slot stays unchanged.
                if (comboBox1.Items.IndexOf(comboBox1.Text) == i)
                {
                    isViewIndx[0] = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Works like slot 0's handler, for slot 1. IndexOf gives -1 for text not in the list, and
        /// an index at or past ConnectNumber also leaves the slot unchanged. Example: items A and B
        /// with text B give index 1, so isViewIndx[1] = 1.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ConnectNumber; i++)
            {
                if (comboBox2.Items.IndexOf(comboBox2.Text) == i)
                {
                    isViewIndx[1] = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Same mapping rule, for view slot 2.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ConnectNumber; i++)
            {
                if (comboBox3.Items.IndexOf(comboBox3.Text) == i)
                {
                    isViewIndx[2] = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Same mapping rule, for view slot 3.
        /// </summary>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < ConnectNumber; i++)
            {
                if (comboBox4.Items.IndexOf(comboBox4.Text) == i)
                {
                    isViewIndx[3] = i;
                    return;
                }
            }
        }

        //获取姿态参数
        private void 获取姿态参数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The prompt asks for the stand to be level. Cancel returns before anything is read.
            DialogResult dr = MessageBox.Show("姿态获取时需保证支架水平放置，请确认", "提示", MessageBoxButtons.OKCancel);
            if (dr == System.Windows.Forms.DialogResult.Cancel)
                return;

            //弹窗显示
            MessageBoxTimeoutA((IntPtr)0, "姿态获取中请耐心等待，2秒后自动关闭", "消息框", 0, 0, 2000);
            
            // Every camera must pass the attitude self-test before any angle is read. The first
            // failed call or error code stops with a message and leaves all stored angles
            // unchanged.
            for (int i = 0; i < ConnectNumber; i++)
            {
                HE201DeviceClass dev = (HE201DeviceClass)devList[i];
                HE201DeviceClass.AttitudeSensorErrorTypeDef result;
                if (dev.AttitudeSensorSelfTest(out result) == false)
                {
                    MessageBox.Show("姿态自检失败");
                    return;
                }
                if(result != HE201DeviceClass.AttitudeSensorErrorTypeDef.AS_ERROR_NONE)
                {
                    MessageBox.Show("Error:" + result.ToString());
                    return;
                }
            }

            for (int i = 0; i < ConnectNumber; i++)
            {
                HE201DeviceClass dev = (HE201DeviceClass)devList[i];
                // Five readings are taken 30 ms apart, and each call replaces angleArray, so only
                // the last reading is stored.
                double[] angleArray = new double[5];
                int j = 0;
                for (j = 0; j < 5; j++)
                {
                    // A read failure returns with the earlier cameras already updated.
                    if (dev.GetSensorAttitude(out angleArray) == false)
                    {
                        MessageBox.Show("获取姿态失败");
                        return;
                    }
                    Thread.Sleep(30);
                }

                deviceInfo[i].angle_x = angleArray[0];
                deviceInfo[i].angle_y = angleArray[1];
                // Z is stored as 90 minus the third reading; for example, a reading of 88 gives 2.
                deviceInfo[i].angle_z = 90 - angleArray[2];
            }
            // Only camera 0's angles appear in the text box.
            textBox_Attitude.Text = "(" + deviceInfo[0].angle_x.ToString() + "," + deviceInfo[0].angle_y.ToString() + "," + deviceInfo[0].angle_z.ToString() + ")";
            MessageBoxTimeoutA((IntPtr)0, "姿态获取成功，2秒后自动关闭", "消息框", 0, 0, 2000);
        }
        /// <summary>
        /// Fills dic with six entries per connected camera, keyed by slot index and name (for
        /// example "1:MoveZ" for slot 1), and saves them under section AttitudeSensorConfig of the
        /// file profileOP points to. The dictionary is cleared first, so keys left by a caller are
        /// dropped.
        /// </summary>
        private void SaveAttitudeSensorConfig(ProfilesOPClass profileOP, Dictionary<string, object> dic)
        {
            dic.Clear();
            for (int i = 0; i < ConnectNumber; i++)
            {
                dic.Add(i + ":X", deviceInfo[i].angle_x);
                dic.Add(i + ":Y", deviceInfo[i].angle_y);
                dic.Add(i + ":Z", deviceInfo[i].angle_z);
                dic.Add(i + ":MoveX", deviceInfo[i].MoveXYZ.x);
                dic.Add(i + ":MoveY", deviceInfo[i].MoveXYZ.y);
                dic.Add(i + ":MoveZ", deviceInfo[i].MoveXYZ.z);
            }
            profileOP.saveConfigToFile("AttitudeSensorConfig", dic);
        }

        /// <summary>
        /// Reads the same keys back from AttitudeConfig.ini. The current values go into dic first
        /// and are passed by reference to loadConfigFromFile. Whatever retVal says, the loop after
        /// it copies dic back into every connected slot, unboxing each value as double.
        /// </summary>
        private bool LoadAttitudeSensorConfig()
        {
            bool retVal = true;
            ProfilesOPClass profileOP = new ProfilesOPClass();
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Clear();
            for (int i = 0; i < ConnectNumber; i++)
            {
                dic.Add(i + ":X", deviceInfo[i].angle_x);
                dic.Add(i + ":Y", deviceInfo[i].angle_y);
                dic.Add(i + ":Z", deviceInfo[i].angle_z);
                dic.Add(i + ":MoveX", deviceInfo[i].MoveXYZ.x);
                dic.Add(i + ":MoveY", deviceInfo[i].MoveXYZ.y);
                dic.Add(i + ":MoveZ", deviceInfo[i].MoveXYZ.z);
            }

            profileOP.ChangeFileName("AttitudeConfig.ini");

            retVal = profileOP.loadConfigFromFile("AttitudeSensorConfig", ref dic, null);

            for (int i = 0; i < ConnectNumber; i++)
            {
                deviceInfo[i].angle_x = (double)dic[i + ":X"];
                deviceInfo[i].angle_y = (double)dic[i + ":Y"];
                deviceInfo[i].angle_z = (double)dic[i + ":Z"];
                deviceInfo[i].MoveXYZ.x = (double)dic[i + ":MoveX"];
                deviceInfo[i].MoveXYZ.y = (double)dic[i + ":MoveY"];
                deviceInfo[i].MoveXYZ.z = (double)dic[i + ":MoveZ"];
            }
            return retVal;
        }
        /// <summary>
        /// Saves the attitude data twice: as INI entries through SaveAttitudeSensorConfig, and as a
        /// CSV table with a header row and one row per connected camera.
        /// </summary>
        private void 保存姿态参数ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util ut = Util.getInstance();
            string path = ut.GetCurDir() + "AttitudeConfig.ini";
            //创建配置文件操作类对象
            ProfilesOPClass tempProfile = new ProfilesOPClass();
            // Points the profile at AttitudeConfig.ini, the file LoadAttitudeSensorConfig reads.
            tempProfile.ChangeFileName("AttitudeConfig.ini");
            Dictionary<string, object> dic = new Dictionary<string, object>();
            SaveAttitudeSensorConfig(tempProfile, dic);

            //保存姿态参数    
            string csvPath = ut.GetCurDir() + "AttitudeConfig.CSV";
            // The StreamWriter replaces any existing CSV file at this path.
            util.wHandle = new System.IO.StreamWriter(csvPath);
            //在每次打开文件后HeaderProcessed需初始为false，保证重新打开文件后可以重新写入表头

            if (util.wHandle == null)
                return;

            util.HeaderProcessed = false;

            //先写入固定的表头字符
            String str = "";
            // The header has seven columns, in the same order as the values in each row.
            ut.WriteLineToFile("NO.," + "AngleX,"+"AngleY,"+"AngleZ,"+"MoveX,"+"MoveY,"+"MoveZ");



            //再写入各设备的姿态参数
            for (int i = 0; i < ConnectNumber; i++)
            {
                // An example row for slot 0 looks like "0,1.5,-0.2,2,0,0,0".
                str = i.ToString() + "," + deviceInfo[i].angle_x + "," + deviceInfo[i].angle_y + "," + deviceInfo[i].angle_z + "," + deviceInfo[i].MoveXYZ.x + "," + deviceInfo[i].MoveXYZ.y + "," + deviceInfo[i].MoveXYZ.z;
                // Inside the loop i stays below ConnectNumber, so every row, the last included,
                // ends with a newline.
                if(i == ConnectNumber)
                { }
                else
                {
                    str = str + "\n";
                }

                util.wHandle.Write(str);
            }
            util.CloseFile(csvPath);

            MessageBoxTimeoutA((IntPtr)0, "保存成功，2秒后自动关闭", "消息框", 0, 0, 2000);
        }

        //重置服务器IP
        private void 重置服务器IPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs a connection; without one the handler only shows a prompt.
            if (isStart == false)
            {
                MessageBox.Show("请先连接设备", "提示", MessageBoxButtons.OKCancel);
                return;
            }

            // Acquisition stops and every camera is set to MinOfRunModeType before the dialog
            // opens. It stays stopped if the dialog is cancelled.
            isStartFlag = false;
            button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
            button9.BackColor = Color.Orange;

            for (int i = 0; i < ConnectNumber; i++)
            {
                HE201DeviceClass HE201_Dev = (HE201DeviceClass)devList[i];
                HE201_Dev.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            }

            // Targets the device whose serial number is shown in the ID box. The list holds the
            // serials in connect order, as devList does. If none matches, index stays 0 and
            // device 0 is used.
            int index = 0;
            for (int i = 0; i < ConnectNumber; i++)
            {
                if (comboBox_DeviceID.Items.IndexOf(comboBox_DeviceID.Text) == i)
                {
                    index = i;
                }
            }

            HE201DeviceClass targetDev = (HE201DeviceClass)devList[index];
            //打开以太网配置页面
            string separator = ".";
            string[] octets = new string[50];
            EthernetFrom formEthernet = new EthernetFrom();
            formEthernet.StartPosition = FormStartPosition.CenterParent;
            // EthernetFrom.isEthernetSettings tells whether the dialog was confirmed. The new
            // values are then read from g_params.ethernet_conf.
            formEthernet.ShowDialog();
            if (EthernetFrom.isEthernetSettings == false)
            {
                return;
            }

            g_params = SharedObjects.getInstance();
            HE201DeviceClass.EthernetConfTypeDef ethernetConf = new HE201DeviceClass.EthernetConfTypeDef();
            ethernetConf.ip = new Byte[4];
            ethernetConf.netmask = new Byte[4];
            ethernetConf.gateway = new Byte[4];
            // Each dotted string must split into at least four numeric parts from 0 to 255;
            // otherwise the array index or Convert.ToByte throws.
            octets = g_params.ethernet_conf.ip.Split(separator.ToCharArray());
            ethernetConf.ip[0] = Convert.ToByte(octets[0]); ethernetConf.ip[1] = Convert.ToByte(octets[1]);
            ethernetConf.ip[2] = Convert.ToByte(octets[2]); ethernetConf.ip[3] = Convert.ToByte(octets[3]);

            octets = g_params.ethernet_conf.netmask.Split(separator.ToCharArray());
            ethernetConf.netmask[0] = Convert.ToByte(octets[0]); ethernetConf.netmask[1] = Convert.ToByte(octets[1]);
            ethernetConf.netmask[2] = Convert.ToByte(octets[2]); ethernetConf.netmask[3] = Convert.ToByte(octets[3]);

            octets = g_params.ethernet_conf.gateway.Split(separator.ToCharArray());
            ethernetConf.gateway[0] = Convert.ToByte(octets[0]); ethernetConf.gateway[1] = Convert.ToByte(octets[1]);
            ethernetConf.gateway[2] = Convert.ToByte(octets[2]); ethernetConf.gateway[3] = Convert.ToByte(octets[3]);

            ethernetConf.port = (UInt16)g_params.ethernet_conf.port;

            // If the write fails, the camera stays connected and listed.
            if (targetDev.ConfigEthernet(ethernetConf) == false)
            {
                MessageBox.Show("ConfigEthernet error!");
                return;
            }

            // Only the reconfigured camera is disconnected; the others stay connected but stopped.
            targetDev.disconnect();

            MessageBoxTimeoutA((IntPtr)0, "ip修改成功，已断开连接，2秒后自动关闭", "消息框", 0, 0, 2000);
            // The views go back to the connect order first, so deviceInfo is in step with devList.
            // The reconfigured camera is then removed from the lists at its index, and later
            // deviceInfo and devList entries shift down one place to close the gap.
            button3_Click(sender, e);
            comboBox_DeviceID.Items.RemoveAt(index);
            comboBox1.Items.RemoveAt(index);
            comboBox2.Items.RemoveAt(index);
            comboBox3.Items.RemoveAt(index);
            comboBox4.Items.RemoveAt(index);

            // After the shift, the old last slot still holds its copy, which falls outside the
            // count once ConnectNumber drops.
            for (int i = index; i < ConnectNumber - 1; i++)
            {
                deviceInfo[i] = deviceInfo[i + 1];
            }
            devList.RemoveAt(index);
            ConnectNumber--;
            isViewStatus = false;   // the next 应用排列 takes its snapshot of the cameras left
        }

        /**************************************  ROI设置  ***************************************/
        //绘制ROI区域
        private void button_DrawROI_Click(object sender, EventArgs e)
        {
            // Convert.ToByte throws when the group box or ID box text is not a number from 0 to
            // 255.
            CurrentROIGroupID = Convert.ToByte(comboBox_roi_group.Text);
            
                // Drawing is enabled before the checks, and only the Cancel branch turns it off
                // again.
                DrawEnable = true;
            // 必须先选中了ROI_ID才能进行 DrawROI
            byte roiID = Convert.ToByte(comboBox_ROI_ID.Text.ToString());
            // The redraw prompt appears only when the chosen ID is the current one and its region
            // is already enabled. Any other ID goes straight to redrawing.
            if (roiID == CurrentRoiID && M_RoiBuffer[CurrentROIGroupID,CurrentRoiID].RoiIDEnable)     // ID相等且区域有效
            {
                // 弹出是否重置框
                DialogResult dr = MessageBox.Show("是否需要重新绘制", "请重新绘制", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    // 区域缓存清除
                    ROI.clearRoiBuffer(M_RoiBuffer, CurrentROIGroupID, roiID);
                }
                else
                {
                    DrawEnable = false;
                    return;
                }
            }

            // 变更ROI区域缓存
            CurrentRoiID = roiID;
            // The ID is written into its buffer entry, and the entry stays disabled while the new
            // region is being drawn.
            M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].RoiId = roiID;
            M_RoiBuffer[CurrentROIGroupID, CurrentRoiID].RoiIDEnable = false;   // DrawROI启用后,RoiIDEnable是不启用状态的
        }

        //画方形
        private void pictureBox9_MouseDown(object sender, MouseEventArgs e)
        {
            // Presses start a rectangle only while drawing is enabled. As long as picMouseDownFlag
            // stays set, further presses keep the first start point.
            if (DrawEnable)
            {
                if (!picMouseDownFlag)
                {
                    picMouseDownFlag = true;

                    // The start point is in the picture box's client coordinates, and the
                    // rectangle size starts from zero.
                    pic_start_x = e.X;
                    pic_start_y = e.Y;
                    // 起始位置每次重置为0
                    rectWidth = 0;
                    rectHeigh = 0;
                }
            }
        }

    }
}
