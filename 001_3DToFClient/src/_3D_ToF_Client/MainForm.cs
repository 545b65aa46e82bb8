/*
 * Implements the client's main window for a time-of-flight camera: it wires the shared device
 * object to its command, pack and unpack helpers, shows the connect dialog on load, and after a
 * connection copies the device's state into the shared settings object and the menus. The static
 * g_params singleton holds the ROI buffers, alarm GPIO entries and advanced parameters that the
 * static helpers and the instance methods both write. After a connection, ConnectInitAndUpdataUI
 * reads the transport, keep-alive, packet type and operating mode. It then gets the ROI counts,
 * builds the pens and ROI buffers to those sizes, and only then calls LoadRoiParam and
 * LoadAdvanceParam, which fill those buffers from device queries.
 */
using System;
using SharpGL;
using SharpGL.SceneGraph;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Net.Sockets;
using System.Threading;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

namespace _3D_ToF_Client
{
    public partial class MainForm : Form, Utils.InterfaceObserver
    {
        /// <summary>
        /// Static so the static helpers InitPens and InitRoiStructBuff share it with instance code;
        /// the constructor, MainForm_Load and InitRoiStructBuff each reassign it from
        /// SharedObjects.getInstance().
        /// </summary>
        static SharedObjects g_params;

        /// <summary>
        /// Set from g_params.deviceObj in the constructor; every device query and setting in this
        /// class goes through it, so it stays null until the constructor has run.
        /// </summary>
        HE201DeviceClass HE201 = null;

        RendingPointCloudElem rendingPointCloudObj;//点云渲染实例化
        /// <summary>
        /// The wheel handler dereferences this effect, so it must be assigned before the scene
        /// control receives wheel input.
        /// </summary>
        SharpGL.SceneGraph.Effects.ArcBallEffect objectArcBallEffect;//光学效果实例化
        SharpGL.SceneGraph.Effects.ArcBallEffect axisArcBallEffect;
        /// <summary>
        /// Besides its name, this value is also written into the arcball scale by the wheel handler
        /// once the scale rises above 0.1.
        /// </summary>
        private const float near = 0.1f;
        private const float far=  10000f;
        public static int[,] OtherData;

        /// <summary>
        /// Shared Util instance obtained through its getInstance accessor at field initialisation.
        /// </summary>
        private Utils.Util util = Utils.Util.getInstance();

        bool mouseDownFlag = false;

        /// <summary>
        /// Records the initial control sizes in MainForm_Load so the layout can be scaled when the
        /// window is resized.
        /// </summary>
        factoryTools.AutoSizeFormClass asc = new factoryTools.AutoSizeFormClass();//变量声明与实例化
        /// <summary>
        /// Copied from SharedObjects once when the form is built; pointClouds below uses the same
        /// static sizes.
        /// </summary>
        public int width = SharedObjects.width, height = SharedObjects.height;

        private static System.Drawing.Bitmap DistanceBitmap;

        /// <summary>
        /// GetTickCount returns the milliseconds since system start as a 32-bit int, so it wraps
        /// after roughly 24.8 days of uptime when read as signed.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetTickCount();

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(IntPtr handle, string title);

        /// <summary>
        /// Module handles are declared as int here, so LoadLibrary's result is passed straight back
        /// to FreeLibrary in that form.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern int LoadLibrary(string lpAppName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        private static extern int FreeLibrary(int libHandle);

        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(uint beepType);

        private static System.Diagnostics.Process UpDateFirmware;

        DateTime last_time = DateTime.Now;

        /// <summary>
        /// Static, so every form instance and any other class reading it see one shared viewing
        /// mode.
        /// </summary>
        public static int distance_viewing_mode = 0;
        bool isRecording = false;

        /// <summary>
        /// Filled by GetTransportType in ConnectInitAndUpdataUI and then copied to
        /// SharedObjects.transport for use outside this form.
        /// </summary>
        private static HE201DeviceClass.TransportTypeDef getTransport;
        private Socket tcpServer;
        private Socket clientSocket;
        private Thread serverThread;

        private HE201DeviceClass.SpecialRIDTypeDef current_rid = default(HE201DeviceClass.SpecialRIDTypeDef);
        /// <summary>
        /// Three floats per pixel, indexed [column, row, component], where the components are x, y
        /// and z.
        /// </summary>
        public float[,,] pointClouds = new float[SharedObjects.width, SharedObjects.height, 3];
        private int FilterCount = 0;
        private HE201DeviceClass.HDRConfTypeDef Current_auto_hdr_conf = default(HE201DeviceClass.HDRConfTypeDef);
        /// <summary>
        /// Unsigned counter, so incrementing past uint.MaxValue wraps to zero without an exception
        /// in the default unchecked context.
        /// </summary>
        private uint keep_count = 0u;
        private bool serverStartFlag = false;

