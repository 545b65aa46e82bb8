/*
 * Collects distance frames from several depth devices and merges the frames of slots 0–3 into one
 * mosaic twice the frame width and height, with a matching point cloud. newEventHandler receives
 * each device event. For every frame it corrects the view angle, mirrors the frame, projects it to
 * 3D and optionally rotates and shifts it by that device's pose, then writes it into the device's
 * quadrant. Once every connected device has reported, it merges the statistics, refreshes the
 * renderer and runs ROI processing. It then queues updateUI on the form's thread, which rebuilds
 * the per-device bitmap. Per-device state lives in the static deviceInfo array, shared by the
 * static helpers, and button_Continues starts or stops acquisition on every device in devList.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using factoryTools;
using System.Drawing;
using System.Media;
using SharpGL.SceneGraph.Core;

using Utils;
using System.Linq.Expressions;
using static _3D_ToF_Client.MainForm;
using static _3D_ToF_Client.ROI;

namespace _3D_ToF_Client
{
    public partial class MultipleCameras : Form, InterfaceObserver
    {
        /// <summary>
        /// While false, button_Continues returns at once without touching any device.
        /// </summary>
        private static bool isStart = false; 
        public static int MouseClickX = 0;
        public static int MouseClickY = 0;
        public static int MouseClickIndx = 0;
        public static int MouseClickDeviceIndx = 0;
        /// <summary>
        /// Acquisition state toggled by button_Continues: true after the devices were switched to
        /// continuous mode.
        /// </summary>
        private static bool isStartFlag = false;
        /// <summary>
        /// Capacity of every per-device array below; device slots run from 0 to this value minus 1.
        /// </summary>
        public static int MAX_DEVICE_NUMBER = 20;
        public static bool isMutileCameras = false; //true:启用多目   false:启用单目
        /// <summary>
        /// Number of connected devices. It bounds the serial lookups, the quadrant loop in
        /// DistanceToXYZ and the completion mask in newEventHandler: with 3 devices a set is
        /// complete when status equals (1 &lt;&lt; 3) - 1 = 7.
        /// </summary>
        public static int ConnectNumber = 0;
        /// <summary>
        /// Copied from SharedObjects once, when the type is initialised, so later changes to
        /// SharedObjects.width or height do not reach these fields or the arrays sized from them.
        /// </summary>
        private static int width = SharedObjects.width;
        private static int height = SharedObjects.height;
        private static int w = width;
        private static int h = height;
        /// <summary>
        /// Chooses the DistanceToXYZ mode: false plots grid column, row and distance, true uses the
        /// projected point cloud.
        /// </summary>
        private static bool isPointCloudConvert = false;
        /// <summary>
        /// When true, each frame is rotated and shifted by its device pose, and the mosaic and
        /// bitmaps take z from the moved point cloud instead of the raw distance.
        /// </summary>
        private static bool isMovePointCloudXYZ = false;
        private static bool[] isRoiSettingsFlag = new bool[MAX_DEVICE_NUMBER]; //判断是否处于roi设置状态
        /// <summary>
        /// Per-device state indexed by slot; slots 0–3 also pick the quadrant in the mosaic.
        /// Elements are structs, so code writes through deviceInfo[i].field to change the stored
        /// value; changing a copy held in a local would leave the array untouched.
        /// </summary>
        public static MultiCamerasInfo[] deviceInfo = new MultiCamerasInfo[MAX_DEVICE_NUMBER];
        private static byte isDeviceIndx = 0;
        public static bool isConverFlag = false;
        private static bool isViewStatus = false;
        private static MultiCamerasInfo[] isViewDeviceInfo = new MultiCamerasInfo[MAX_DEVICE_NUMBER];
        private static int[] isViewIndx = new int[MAX_DEVICE_NUMBER];
        private static byte CurrentRoiID = 0;
        private static bool picMouseDownFlag = false;
        private static int MouseMoveRoiID = -1;
        private static byte MouseClickCurrentRoiID = 0;
        private static byte CurrentROIGroupID = 0;
        private static bool hysteresis_state = false;

        /// <summary>
        /// 镜像枚举  请按顺序枚举
        /// </summary>
        public enum MirrorTypeDef
        {
            /// <summary>
            /// MultipleCameras_Load fills comboBox_Mirror by casting 0 up to NumberOfMirrorTypeDef
            /// - 1, so the values must stay consecutive from 0 with NumberOfMirrorTypeDef last; an
            /// item's position in the list equals its enum value.
            /// </summary>
            MIRROR_DISABLE = 0,         //不使用镜像
            MIRROR_HORIZONTAL,          //使用水平镜像
            MIRROR_VERTICLA,           //使用垂直镜头
            MIRROR_HORIZONTAL_VERTICLA, //使用水平&垂直（共用）镜像
            NumberOfMirrorTypeDef       //镜像的总数
        }

        /// <summary>
        /// 多相机设备特性
        /// </summary>
        public struct MultiCamerasInfo
        {
            /// <summary>
            /// Compared with the event's device_id after its NUL characters and dashes are removed,
            /// so it has to be stored in that cleaned form to be found.
            /// </summary>
            public string SerialNO;
            public string version;
            public string portName;
            /// <summary>
            /// FRAMESIZE distances of the latest frame after mirroring. newEventHandler copies into
            /// it element by element, so it must already be allocated before the first frame
            /// arrives.
            /// </summary>
            public int[] DistanceBuff;
            /// <summary>
            /// Projected points, FRAMESIZE entries indexed x + y * width; overwritten in place
            /// every frame, then rotated and moved when isMovePointCloudXYZ is set.
            /// </summary>
            public PointCloudDataTypeDef point_cloud_data;
            public MirrorTypeDef mirrorType;
            public Bitmap DistanceBitmap;
            public ushort CenterDistance;       //中心点深度值
            public ushort AmpAvg;               //幅值和平均值
            public ushort SatCnt;               //饱和像素个数
            public ushort DistMin;              //最近深度值
            public ushort DistAvg;              //平均深度值
            /// <summary>
            /// Offset added after rotation in PointCloudRotateMove, in the same units as the
            /// points.
            /// </summary>
            public PerPointCloudDataTypeDef MoveXYZ;
            /// <summary>
            /// Pose angles in degrees about x, y and z, turned into radians before use; the
            /// rotation applies x first, then y, then z.
            /// </summary>
            public double angle_x;
            public double angle_y;
            public double angle_z;
            
            public ROIStructBuff[ , ] RoiBuffer;
            public ThresholdGpioStruct[] AlarmGpio;

        };

        /// <summary>
        /// UI更新
        /// </summary>
        /// <param name="args"></param>
        private delegate void updateUIHandler(object[] args);

        [DllImport("kernel32.dll", EntryPoint = "GetTickCount")]
        private static extern int GetTickCount();
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(IntPtr handle, string title);
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern int LoadLibrary(string lpAppName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern int FreeLibrary(int libHandle);
        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(uint beepType);
        [DllImport("user32.dll", EntryPoint = "MessageBoxTimeoutA")]
        private static extern int MessageBoxTimeoutA_Win32(IntPtr hWnd, string msg, string Caps, int type, int Id, int time);
        // user32 is missing under Mono: the same text and caption are then shown in a plain message box.
        public static int MessageBoxTimeoutA(IntPtr hWnd, string msg, string Caps, int type, int Id, int time)
        {
            // The Win32 call's own return code is passed through. In both fallbacks type, Id and
            // time are ignored, so the box stays until the user closes it and the result is the
            // DialogResult as an int.
            try { return MessageBoxTimeoutA_Win32(hWnd, msg, Caps, type, Id, time); }
            catch (EntryPointNotFoundException) { return (int)MessageBox.Show(msg, Caps); }
            catch (DllNotFoundException) { return (int)MessageBox.Show(msg, Caps); }
        }

        /// <summary>
        /// Devices that button_Continues switches between run modes; each entry is cast to
        /// HE201DeviceClass, so any other subclass in this list would raise InvalidCastException.
        /// </summary>
        private List<AbstractDeviceClass> devList = new List<AbstractDeviceClass>();
        private SharedObjects g_params = null;
        private HE201DeviceClass HE201 = null;
        /// <summary>
        /// Receives the merged point mosaic once per complete set of device frames.
        /// </summary>
        private RendingPointCloudElem rendingPointCloudObj;
        private SharpGL.SceneGraph.Effects.ArcBallEffect objectArcBallEffect;
        private SharpGL.SceneGraph.Effects.ArcBallEffect axisArcBallEffect;
        private AutoSizeFormClass asc = new AutoSizeFormClass();

        private Util util = Util.getInstance();
        private bool mouseDownFlag = false;
        private DateTime last_time = DateTime.Now;
        /// <summary>
        /// Counts completed multi-device sets, not individual device frames.
        /// </summary>
        private uint FrameRateCnt = 0;
        private const float near = 0.1f, far = 10000.0f;
        public Bitmap M_DistanceBitmap = null;

        /// <summary>
        /// Point mosaic: first index is the column up to 2·width, second the row up to 2·height,
        /// third 0..2 for x, y, z; refilled by DistanceToXYZ for each complete set.
        /// </summary>
        public float[,,] pointClouds = new float[width * 2, height * 2, 3];
        public ushort AmpAvg;
        public ushort SatCnt;
        public ushort DistMin, DistAvg;
        /// <summary>
        /// Distance mosaic of four frames, stored row-major with stride M_Width; each device writes
        /// only its own quadrant before ROI processing reads the whole array.
        /// </summary>
        public int[] M_Distance = new int[SharedObjects.FRAMESIZE * 4];
        /// <summary>
        /// Row stride and size of the mosaic passed to the renderer, ROIProcessFunc and ToBMPmap.
        /// </summary>
        private int M_Width = 0;
        private int M_Height = 0;
        /// <summary>
        /// Bitmask of slots whose frame has arrived for the current set: newEventHandler sets bit i
        /// and clears the whole mask once all ConnectNumber bits are present. A second frame from
        /// the same device only sets its bit again.
        /// </summary>
        private byte status = 0;

        //Multi ROI process
        private Boolean DrawEnable = false;
        
        private int pic_start_x = 0;
        private int pic_start_y = 0;
        private int rectWidth = 0;
        private int rectHeigh = 0;
        private int start_x = 0;
        private int start_y = 0;
        private int end_x = 0;
        private int end_y = 0;
        
        /// <summary>
        /// Static, so the buffers created in MultipleCameras_Load are shared by every instance of
        /// this form.
        /// </summary>
        static ROI.ROIStructBuff[,] M_RoiBuffer;
        static ROI.ThresholdGpioStruct[] M_AlarmGpio;
        private static System.Diagnostics.Process UpDateFirmware;
        static Bitmap pictureDrawBitmap;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Button button9;
        private Label label36;
        private ComboBox comboBox_DeviceID;
        private Button button_single;
        private TabControl tabControl1;
        private TabPage DistanceView;
        private TabPage DepthDataView;
        private Button ClearPointCloud;
        private SharpGL.SceneControl sceneControl1;
        private Timer timer_updateUI;
        private TextBox textBox2;
        private Label label_XY;
        private TextBox textBox_dist;
        private Label label6;
        private Label label4;
        private TextBox textBox_Sat;
        private Label label2;
        private TextBox textBox4;
        private Label label3;
        private TextBox textBox5;
        private TextBox textBox6;
        private Label label5;
        private PictureBox pictureBox8;
        private Label label7;
        private ComboBox comboBox_Mirror;
        private TextBox textBox_XYZ;
        private Label label1;
        private Button button4;
        private TextBox textBox_Attitude;
        private Label label8;
        private ToolStripMenuItem advanceToolStripMenuItem;
        private ToolStripMenuItem saveToUserProfileToolStripMenuItem;
        private ToolStripMenuItem retoreFactoryProfileToolStripMenuItem;
        private ToolStripMenuItem 边缘滤波使能ToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem 固件升级ToolStripMenuItem;
        private ToolStripMenuItem 设备信息ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem7;
        private MenuStrip menuStrip1;
        private TextBox textBox1;
        private Label label11;
        private ToolStripMenuItem 高级ToolStripMenuItem;
        private ToolStripMenuItem 连接ToolStripMenuItem;
        private ToolStripMenuItem 连接ToolStripMenuItem1;
        private ToolStripMenuItem 断开连接ToolStripMenuItem;
        private GroupBox groupBox2;
        private Label label13;
        private ComboBox comboBox4;
        private Label label12;
        private ComboBox comboBox3;
        private Label label10;
        private ComboBox comboBox2;
        private Label label9;
        private ComboBox comboBox1;
        private Button button2;
        private Button button3;
        private ToolStripMenuItem 获取姿态参数ToolStripMenuItem;
        private ToolStripMenuItem 保存姿态参数ToolStripMenuItem;
        private TabPage tabPage1;
        private PictureBox pictureBox9;
        private ComboBox comboBox_ROI_ID;
        private Label label14;
        private Button button_ClearROI;
        private Button button_DrawROI;
        private ComboBox comboBox_roi_group;
        private Label label15;
        private Timer timer_UpDateRoiGUI;
        private PictureBox pictureBox10;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox2;
        private PictureBox pictureBox3;
        private PictureBox pictureBox_Draw;
        private PictureBox pictureBox1;
        private TabControl tabControl2;
        private TabPage Settings;
        private TabPage RoiData;
        private NumericUpDown PixelNumber;
        private ComboBox ROI_THRID;
        private Label label25;
        private Label label17;
        private NumericUpDown ROITHR;
        private Label label21;
        private ComboBox ROIRT;
        private Label label16;
        private Button button1;
        private Button ClearROI;
        private Label label18;
        private TextBox textBox_CurrentRoiID;
        private TextBox textBox7;
        private Label label19;
        private Label label20;
        private Label label22;
        private TextBox ROI1CNT;
        private TextBox textBox_PixelNumber;
        private Label label23;
        private TextBox ROI1A;
        private TextBox ROI1MI;
        private Label label24;
        private Label AlarmLight;
        private Panel panel_Alarm;
        private Label Alarm1;
        private Label Alarm2;
        private Label Alarm0;
        private TextBox textBox_EndXY;
        private Label label26;
        private TextBox textBox_StartXY;
        private Label label28;
        private Label label27;
        private NumericUpDown ROIHYS;
        private ToolStripMenuItem 加载配置文件ToolStripMenuItem;
        private ToolStripMenuItem 保存ROI配置文件ToolStripMenuItem;
        private ToolStripMenuItem 加载ROI配置文件ToolStripMenuItem;

        public MultipleCameras()
        {
            InitializeComponent();
            
            g_params = SharedObjects.getInstance();

            // Re-parenting the overlay into the image box, with a transparent background and
            // origin (0, 0), lets what is drawn on the overlay show over the image beneath it; the
            // four following pairs are set up the same way.
            pictureBox_Draw.Parent = pictureBox1;
            pictureBox_Draw.BackColor = System.Drawing.Color.Transparent;
            pictureBox_Draw.Location = new System.Drawing.Point(0, 0);

            pictureBox2.Parent = pictureBox3;
            pictureBox2.BackColor = System.Drawing.Color.Transparent;
            pictureBox2.Location = new System.Drawing.Point(0, 0);

            pictureBox4.Parent = pictureBox5;
            pictureBox4.BackColor = System.Drawing.Color.Transparent;
            pictureBox4.Location = new System.Drawing.Point(0, 0);

            pictureBox6.Parent = pictureBox7;
            pictureBox6.BackColor = System.Drawing.Color.Transparent;
            pictureBox6.Location = new System.Drawing.Point(0, 0);

            pictureBox9.Parent = pictureBox10;
            pictureBox9.BackColor = System.Drawing.Color.Transparent;
            pictureBox9.Location = new System.Drawing.Point(0, 0);

            // Fixed to pictureBox10's size at construction; a Bitmap does not grow if the box is
            // later resized.
            pictureDrawBitmap = new Bitmap(pictureBox10.Width, pictureBox10.Height);
            // Twice the frame width and height, matching the 2×2 mosaic.
            M_DistanceBitmap = new Bitmap(SharedObjects.width * 2, SharedObjects.height * 2);
        }

        private void MultipleCameras_Load(object sender, EventArgs e)
        {
            asc.controllInitializeSize(this);

            // The running assembly's version is stored for shared use and appended to the window
            // title.
            SharedObjects.ClientVersion = Assembly.GetExecutingAssembly().GetName().Version;
            this.Text = "RALTERIX-3D-MultiCamerasForm  Example Optics Inc.   V" + SharedObjects.ClientVersion.ToString();
            sceneControl1.MouseWheel += sceneControl1_MouseWheel;

            this.comboBox_Mirror.Items.Clear();
            // Adds the enum values themselves, so the list shows member names in enum order.
            for (byte i = 0; i < (int)MirrorTypeDef.NumberOfMirrorTypeDef; i++)
            {
                this.comboBox_Mirror.Items.Add((MirrorTypeDef)i).ToString();
            }

            this.comboBox_roi_group.Items.Clear();
            // One entry per ROI group and one per ROI ID, labelled from 0 up to the counts held in
            // g_params.
            for (int i = 0; i < g_params.ROIGroupNumber; i++)
            {
                this.comboBox_roi_group.Items.Add(i.ToString());
            }

            this.comboBox_ROI_ID.Items.Clear();
            for (int i = 0; i < g_params.ROInumber; i++)
            {
                this.comboBox_ROI_ID.Items.Add(i.ToString());
            }

            MainForm.InitPens();
            // Fills the static ROI buffer and alarm GPIO table shared by all instances.
            MainForm.InitRoiStructBuff(out M_RoiBuffer, out M_AlarmGpio);

            MainForm.isColorDebugEnable = true;
            // The range fields are static on SharedObjects, so 0–15000 applies to everything that
            // reads them, not only to this form.
            SharedObjects.DistMaxRange = 15000;
            SharedObjects.DistMinRange = 0;

        }

        private void button_Continues(object sender, EventArgs e)
        {
            if (!isStart) return;

            // Start path switches every device to continuous mode and then sets the flag. Stop
            // path clears the flag first and then puts every device into MinOfRunModeType.
            if (!isStartFlag)
            {
                button9.Text = g_params.getLocalizationString("KEY_MAIN_STOP");
                button9.BackColor = Color.Red;
                foreach (AbstractDeviceClass dev in devList)
                {
                    HE201DeviceClass the_dev = (HE201DeviceClass)dev;
                    the_dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS);
                }
                isStartFlag = true;
            }
            else
            {
                isStartFlag = false; 
                foreach (AbstractDeviceClass dev in devList)
                {
                    HE201DeviceClass the_dev = (HE201DeviceClass)dev;
                    the_dev.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                }
                button9.Text = g_params.getLocalizationString("KEY_MAIN_START");
                button9.BackColor = Color.Orange;
            }
        }

        /// <summary>
        /// Corrects in place: ret_data is the same array as depth_data, so the caller's buffer
        /// changes and the returned value is that same reference. Each pixel's angle is its offset
        /// from (width/2, height/2) times the field of view per pixel, in radians.
        /// </summary>
        private static ushort[] OpticalConvert(ushort[] depth_data)
        {
            ushort[] ret_data = depth_data;
            ushort x0 = (ushort)(SharedObjects.width / 2);
            ushort y0 = (ushort)(SharedObjects.height / 2);
            double x_angle = ((SharedObjects.ViewAngleHorizontal / 180.0) * 3.1415926 / SharedObjects.width);
            double y_angle = ((SharedObjects.ViewAngleVertical / 180.0) * 3.1415926 / SharedObjects.height);
            double curent_x_angle = 0.0, curent_y_angle = 0.0;
            for (int y = 0; y < SharedObjects.height; y++)
            {
                curent_y_angle = (y - y0) * y_angle;
                for (int x = 0; x < SharedObjects.width; x++)
                {
                    // Only values below LOW_AMPLITUDE are corrected; all others pass through
                    // unchanged.
                    if (ret_data[x + y * SharedObjects.width] < SharedObjects.LOW_AMPLITUDE)
                    {
                        curent_x_angle = (x - x0) * x_angle;
                        if (curent_x_angle < 0.0) curent_x_angle = -curent_x_angle;
                        if (curent_y_angle < 0.0) curent_y_angle = -curent_y_angle;
                        // New value is the mean of value·cos(x angle) and value·cos(y angle). For
                        // 1000 with cosines 0.99 and 0.98: 990 + 980 = 1970, cast to ushort,
                        // shifted right once to 985.
                        ret_data[x + y * SharedObjects.width] = (ushort)(((ushort)(ret_data[x + y * SharedObjects.width] * Math.Cos(curent_x_angle)
                            + ret_data[x + y * SharedObjects.width] * Math.Cos(curent_y_angle)) >> 1));
                    }
                }
            }
            return ret_data;
        }

        /// <summary>
        /// Fills the shared pointClouds mosaic from every connected device. Slot 0 goes top-left, 1
        /// top-right, 2 bottom-left, 3 bottom-right, and only these four slots have a quadrant
        /// assigned. Each frame is read row by row with a running index, so frame pixel (x, y)
        /// lands at (x0 + x, y0 + y).
        /// </summary>
        public static void DistanceToXYZ(float[,,] pointClouds, bool flag)
        {
            int x0 = 0;
            int y0 = 0;
            for (int i = 0; i < ConnectNumber; i++)
            {
                if (i == 0 || i == 2)
                {
                    x0 = 0;
                    y0 = i == 0 ? 0 : SharedObjects.height;
                }
                else if (i == 1 || i == 3)
                {
                    x0 = SharedObjects.width;
                    y0 = i == 1 ? 0 : SharedObjects.height;
                }

                int index = 0;
                for (int y = y0; y < y0 + SharedObjects.height; y++)
                {
                    for (int x = x0; x < x0 + SharedObjects.width; x++)
                    {
                        // Without flag a point is the mosaic column, row and raw distance. With
                        // flag it is the projected x and y divided by 15 and z unchanged, e.g. x =
                        // 300 becomes 20.
                        if (!flag)
                        {
                            pointClouds[x, y, 0] = x;
                            pointClouds[x, y, 1] = y;
                            pointClouds[x, y, 2] = deviceInfo[i].DistanceBuff[index];
                        }
                        else
                        {
                            pointClouds[x, y, 0] = (float)deviceInfo[i].point_cloud_data.point_data[index].x / 15.0f;
                            pointClouds[x, y, 1] = (float)deviceInfo[i].point_cloud_data.point_data[index].y / 15.0f;
                            pointClouds[x, y, 2] = (float)deviceInfo[i].point_cloud_data.point_data[index].z;
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the form's thread through BeginInvoke and dispatches on the tag in args[0]; only
        /// DepthData does any work.
        /// </summary>
        private void updateUI(object[] args)
        {
            switch ((string)args[0])
            {
                case "Connected":
                    {
                        break;
                    }
                case "Disconnected":
                    {
                        string SerialNo = (string)args[1];
                        break;
                    }
                case "DepthData":
                    {
                        string SerialNo = (string)args[1];
                        HE201DeviceClass.DepthDataTypeDef dis = (HE201DeviceClass.DepthDataTypeDef)args[2];
                        int[] M_Distance = new int[SharedObjects.FRAMESIZE];
                        // args[3] is non-null only for the event that completed a set, so the
                        // mosaic bitmap changes once per full set.
                        if ((Bitmap)args[3] != null)  {   M_DistanceBitmap = (Bitmap)args[3];   }

                        int index = 0;
                        // Finds the slot whose serial matches the cleaned serial in args[1].
                        for (index = 0; index < ConnectNumber; index++)
                        {
                            if (SerialNo == deviceInfo[index].SerialNO)
                            {
                                break;
                            }
                        }

                        // Moved point-cloud z is truncated to int. In the other branch the local
                        // simply refers to the device's own buffer.
                        if (isMovePointCloudXYZ)
                        {
                            for (int x = 0; x < SharedObjects.FRAMESIZE; x++)
                            {
                                M_Distance[x] = (Int32)deviceInfo[index].point_cloud_data.point_data[x].z;
                            }
                        }
                        else
                        {
                            M_Distance = deviceInfo[index].DistanceBuff;
                        }
                        // Per-device bitmap at single-frame size, rebuilt on every frame from that
                        // device.
                        deviceInfo[index].DistanceBitmap = util.ToBMPmap(M_Distance, SharedObjects.width, SharedObjects.height);

                        break;
                    }
                case "Grayscale":
                    {
                        break;
                    }
                case "Calibration Done":
                        break;
                case "Calibration Zero Offset Done":
                        break;
            }
        }

        /// <summary>
        /// Turns each device event into an args array for updateUI, doing all frame processing here
        /// before posting. Connect and disconnect carry the raw device_id, grayscale carries only
        /// its tag, and init errors carry id and data, though updateUI has no case for them.
        /// </summary>
        public void newEventHandler(ISubjectEventArgs e)
        {
            object[] objs = new object[4];
            updateUIHandler d = new updateUIHandler(updateUI);
            if (e.e_type == ISubjectEvent.ISubject_Event_DevDisconnect)
            {
                objs[0] = "Disconnected";
                objs[1] = e.device_id;
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DevConnect)
            {
                objs[0] = "Connected";
                objs[1] = e.device_id;
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd)
            {
                switch ((HE201DeviceClass.SpecialRIDTypeDef)e.RID)
                {
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET:
                        {
                            objs[0] = "DepthData";

                            int[] RoiOutputData = new int[M_Distance.Length];
                            HE201DeviceClass.DepthDataTypeDef dis = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            // The frame is corrected before anything reads it, so the centre
                            // distance and every later step see corrected values.
                            dis.distance = OpticalConvert(dis.distance);
                            int index = 0;
                            int[] tempdata = new int[SharedObjects.FRAMESIZE];
                            // Placeholder at mosaic size; below it is either disposed and replaced
                            // by the ROI image or disposed and set to null.
                            Bitmap bitmap = util.ToBMPmap(tempdata, SharedObjects.width * 2, SharedObjects.height * 2);

                            // Slot lookup compares device_id without NUL characters and dashes. If
                            // no serial matches, index stays 0 and the frame is stored in slot 0.
                            for (int i = 0; i < ConnectNumber; i++)
                            {
                                if (e.device_id.Replace("\0", "").Replace("-", "") == deviceInfo[i].SerialNO)
                                {
                                    index = i;
                                    break;
                                }
                            }

                            deviceInfo[index].AmpAvg = dis.amplitude_average;
                            deviceInfo[index].SatCnt = dis.saturation_count;
                            // Centre pixel index, read before the edge filter runs: for a 4×4
                            // frame 16/2 - 4/2 = 6, which is row 1, column 2.
                            deviceInfo[index].CenterDistance = dis.distance[SharedObjects.width * SharedObjects.height / 2 - SharedObjects.width / 2];
                            deviceInfo[index].DistMin = dis.distance_min;
                            deviceInfo[index].DistAvg = dis.distance_average;
                            MainForm.PointCloudDataTypeDef point_cloud_data = new MainForm.PointCloudDataTypeDef();
                            point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                            
                            // Optional filter applied after the centre value is taken but before
                            // the frame is stored.
                            if (g_params.EdgeDetectionEnable)
                            {
                                dis.distance = MainForm.edgeNoiseCorrect(dis.distance, g_params.EdgeDetectionArgs);
                            }

                            // Copies into the existing device buffer, then mirrors it, projects it
                            // and optionally moves it. Each step reads the previous step's result
                            // from deviceInfo, so the order matters.
                            for (int j = 0; j < SharedObjects.FRAMESIZE; j++)
                            {
                                deviceInfo[index].DistanceBuff[j] = dis.distance[j];
                            }
                            DistanceMirror(deviceInfo[index].DistanceBuff, deviceInfo[index].mirrorType);
                            DistanceToPointCloud(index);
                            if (isMovePointCloudXYZ)
                            {
                                PointCloudRotateMove(index);
                            }

                            int x0 = 0;
                            int y0 = 0;
                            int q = 0;

                            // Same quadrant mapping as DistanceToXYZ; q walks the device frame
                            // linearly while (x, y) walk its quadrant.
                            if (index == 0 || index == 2)
                            {
                                x0 = 0;
                                y0 = index == 0 ? 0 : SharedObjects.height;
                            }
                            else if (index == 1 || index == 3)
                            {
                                x0 = SharedObjects.width;
                                y0 = index == 1 ? 0 : SharedObjects.height;
                            }
                            for (int y = y0; y < y0 + SharedObjects.height; y++)
                            {
                                for (int x = x0; x < x0 + SharedObjects.width; x++)
                                {
                                    if (isMovePointCloudXYZ)
                                    {
                                        M_Distance[x + y * M_Width] = (int)deviceInfo[index].point_cloud_data.point_data[q].z;
                                    }
                                    else
                                    {
                                        M_Distance[x + y * M_Width] = deviceInfo[index].DistanceBuff[q];
                                    }
                                    q++;
                                }
                            }
                            // Example: with 2 devices, slot 1 arriving after slot 0 gives status
                            // 3, which equals (1 << 2) - 1 and completes the set.
                            status |= (byte)(1 << index);
                            if (status == (1 << ConnectNumber) - 1)
                            {
                                FrameRateCnt++;

                                // Merged statistics: the smallest per-device minimum, the sum of
                                // saturation counts and the mean of the per-device averages.
                                DistMin = 0xFFFF;
                                DistAvg = 0;
                                SatCnt = 0;
                                for (int i = 0; i < ConnectNumber; i++)
                                {
                                    DistMin = (DistMin > deviceInfo[i].DistMin) ? deviceInfo[i].DistMin : DistMin;
                                    DistAvg += deviceInfo[i].DistAvg;
                                    SatCnt += deviceInfo[i].SatCnt;
                                }
                                DistAvg /= (UInt16)ConnectNumber;

                                // The whole point mosaic is rebuilt and handed to the renderer,
                                // then ROIProcessFunc turns the distance mosaic into the data for
                                // the bitmap.
                                DistanceToXYZ(pointClouds, isPointCloudConvert);

                                rendingPointCloudObj.updatePointClouds(pointClouds, M_Width, M_Height);

                                RoiOutputData = ROIProcessFunc(M_Distance, M_Width, M_Height);
                                bitmap.Dispose();
                                bitmap = util.ToBMPmap(RoiOutputData, M_Width, M_Height);


                                
                                // Clearing the mask starts collecting the next set.
                                status = 0;
                            }
                            else
                            {
                                // Incomplete set: no bitmap is sent, so updateUI keeps the
                                // previous mosaic image.
                                bitmap.Dispose();
                                bitmap = null;
                            }

                            // The cleaned serial is passed on so updateUI can match it against
                            // SerialNO directly.
                            objs[1] = e.device_id.Replace("\0", "").Replace("-", "");
                            objs[2] = dis;
                            objs[3] = bitmap;

                        }
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE:
                        {
                            objs[0] = "Grayscale";
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_INIT_ERROR:
                        objs[0] = "Init error";
                        objs[1] = e.device_id;
                        objs[2] = e.data;
                        break;
                }
            }
            // BeginInvoke needs a window handle and throws before one exists, so events arriving
            // earlier are dropped. The call returns without waiting for updateUI to run.
            if (this.IsHandleCreated)
                this.BeginInvoke(d, new object[] { objs });

        }
        /// <summary>
        /// This projects each distance pixel to x, y, z with a pinhole model. Pixels with distance
        /// 0 or less are set to the point (0, 0, 0).
        /// </summary>
        private static void DistanceToPointCloud(int indx)
        {
            // kx and ky are half the sensor width and height in pixel-size units, so kx -
            // PIXEL_WIDTH_SIZE * x is the signed offset of column x from the centre; columns left
            // of centre and rows above it give positive values. For width 4, kx = 2·pw: column 0
            // gives 2·pw, column 3 gives -pw. Only the header fields are set here; DistanceBuff
            // and point_data must already hold FRAMESIZE entries.
            double kx = MainForm.PIXEL_WIDTH_SIZE * (SharedObjects.width / 2);
            double ky = MainForm.PIXEL_HEIGHT_SIZE * (SharedObjects.height / 2);
            deviceInfo[indx].point_cloud_data.height = (UInt16)(SharedObjects.height);
            deviceInfo[indx].point_cloud_data.width = (UInt16)(SharedObjects.width);
            deviceInfo[indx].point_cloud_data.points = (UInt16)(SharedObjects.FRAMESIZE);


            for (int y = 0; y < SharedObjects.height; y++)
            {
                for (int x = 0; x < SharedObjects.width; x++)
                {
                    if (deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width] > 0)
                    {
                        // Distances beyond g_over_range keep the distance as z but use the raw
                        // column and row as x and y instead of a projection.
                        if (deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width] <= MainForm.g_over_range)
                        {
                            // Projection divides by focal length: with distance 1000, offset 2 and
                            // focal length 4, x becomes 500.
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].z = deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width];
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].x = deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width] * (kx - MainForm.PIXEL_WIDTH_SIZE * x) / MainForm.CAMERA_FOCAL_LENGTH;
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].y = deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width] * (ky - MainForm.PIXEL_HEIGHT_SIZE * y) / MainForm.CAMERA_FOCAL_LENGTH;
                        }
                        else
                        {
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].z = deviceInfo[indx].DistanceBuff[x + y * SharedObjects.width];
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].x = x;
                            deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width].y = y;
                        }
                    }
                    else
                    {
                        // 无距离的点置为原点，不保留上一帧已旋转平移过的坐标
                        deviceInfo[indx].point_cloud_data.point_data[x + y * SharedObjects.width] = new MainForm.PerPointCloudDataTypeDef();
                    }
                }
            }
        }
        /// <summary>
        /// Rotates every point of one device in place, then adds MoveXYZ. Degrees are converted
        /// with pi = 3.1415926, and only the first point_cloud_data.points entries are processed.
        /// </summary>
        private static void PointCloudRotateMove(int indx)
        {
            double pi = 3.1415926;

            double ax = (deviceInfo[indx].angle_x) / 180.0 * pi;
            double ay = (deviceInfo[indx].angle_y) / 180.0 * pi;
            double az = (deviceInfo[indx].angle_z) / 180.0 * pi;

            double px, py, pz;
            px = py = pz = 0.0;

            double[,] Rx = new double[3, 3] { { 1.0, 0.0, 0.0 },
                                              { 0.0, Math.Cos(ax), -Math.Sin(ax)},
                                              { 0.0, Math.Sin(ax), Math.Cos(ax) } };

            double[,] Ry = new double[3, 3] { { Math.Cos(ay), 0.0, Math.Sin(ay) },
                                              { 0.0, 1.0, 0.0 },
                                              { -Math.Sin(ay), 0.0, Math.Cos(ay) } };

            double[,] Rz = new double[3, 3] { { Math.Cos(az), -Math.Sin(az), 0.0 },
                                              { Math.Sin(az), Math.Cos(az), 0.0 },
                                              { 0.0, 0.0, 1.0 } };

            // R is the product Rz·Ry·Rx written out. Example: with ax = ay = 0 and az = 90, R maps
            // (1, 0, 5) to about (0, 1, 5) before the shift.
            double[,] R = new double[3, 3] { { Math.Cos(az)*Math.Cos(ay), Math.Cos(az)*Math.Sin(ay)*Math.Sin(ax) - Math.Sin(az)*Math.Cos(ax), Math.Cos(az)*Math.Sin(ay)*Math.Cos(ax) + Math.Sin(az)*Math.Sin(ax) },
                                             { Math.Sin(az)*Math.Cos(ay), Math.Sin(az)*Math.Sin(ay)*Math.Sin(ax) + Math.Cos(az)*Math.Cos(ax), Math.Sin(az)*Math.Sin(ay)*Math.Cos(ax) - Math.Cos(az)*Math.Sin(ax) },
                                             { -Math.Sin(ay), Math.Cos(ay)*Math.Sin(ax), Math.Cos(ay)*Math.Cos(ax) } };

            for (int point_index = 0; point_index < deviceInfo[indx].point_cloud_data.points; point_index++)
            {
                // Points with z above 65000 are reset to the origin instead of being moved.
                if (deviceInfo[indx].point_cloud_data.point_data[point_index].z> 65000.0)
                {
                    deviceInfo[indx].point_cloud_data.point_data[point_index].x = 0.0;
                    deviceInfo[indx].point_cloud_data.point_data[point_index].y = 0.0;
                    deviceInfo[indx].point_cloud_data.point_data[point_index].z = 0.0;
                }
                else
                {
                    // Results go to px, py and pz first so that all three rows read the unrotated
                    // x, y, z; writing x back before computing y would mix old and new values.
                    px = deviceInfo[indx].point_cloud_data.point_data[point_index].x * R[0, 0]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].y * R[0, 1]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].z * R[0, 2];

                    py = deviceInfo[indx].point_cloud_data.point_data[point_index].x * R[1, 0]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].y * R[1, 1]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].z * R[1, 2];

                    pz = deviceInfo[indx].point_cloud_data.point_data[point_index].x * R[2, 0]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].y * R[2, 1]
                        + deviceInfo[indx].point_cloud_data.point_data[point_index].z * R[2, 2];
                    deviceInfo[indx].point_cloud_data.point_data[point_index].x = px + deviceInfo[indx].MoveXYZ.x;
                    deviceInfo[indx].point_cloud_data.point_data[point_index].y = py + deviceInfo[indx].MoveXYZ.y;
                    deviceInfo[indx].point_cloud_data.point_data[point_index].z = pz + deviceInfo[indx].MoveXYZ.z;
                }
            }
        }
        /// <summary>
        /// Same rotation and shift as the in-place version, but with explicit angles and offset,
        /// writing into a new FRAMESIZE array so the input is left as it was. Entries past
        /// point_cloud_data.points stay zero, and points must not exceed FRAMESIZE.
        /// </summary>
        private static MainForm.PointCloudDataTypeDef PointCloudRotateMove(MainForm.PointCloudDataTypeDef point_cloud_data, MainForm.PerPointCloudDataTypeDef moveXYZ, double ax, double ay, double az)
        {
            MainForm.PointCloudDataTypeDef point_cloud_out = new MainForm.PointCloudDataTypeDef();
            point_cloud_out.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
            point_cloud_out.points = point_cloud_data.points;
            point_cloud_out.height = point_cloud_data.height;
            point_cloud_out.width = point_cloud_data.width;
            double pi = 3.1415926;

            ax = (ax) / 180.0 * pi;
            ay = (ay) / 180.0 * pi;
            az = (az) / 180.0 * pi;

            double[,] Rx = new double[3, 3] { { 1.0, 0.0, 0.0 },
                                              { 0.0, Math.Cos(ax), -Math.Sin(ax)},
                                              { 0.0, Math.Sin(ax), Math.Cos(ax) } };

            double[,] Ry = new double[3, 3] { { Math.Cos(ay), 0.0, Math.Sin(ay) },
                                              { 0.0, 1.0, 0.0 },
                                              { -Math.Sin(ay), 0.0, Math.Cos(ay) } };

            double[,] Rz = new double[3, 3] { { Math.Cos(az), -Math.Sin(az), 0.0 },
                                              { Math.Sin(az), Math.Cos(az), 0.0 },
                                              { 0.0, 0.0, 1.0 } };

            double[,] R = new double[3, 3] { { Math.Cos(az) * Math.Cos(ay), Math.Cos(az) * Math.Sin(ay) * Math.Sin(ax) - Math.Sin(az) * Math.Cos(ax), Math.Cos(az) * Math.Sin(ay) * Math.Cos(ax) + Math.Sin(az) * Math.Sin(ax) },
                                             { Math.Sin(az) * Math.Cos(ay), Math.Sin(az) * Math.Sin(ay) * Math.Sin(ax) + Math.Cos(az) * Math.Cos(ax), Math.Sin(az) * Math.Sin(ay) * Math.Cos(ax) - Math.Cos(az) * Math.Sin(ax) },
                                             { -Math.Sin(ay), Math.Cos(ay) * Math.Sin(ax), Math.Cos(ay) * Math.Cos(ax) } };


            for (int point_index = 0; point_index < point_cloud_data.points; point_index++)
            {
                if (point_cloud_data.point_data[point_index].z > 65000.0)
                {
                    point_cloud_out.point_data[point_index].x = 0.0;
                    point_cloud_out.point_data[point_index].y = 0.0;
                    point_cloud_out.point_data[point_index].z = 0.0;
                }
                else
                {
                    // Reading from the input while writing to a separate output lets every row use
                    // the original coordinates without temporaries.
                    point_cloud_out.point_data[point_index].x = point_cloud_data.point_data[point_index].x * R[0, 0]
                        + point_cloud_data.point_data[point_index].y * R[0, 1]
                        + point_cloud_data.point_data[point_index].z * R[0, 2];

                    point_cloud_out.point_data[point_index].y = point_cloud_data.point_data[point_index].x * R[1, 0]
                        + point_cloud_data.point_data[point_index].y * R[1, 1]
                        + point_cloud_data.point_data[point_index].z * R[1, 2];

                    point_cloud_out.point_data[point_index].z = point_cloud_data.point_data[point_index].x * R[2, 0]
                        + point_cloud_data.point_data[point_index].y * R[2, 1]
                        + point_cloud_data.point_data[point_index].z * R[2, 2];
                    point_cloud_out.point_data[point_index].x = point_cloud_out.point_data[point_index].x + moveXYZ.x;
                    point_cloud_out.point_data[point_index].y = point_cloud_out.point_data[point_index].y + moveXYZ.y;
                    point_cloud_out.point_data[point_index].z = point_cloud_out.point_data[point_index].z + moveXYZ.z;
                }
            }
            return point_cloud_out;
        }
    }
}