        #region 数据类型定义
        /// <summary>
        /// 单个点云数据 (x, y, z)
        /// </summary>
        public struct PerPointCloudDataTypeDef
        {
            /// <summary>
            /// Coordinates kept as double, unlike the float pointClouds array of the form.
            /// </summary>
            public double x;
            public double y;
            public double z;
        }
        /// <summary>
        /// 一帧点云数据，point_data 按行排列 (x + y * width)
        /// </summary>
        public struct PointCloudDataTypeDef
        {
            /// <summary>
            /// ushort fields cap each of width, height and points at 65535; with row-major layout,
            /// pixel (x=3, y=2) in a frame 10 wide sits at point_data[3 + 2 * 10] = 23.
            /// </summary>
            public ushort width;
            public ushort height;
            public ushort points;
            public PerPointCloudDataTypeDef[] point_data;
        }
        /// <summary>
        /// 障碍物信息：各极值点与整帧大小的像素缓存
        /// </summary>
        public struct ObstacleDataTypedef
        {
            /// <summary>
            /// Id is a byte, so at most 256 distinct obstacle identifiers fit before values repeat.
            /// </summary>
            public byte Id;
            public uint FrameCount;
            public ushort DistanceAverage;
            public uint PixelNumber;
            /// <summary>
            /// Extreme points of one obstacle in each direction, plus its nearest and farthest
            /// points, each stored as an x/y/z triple.
            /// </summary>
            public PerPointCloudDataTypeDef LeftPoint;
            public PerPointCloudDataTypeDef RightPoint;
            public PerPointCloudDataTypeDef UpperPoint;
            public PerPointCloudDataTypeDef DownPoint;
            public PerPointCloudDataTypeDef MinPoint;
            public PerPointCloudDataTypeDef MaxPoint;
            /// <summary>
            /// Per the header comment this is sized to a whole frame, not to the obstacle's own
            /// pixel count, so PixelNumber says how many entries are meaningful.
            /// </summary>
            public PerPointCloudDataTypeDef[] PixelBuffer;
        }
        /// <summary>
        /// 录制数据类型
        /// </summary>
        public enum RecordingDataType
        {
            /// <summary>
            /// Members take the values 0 to 7 in declaration order, so inserting or reordering a
            /// member changes the numeric value of every later one.
            /// </summary>
            HEAD_INFO,
            DEPTH_DATA,
            SIMPLE_DEPTH_DATA,
            FULL_ROI_DATA,
            SIMPLE_ROI_DATA,
            PIXEL_DATA,
            POINT_CLOUD_DATA,
            POINT_CLOUD_DATA_PLY,
        }
        private delegate void updateUIHandler(object[] args);
        #endregion

        #region 全局变量
        // 像元间距 0.02mm，镜头焦距 2.08mm (与 HE201DeviceClass.AutoDrawROI 相同)
        public const double PIXEL_WIDTH_SIZE = 0.02;
        /// <summary>
        /// Equal to PIXEL_WIDTH_SIZE, so pixels are treated as square.
        /// </summary>
        public const double PIXEL_HEIGHT_SIZE = 0.02;
        public const double CAMERA_FOCAL_LENGTH = 2.08;
        // 有效距离上限，65300 起为无效标记值
        public static int g_over_range = 65000;
        /// <summary>
        /// One int per pixel of a full frame, sized by SharedObjects.FRAMESIZE.
        /// </summary>
        public static int[] Distance = new int[SharedObjects.FRAMESIZE];
        public static int threshold_offset = 0;//障碍物分割阈值偏移
        public static int connected_pix_num_thre = 10;//连通域最小像素数
        public static int split_line = 10;//分割行数
        public static int column_split_ratio = 4;//列分割数
        /// <summary>
        /// Stored as 90 minus the entered angle per its comment, so an entered angle of 30 is held
        /// as 60 and the default 90 corresponds to an entered 0.
        /// </summary>
        public static int MountingAngle = 90;//安放角度 (90 - 输入角度)
        public static int MountingHeight = 0;//安放高度
        public static bool isPointCloudConvert = true;//距离转点云
        public static bool isMovePointCloudXYZ = false;
        public static bool isObstacle = false;
        public static bool isPlotChartView = false;
        public static bool isDistanceView = false;
        public static bool isReplayFlag = false;
        public static bool isColorDebugEnable = false;
        /// <summary>
        /// Starts as an empty array rather than null, so code that iterates it sees zero obstacles
        /// before any are detected.
        /// </summary>
        public static ObstacleDataTypedef[] obstacleDatas = new ObstacleDataTypedef[0];
        /// <summary>
        /// Replay period in milliseconds; 1000 plays one recorded frame per second.
        /// </summary>
        public static int period = 1000;//回放周期 ms
        public static string FileType = "";
        /// <summary>
        /// Fixed at five slots; readers index into it by position.
        /// </summary>
        public static object[] ReplayDataArgs = new object[5];
        public static double fps = 0;
        /// <summary>
        /// Base directory of the running application, fixed when the class is first used.
        /// </summary>
        public static string CUR_DIR = System.AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// isStart marks that a device is connected, while isStartFlag marks continuous
        /// measurement; ConnectInitAndUpdataUI sets the first true and the second false.
        /// </summary>
        bool isStart = false;//已连接
        bool isStartFlag = false;//连续测量中
        bool isRoiEnable = false;
        bool isPointCloudView = false;
        bool isRecordingPlyData = false;
        bool isRecDepthData = true;
        bool isKeepAlive = false;
        bool isHotKeyClick = false;
        bool ReplayZt = false;
        bool isExitThreadFlag = false;
        /// <summary>
        /// ushort statistics cap at 65535, which covers the distance range above g_over_range.
        /// </summary>
        ushort DistAvg = 0, AmpAvg = 0, AmpWhole = 0, SatCount = 0, DistMax = 0, DistMin = 0;
        int FrameRateCnt = 0;
        int tick_tock_count = 0;
        int obstacle_id = 0;
        int obstacle_number = 0;
        /// <summary>
        /// Holds DistanceSmoothAverageNumber whole frames back to back; with a count of 4 the
        /// buffer is 4 * FRAMESIZE ints and frame k starts at k * FRAMESIZE.
        /// </summary>
        private int[] MovingAverageFilterBuff = new int[SharedObjects.DistanceSmoothAverageNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// Same layout as the moving-average buffer, one frame per slot, DistanceMedianNumber
        /// slots.
        /// </summary>
        private int[] MedianFilterBuff = new int[SharedObjects.DistanceMedianNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// One int per sample rather than per pixel, sized by DistanceAverageNumber.
        /// </summary>
        private int[] AverageBuff = new int[SharedObjects.DistanceAverageNumber];
        #endregion

        /// <summary>
        /// Designer container for components such as the timers and tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls created by InitializeComponent; the constructor and the methods below read and
        /// write several of them, so they are null until InitializeComponent has run.
        /// </summary>
        private MenuStrip menuStrip1;
        private ToolStripMenuItem advanceToolStripMenuItem;
        private ToolStripMenuItem saveToUserProfileToolStripMenuItem;
        private ToolStripMenuItem clearUserProfileToolStripMenuItem;
        private ToolStripMenuItem retoreFactoryProfileToolStripMenuItem;
        private ToolStripMenuItem saveClientConfigurationFileToolStripMenuItem;
        private ToolStripMenuItem selectTheClientConfigurationFileToolStripMenuItem;
        private ToolStripMenuItem 重置波特率ToolStripMenuItem;
        private ToolStripMenuItem 高级参数设定ToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem 固件升级ToolStripMenuItem;
        private ToolStripMenuItem 设备信息ToolStripMenuItem;
        private ToolStripMenuItem langToolStripMenuItem;
        private ToolStripMenuItem chineseToolStripMenuItem;
        private ToolStripMenuItem englishToolStripMenuItem;
        private MenuStrip menuStrip2;
        private ToolStripMenuItem ConnectStatusToolStripMenuItem;
        private SplitContainer splitContainer1;
        private GroupBox groupBox1;
        private CheckBox checkBox3;
        private CheckBox checkBox1;
        private ToolStripMenuItem SNToolStripMenuItem;
        private ToolStripMenuItem SerialNumberToolStripMenuItem;
        private ToolStripMenuItem FWToolStripMenuItem;
        private ToolStripMenuItem VersionToolStripMenuItem;
        private ToolStripMenuItem COMToolStripMenuItem;
        private CheckBox checkBox2;
        private TextBox textBox2;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label6;
        private TextBox textBox_Sat;
        private TextBox textBox_dist;
        private System.Windows.Forms.Label label_Amplitude;
        private System.Windows.Forms.Label label_dist;
        private System.Windows.Forms.Label label4;
        private GroupBox groupBox3;
        private System.Windows.Forms.Label label11;
        private TextBox textBox1;
        private System.Windows.Forms.Timer timer_updateUI;
        private ToolStripMenuItem 敏感区域设置ToolStripMenuItem;
        private ToolTip toolTip1;
        private SharpGL.SceneControl sceneControl1;
        private Button ClearPointCloud;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBox5;
        private Button StartRecording;
        private Button StopRecRep;
        private Button StartReplay;
        private System.Windows.Forms.Label label58;
        private TrackBar trackBar_fps_set;
        private Button button_zt;
        private System.Windows.Forms.Label RecordingName;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label_fps_tip;
        private System.Windows.Forms.Timer timer_replay;
        private System.Windows.Forms.Timer timer_tock;
        private TabPage tabPage3;
        private CheckBox checkBox4;
        private NumericUpDown numericUpDown_connected_pix_num_thre;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label69;
        private TextBox textBox_obstale;
        private System.Windows.Forms.Label label66;
        private ToolStripMenuItem 连接ToolStripMenuItem;
        private ToolStripMenuItem 连接ToolStripMenuItem1;
        private ToolStripMenuItem 断开连接ToolStripMenuItem;
        private GroupBox groupBox2;
        private RadioButton radioButton_SimplePacket;
        private RadioButton radioButton_FullPacket;
        private ToolStripMenuItem 开始ToolStripMenuItem;
        private ToolStripMenuItem 单步测量ToolStripMenuItem;
        private GroupBox groupBox4;
        private RadioButton radioButton_2D;
        private RadioButton radioButton_3D;
        private ToolStripMenuItem 系统错误ToolStripMenuItem;
        private ToolStripMenuItem 边缘滤波使能ToolStripMenuItem;
        private GroupBox groupBox6;
        private Button button1;
        private TextBox textBox_Angle;
        private CheckBox checkBox_ConvertPointCloud;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private TextBox textBox_hight;
        private CheckBox checkBox6;
        private NumericUpDown numericUpDown1;
        private Button button2;
        private TrackBar trackBar2;
        private TrackBar trackBar1;
        private NumericUpDown numericUpDown5;
        private NumericUpDown numericUpDown4;
        private System.Windows.Forms.Timer timer_keepAlive;
        private System.Windows.Forms.Label label_heart;
        private ToolStripMenuItem 保存通信配置ToolStripMenuItem1;
        private ToolStripMenuItem 心跳检测toolStripMenuItem;
        private RadioButton radioButton_RecDepthData;
        private RadioButton radioButton_RecPointData;
        private ToolStripMenuItem 距离滤波ToolStripMenuItem;
        private Button button3;
        private Button button_CreatServer;
        private ToolStripMenuItem toolStripMenuItem1;

        /// <summary>
        /// Builds the controls and then gives the shared device object its command object, packer
        /// and unpacker before turning on notifications.
        /// </summary>
        public MainForm()
        {
            // Must come first, because the lines below attach to sceneControl1 and set the
            // trackBar and numericUpDown controls it creates.
            InitializeComponent();

            g_params = SharedObjects.getInstance();

            // A direct cast, so it throws InvalidCastException if deviceObj holds another type.
            HE201 = (HE201DeviceClass)g_params.deviceObj;

            HE201CommandClass commandObj = HE201CommandClass.getInstance();
            Utils.Pack packObj = new Utils.Pack(409600);
            // Pack and Unpack each get their own CRCClass instance rather than sharing one.
            packObj.setCRCObj(new Utils.CRCClass());
            commandObj.setPackObject(packObj);

            // The command object is configured with its packer before being handed to the device,
            // so the device receives it ready to build packets.
            HE201.setCommandObject(commandObj);
            Utils.Unpack unpackObj = new Utils.Unpack();
            unpackObj.setCRCObject(new Utils.CRCClass());

            HE201.setUnpackObj(unpackObj);

            // Registers this form through Utils.InterfaceObserver for the E_NOTIFY_CAMERA_CHANGED
            // event only.
            HE201.addObserver(this, Utils.ISubjectEvent.E_NOTIFY_CAMERA_CHANGED);

            SimpleTransportFactoryClass transport_factory = new SimpleTransportFactoryClass();

            // Notifications are enabled only after the observer is registered.
            HE201.setEnableNotify(true);

            // Attached in code rather than the designer; each wheel turn over the scene calls
            // sceneControl1_MouseWheel.
            this.sceneControl1.MouseWheel += new MouseEventHandler(this.sceneControl1_MouseWheel);
            MainInitLanguage();
            // isColorDebugEnable is static and starts false, so these four controls stay hidden
            // unless it is set before the form is built.
            trackBar1.Visible = isColorDebugEnable;
            trackBar2.Visible = isColorDebugEnable;
            numericUpDown4.Visible = isColorDebugEnable;
            numericUpDown5.Visible = isColorDebugEnable;
        }
        #region 滚轮缩放
        /// <summary>
        /// Zooms by changing the arcball scale: WinForms reports a Delta of ±120 per notch, so one
        /// notch moves the scale by 0.012, and scrolling forward (positive Delta) shrinks it. The
        /// lower bound is 0.014, e.g. a scale of 0.02 after one forward notch would be 0.008 and is
        /// raised to 0.014.
        /// </summary>
        void sceneControl1_MouseWheel(object sender, MouseEventArgs e)//滚轮用于点云放大和缩小
        {
            objectArcBallEffect.ArcBall.Scale -= e.Delta * 0.0001f;
            if (objectArcBallEffect.ArcBall.Scale < 0.014)
            { objectArcBallEffect.ArcBall.Scale = 0.014f; }
            else if (objectArcBallEffect.ArcBall.Scale > 0.1)
            {
                objectArcBallEffect.ArcBall.Scale = near;
            }
        }
        #endregion
        private void menuStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }
        /// <summary>
        /// Runs once when the form first loads: records control sizes, shows the connect dialog
        /// modally, and sets the title and menu state from the shared settings.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)//窗体初始
        {
            // Called before anything alters the layout, so the recorded sizes are the designer's
            // originals.
            asc.controllInitializeSize(this);           //显示界面窗口自适应
            connect con = connect.getInstance();
            con.StartPosition = FormStartPosition.CenterParent;
            // ShowDialog blocks here until the connect window closes, so connect.isConnect and
            // connect.isOfflineMode are final by the next check.
            System.Windows.Forms.DialogResult result = con.ShowDialog(); //弹出串口连接窗口
            // Version of the running assembly, stored globally and appended to the window title.
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            SharedObjects.ClientVersion = version;
            this.Text = "RALTERIX-3D-Client   Raldalia Technologies Co., Ltd.    V" + version.ToString();
            // Only a failed connection that was not switched to offline mode closes the window;
            // offline mode continues without a device.
            if ((connect.isConnect == false) && (connect.isOfflineMode == false))
            {
                Close();
            }

            // Fetched again after the dialog so the lines below read the settings the dialog may
            // have changed.
            g_params = SharedObjects.getInstance();

            // The edge-filter menu tick mirrors the stored setting rather than querying the
            // device.
            边缘滤波使能ToolStripMenuItem.Checked = g_params.EdgeDetectionEnable;

            // Only English changes the menu ticks; any other language keeps the designer defaults.
            if (SharedObjects.Language == SharedObjects.language_enum_t.EN_US)
            {
                chineseToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
            }
            // Called again after the dialog so the texts follow a language chosen there.
            MainInitLanguage();
            // Hidden on every load regardless of device state.
            距离滤波ToolStripMenuItem.Visible = false;
        }

        #region MyRegion

        /// <summary>
        /// Gives ROI i the colour at i modulo 8, so with 10 ROIs the ninth and tenth reuse Lime and
        /// Blue; PenColor must already hold at least ROInumber entries.
        /// </summary>
        public static void InitPens()
        {
            Color[] colorTable = new Color[]{Color.Lime,Color.Blue,
                                            Color.Yellow,Color.DeepPink,Color.Purple,Color.Pink,
                                            Color.White,Color.Brown};
                        
            for (int i = 0; i <  SharedObjects.getInstance().ROInumber; i++)
            {
                SharedObjects.getInstance().PenColor[i] = colorTable[i % colorTable.Length];
            }
        }
        
        /// <summary>
        /// Allocates fresh ROI and GPIO arrays sized from the current ROIGroupNumber, ROInumber and
        /// ThresholdNumber and fills defaults; because both are out parameters, any earlier buffers
        /// passed in are replaced, not cleared.
        /// </summary>
        public static void InitRoiStructBuff(out ROI.ROIStructBuff[,] RoiBuffer, out ROI.ThresholdGpioStruct[] gpio)
        {
            // Static method, so it refreshes the static g_params itself before reading the counts.
            g_params = SharedObjects.getInstance();

            RoiBuffer = new ROI.ROIStructBuff[g_params.ROIGroupNumber, g_params.ROInumber];            
            gpio = new ROI.ThresholdGpioStruct[g_params.ROIGroupNumber];
            
            for (byte i = 0; i < g_params.ROIGroupNumber; i++)
            {
                // Every group starts with its alarm output disabled on "GPOUT_1"; LoadRoiParam
                // later converts that name to pick which output to query.
                gpio[i].GpioEnable = "DISABLE";
                gpio[i].Polarity = false;
                gpio[i].GpioOut = "GPOUT_1";

                for (byte j = 0; j < g_params.ROInumber; j++)
                {
                    RoiBuffer[i, j].AlarmStat = 0;
                    RoiBuffer[i, j].AmpAvg = 0;
                    RoiBuffer[i, j].AmpValid = 0;
                    RoiBuffer[i, j].DistAvg = 0;
                    RoiBuffer[i, j].DistMax = 0;
                    RoiBuffer[i, j].DistMin = 0;
                    RoiBuffer[i, j].endPosition_x = 0;
                    RoiBuffer[i, j].endPosition_y = 0;
                    // Each ROI starts with its column index as its id; LoadRoiParam overwrites it
                    // with the id the device reports.
                    RoiBuffer[i, j].RoiId = j;
                    RoiBuffer[i, j].RoiIDEnable = false;
                    RoiBuffer[i, j].SatCount = 0;
                    RoiBuffer[i, j].startPosition_x = 0;
                    RoiBuffer[i, j].startPosition_y = 0;
                    RoiBuffer[i, j].ExternValid = false;

                    // Each ROI gets its own threshold array; LoadRoiParam writes into these
                    // elements, so they must exist before it runs.
                    RoiBuffer[i, j].threshold = new ROI.ThrsholdStruct[g_params.ThresholdNumber];

                    for (byte k = 0; k < g_params.ThresholdNumber; k++)
                    {
                        RoiBuffer[i, j].threshold[k].AlarmType = "DISABLE";
                        RoiBuffer[i, j].threshold[k].hysteresis = 0;
                        RoiBuffer[i, j].threshold[k].Id = 0;
                        RoiBuffer[i, j].threshold[k].ThrsholdEnable = false;
                        RoiBuffer[i, j].threshold[k].Threshold = 0;
                        RoiBuffer[i, j].threshold[k].Positive = true;
                        // The reference type is stored as a localized display string, not an enum
                        // value.
                        RoiBuffer[i, j].threshold[k].ReferenceType = g_params.getLocalizationString("KEY_MAIN_DIST_AVG");
                        // Defaults to 1, the same floor LoadRoiParam applies when the device
                        // reports 0.
                        RoiBuffer[i, j].threshold[k].pixel_number_threshold = (byte)(1);

                    }

                }
            }
        }
        /// <summary>
        /// Reads the device's current ROI group and fills only that group's row of RoiBuffer, then
        /// that group's alarm GPIO entry. It returns false at the first failed ROI or GPIO read,
        /// leaving the ROIs already copied in place.
        /// </summary>
        private Boolean LoadRoiParam()
        {
            HE201DeviceClass.ROIConfTypeDef RoiInfo = new HE201DeviceClass.ROIConfTypeDef();
            byte RoiGroudID = 0;

            // The returned status is not checked, so RoiGroudID stays 0 if the call does not set
            // it to something else.
            HE201.GetROIGroupID(out RoiGroudID);
            g_params.CurrentROIGroupID = RoiGroudID;
            // Loops over the ROI count from GetNumberOfROI; RoiBuffer and each threshold array
            // must already be that size, which InitRoiStructBuff guarantees when called first.
            for (byte i = 0; i < g_params.ROInumber; i++)
            {
                if (!HE201.GetROIConfById(i, out RoiInfo) ) return false;

                g_params.RoiBuffer[RoiGroudID, i].RoiId = RoiInfo.id;
                g_params.RoiBuffer[RoiGroudID, i].RoiIDEnable = RoiInfo.enable;
                g_params.RoiBuffer[RoiGroudID, i].startPosition_x = RoiInfo.left_top_x;
                g_params.RoiBuffer[RoiGroudID, i].startPosition_y = RoiInfo.left_top_y;
                g_params.RoiBuffer[RoiGroudID, i].endPosition_x = RoiInfo.right_bottom_x;
                g_params.RoiBuffer[RoiGroudID, i].endPosition_y = RoiInfo.right_bottom_y;

                for (byte j = 0; j < g_params.ThresholdNumber; j++)
                {
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].Threshold = RoiInfo.hysteresis_conf[j].threshold;
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].hysteresis = RoiInfo.hysteresis_conf[j].hysteresis;
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].ThrsholdEnable = RoiInfo.hysteresis_conf[j].enable;
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].Positive = RoiInfo.hysteresis_conf[j].positive;
                    // The enum value's name is passed as a string and turned into the display text
                    // by Setting.ROIReferenceTypeToString.
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].ReferenceType = Setting.ROIReferenceTypeToString(RoiInfo.ref_type[j].ToString());
                    // Only ROI_ALARM_GPIO maps to the localized alarm text; every other alarm type
                    // is shown as "DISABLE".
                    g_params.RoiBuffer[RoiGroudID, i].threshold[j].AlarmType = (RoiInfo.alarm_type[j] == HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO) ? g_params.getLocalizationString("KEY_ROI_ALARM") : "DISABLE";

                    // A device value of 0 is stored as 1, so the stored pixel count is never below
                    // 1; other values are cast to byte.
                    if (RoiInfo.pixel_number_threshold[j] == 0)
                    {
                        g_params.RoiBuffer[RoiGroudID, i].threshold[j].pixel_number_threshold = 1;
                    }
                    else
                    {
                        g_params.RoiBuffer[RoiGroudID, i].threshold[j].pixel_number_threshold = (byte)(RoiInfo.pixel_number_threshold[j]);
                    }

                }

            }

            HE201DeviceClass.GPIOOutConfTypeDef GPIO = new HE201DeviceClass.GPIOOutConfTypeDef();

            // The output to query comes from the group's stored output name, which is "GPOUT_1"
            // right after InitRoiStructBuff.
            GPIO.gpio = StringToGPIOTypeDef(g_params.AlarmGpio[g_params.CurrentROIGroupID].GpioOut, true);
            if (!HE201.GetGPIOOutConf(GPIO.gpio, out GPIO)) return false;
            else
            {
                // Functions not listed here leave GpioEnable at its previous value, "DISABLE"
                // after InitRoiStructBuff.
                switch (GPIO.function)
                {
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_DISABLE:
                        g_params.AlarmGpio[g_params.CurrentROIGroupID].GpioEnable = "DISABLE";
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD0_ALARM:
                        g_params.AlarmGpio[g_params.CurrentROIGroupID].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR0");
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD1_ALARM:
                        g_params.AlarmGpio[g_params.CurrentROIGroupID].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR1");
                        break;
                    case HE201DeviceClass.GPOutFunctionTypeDef.GPOUT_FUNC_ROI_THRESHOLD2_ALARM:
                        g_params.AlarmGpio[g_params.CurrentROIGroupID].GpioEnable = g_params.getLocalizationString("KEY_ROI_THR");
                        break;
                }

                // High polarity is stored as true and every other polarity as false.
                g_params.AlarmGpio[g_params.CurrentROIGroupID].Polarity = (GPIO.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH ? true : false);
                return true;
            }
        }
        /// <summary>
        /// Queries the advanced settings in sequence into g_params.AdvanceParamBuffer and returns
        /// false at the first failed query. Only the MISC and mounting failures show a message box,
        /// and fields filled before a failure keep their new values.
        /// </summary>
        private Boolean LoadAdvanceParam()
        {
            // The run mode is set before the reads, as ConnectInitAndUpdataUI also does before its
            // own queries.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            if (!HE201.getIntegTime(out g_params.AdvanceParamBuffer.IntegrationTime)) return false;
            if (!HE201.GetDistanceOffset(out g_params.AdvanceParamBuffer.DistanceOffset)) return false;
            if (!HE201.GetDevAddr(out g_params.AdvanceParamBuffer.UserDevID)) return false;

            HE201DeviceClass.DistortionConfTypeDef distortion = new HE201DeviceClass.DistortionConfTypeDef();
            if (!HE201.GetDistortionConf(out distortion)) return false;
            g_params.AdvanceParamBuffer.InterferenceDeleteEnable = (distortion.enable) ? "Enable" : "Disable";

            HE201DeviceClass.FactoryMISCParam factoryMISCParam = new HE201DeviceClass.FactoryMISCParam();
            if (!HE201.GetFactoryMISCParam(out factoryMISCParam))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                return false;
            }

            // The illumination modulation frequency enum is stored as its integer value in text,
            // e.g. a member with value 2 becomes "2".
            g_params.AdvanceParamBuffer.MultiCameraID = ((int)factoryMISCParam.illumModFreq).ToString();

            g_params.AdvanceParamBuffer.AmpMin = factoryMISCParam.amplitude_min;

            HE201DeviceClass.OpticalParamConfTypeDef optical = new HE201DeviceClass.OpticalParamConfTypeDef();
            if (!HE201.GetOpticalParamConf(out optical)) return false;

            g_params.AdvanceParamBuffer.OpticalEnable = optical.enable;
            // View angles go into static SharedObjects fields rather than the advanced-parameter
            // buffer.
            SharedObjects.ViewAngleHorizontal = optical.viewing_angle_horiz;
            SharedObjects.ViewAngleVertical = optical.viewing_angle_vertical;

            HE201DeviceClass.HDRConfTypeDef HdrParam = new HE201DeviceClass.HDRConfTypeDef();
            if (!HE201.GetHDRConfig(out HdrParam)) return false;

            // The HDR mode enum name has underscores turned into hyphens, so a member named
            // AUTO_HDR would be stored as "AUTO-HDR".
            g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode =HdrParam.hdr_mode.ToString().Replace("_", "-");
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration = HdrParam.super_hdr_max_integration;
            g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number = HdrParam.super_hdr_frame_number;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed = HdrParam.qualtity_overexposed;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious = HdrParam.qualtity_overexposed_serious;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak = HdrParam.qualtity_weak;
            g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious = HdrParam.qualtity_weak_serious;
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration = HdrParam.simple_hdr_max_integration;
            g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration = HdrParam.simple_hdr_min_integration;


            int num_gpio_in = 1;
            int num_gpio_out = 1;
            if (!HE201.GetNumberOfGPIO(out num_gpio_in, out num_gpio_out))
            {
                // Falls back to one input and one output if the count query fails, so the loop
                // below still runs once.
                num_gpio_in = num_gpio_out = 1;
            }
            g_params.AdvanceParamBuffer.GpioIn = new AdvanceParamSettings.GpioInParam[num_gpio_in];


            HE201DeviceClass.GPIOInConfTypeDef GpioIn = new HE201DeviceClass.GPIOInConfTypeDef();

            for (int gpio_num = 0; gpio_num < num_gpio_in; gpio_num++)
            {
                // Adds the index to GPIN_1, which relies on the input enum members having
                // consecutive values.
                GpioIn.gpio = HE201DeviceClass.GPIOTypeDef.GPIN_1 + gpio_num;
                if (!HE201.GetGPIOInConf(GpioIn.gpio, out GpioIn)) return false;
                // Any input function other than disabled is shown as "CAPTURE START".
                g_params.AdvanceParamBuffer.GpioIn[gpio_num].GPFunc = (GpioIn.function == HE201DeviceClass.GPInFunctionTypeDef.GPIN_FUNC_DISABLE) ? "DISABLE" : "CAPTURE START";
                g_params.AdvanceParamBuffer.GpioIn[gpio_num].GPPolarity = (GpioIn.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH ? true : false);
                g_params.AdvanceParamBuffer.GpioIn[gpio_num].GPIN = GpioIn.gpio.ToString();
            }


            HE201DeviceClass.SmoothFilterConfTypeDef smoothingFilter = new HE201DeviceClass.SmoothFilterConfTypeDef();
            if (!HE201.GetSmoothFilterConf(out smoothingFilter)) return false;

            // Filter types not listed leave FilterType at the struct's default.
            switch (smoothingFilter.type)
            {
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_DISABLE:
                    g_params.AdvanceParamBuffer.FilterType = "DISABLE";
                    break;
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_AVERAGE:
                    g_params.AdvanceParamBuffer.FilterType = "AVERAGE";
                    break;
                case HE201DeviceClass.SmoothFilterTypeDef.SMOOTH_FILTER_GAUSS:
                    g_params.AdvanceParamBuffer.FilterType = "GAUSS";
                    break;
            }
            g_params.AdvanceParamBuffer.FilterArg = smoothingFilter.arg1.ToString();

            HE201DeviceClass.DistanceFilterConfTypeDef distanceFilter = new HE201DeviceClass.DistanceFilterConfTypeDef();
            if (!HE201.GetDistanceFilterConf(out distanceFilter)) return false;

            // A filter type of 0 maps to "DISABLE"; every other value maps to "SIMPLE-KALMAN".
            g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode = (int)(distanceFilter.filter_type) == 0 ? "DISABLE" : "SIMPLE-KALMAN";
            g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold = distanceFilter.kalman_threshold;
            g_params.AdvanceParamBuffer.KalmanParam.kalman_K = distanceFilter.kalman_K;
            g_params.AdvanceParamBuffer.KalmanParam.num_check = distanceFilter.num_check;

            HE201DeviceClass.MountingAngleParamTypeDef mountingConfig = new HE201DeviceClass.MountingAngleParamTypeDef();

            if (!HE201.GetMountingParamConf(out mountingConfig))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"));
                return false;
            }
            g_params.AdvanceParamBuffer.MountConf.enable = mountingConfig.enable;
            g_params.AdvanceParamBuffer.MountConf.angle_vertical = mountingConfig.angle_vertical;

            Boolean enable;
            // The return values of the two AMR getters are not checked, so whatever the out
            // arguments hold afterwards is stored even if the call failed.
            HE201.GetAMRDetectEn(out enable);
            g_params.AdvanceParamBuffer.AmrEnable = enable;

            byte threshold;
            HE201.GetAMRThreshold(out threshold);
            g_params.AdvanceParamBuffer.AmrThreshold = threshold;

            return true;
        }

        /// <summary>
        /// Sets up the form after a connection: shows transport, keep-alive, version, packet type
        /// and mode, then rebuilds and loads the ROI and advanced settings. It returns false when
        /// not connected or when either load fails; args[3] must hold the firmware version text.
        /// </summary>
        private bool ConnectInitAndUpdataUI(object[] args)
        {
            if (connect.isConnect == false) return false;
            isStart = true;
            ConnectStatusToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_CONNECTED");
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            HE201.GetTransportType(out getTransport);
            SharedObjects.transport = getTransport;

            // Serial and USB links show the COM port name; Ethernet shows the stored IP; any other
            // transport leaves both menu texts unchanged.
            if (getTransport == HE201DeviceClass.TransportTypeDef.TRANSPORT_RS232 || getTransport == HE201DeviceClass.TransportTypeDef.TRANSPORT_USB)
            {
                COMToolStripMenuItem.Text = UartSettingForm.com;
                重置波特率ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_RESET_BAUD_RATE");
            }
            else if (getTransport == HE201DeviceClass.TransportTypeDef.TRANSPORT_ETHERNET)
            {
                COMToolStripMenuItem.Text = g_params.ethernet_conf.ip;
                重置波特率ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_RESET_SERVER_IP");
            }

            Boolean keepAliveFlag = false;
            UInt32 keepAliveTime = 0;
            HE201.GetKeepAliveConf(out keepAliveFlag, out keepAliveTime);
            心跳检测toolStripMenuItem.Checked = keepAliveFlag;
            // The keep-alive timer runs only when the device reports keep-alive on, ticking every
            // 950 ms after an immediate first KeepAlive call.
            if (keepAliveFlag == true)
            {
                HE201.SetKeepAliveTime(keepAliveTime);
                HE201.KeepAlive();
                timer_keepAlive.Enabled = true;
                timer_keepAlive.Interval = 950;
                timer_keepAlive.Start();
            }

            // Continuous measurement is marked off, and the start menu item shows the start text
            // in lime to match.
            isStartFlag = false;
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            开始ToolStripMenuItem.BackColor = Color.Lime;

            // A direct cast, so a non-string in args[3] throws InvalidCastException.
            VersionToolStripMenuItem.Text = (string)args[3];
            SerialNumberToolStripMenuItem.Text = SharedObjects.factoryInfo;


            HE201DeviceClass.PacketTypeDef packetType;
            HE201.GetPacketType(out packetType);
            // Any packet type other than PACKET_FULL is shown as the simple packet.
            SharedObjects.FullPacketType = packetType == HE201DeviceClass.PacketTypeDef.PACKET_FULL ? true : false;
            if (SharedObjects.FullPacketType)
            {
                radioButton_FullPacket.Checked = true;
            }
            else
            {
                radioButton_SimplePacket.Checked = true;
            }


            // Defaults are set first because these getters take ref arguments and read the current
            // value.
            HE201DeviceClass.OpModeTypeDef opMode = HE201DeviceClass.OpModeTypeDef.MinOfOpMode;
            HE201DeviceClass.OutputDataTypeDef outputDataType = HE201DeviceClass.OutputDataTypeDef.OUTPUT_DISTANCE;

            HE201.getOpMode(ref opMode);
            HE201.getOutputDataType(ref outputDataType);

            // 2D is selected only when both the grayscale-LED mode and grayscale output are
            // reported; any other combination shows 3D.
            if ((opMode == HE201DeviceClass.OpModeTypeDef.GRAYSCALE_LED) && (outputDataType == HE201DeviceClass.OutputDataTypeDef.OUTPUT_GRAYSCALE))
            {
                radioButton_2D.Checked = true;
            }
            else
            {
                radioButton_3D.Checked = true;
            }

            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            // The ROI and threshold counts must be read before the next three calls, which size
            // and fill arrays from them.
            HE201.GetNumberOfROI(out g_params.ROInumber,out g_params.ThresholdNumber);
            InitPens();
            InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
            if (!LoadRoiParam())
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_ROI") + g_params.getLocalizationString("KEY_MAIN_INIT_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                return false;
            }

            // A new struct replaces any earlier advanced settings before LoadAdvanceParam fills
            // it.
            g_params.AdvanceParamBuffer = new AdvanceParamSettings.AdvanceParamStruct();
            if (!LoadAdvanceParam())
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_ADVANCE") + g_params.getLocalizationString("KEY_MAIN_INIT_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                return false;
            }

            return true;
        }
        #endregion
    }
}
