using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Windows.Forms;
using SharpGL;
using SharpGL.SceneGraph;
using SharpGL.SceneGraph.Assets;
using Utils;
using static _3D_ToF_Client.Handle_Image;
using static _3D_ToF_Client.MainForm;
using static _3D_ToF_Client.ROI;
using static _3D_ToF_Client.ROIMsg;

namespace _3D_ToF_Client
{
    public partial class MultipleCameras : Form, InterfaceObserver
    {
        private static bool isStart = false; 
        public static int MouseClickX = 0;
        public static int MouseClickY = 0;
        public static int MouseClickIndx = 0;
        public static int MouseClickDeviceIndx = 0;
        private static bool isStartFlag = false;
        public static int MAX_DEVICE_NUMBER = 20;
        public static bool isMutileCameras = false; //true:启用多目   false:启用单目
        public static int ConnectNumber = 0;
        /// <summary>
        /// Copied once at type initialization, so later changes to SharedObjects.width/height are
        /// not picked up here.
        /// </summary>
        private static int width = SharedObjects.width;
        private static int height = SharedObjects.height;
        private static int w = width;
        private static int h = height;
        private static bool isPointCloudConvert = false;
        private static bool isMovePointCloudXYZ = false;
        /// <summary>
        /// Sized by MAX_DEVICE_NUMBER at static initialization; raising MAX_DEVICE_NUMBER later
        /// does not resize these arrays.
        /// </summary>
        private static bool[] isRoiSettingsFlag = new bool[MAX_DEVICE_NUMBER]; //判断是否处于roi设置状态
        /// <summary>
        /// Struct array: elements start with null strings, arrays and bitmap, so each slot must be
        /// filled before its members are used.
        /// </summary>
        public static MultiCamerasInfo[] deviceInfo = new MultiCamerasInfo[MAX_DEVICE_NUMBER];
        /// <summary>
        /// A byte, so it can only address device slots 0 to 255.
        /// </summary>
        private static byte isDeviceIndx = 0;
        public static bool isConverFlag = false;
        private static bool isViewStatus = false;
        private static MultiCamerasInfo[] isViewDeviceInfo = new MultiCamerasInfo[MAX_DEVICE_NUMBER];
        private static int[] isViewIndx = new int[MAX_DEVICE_NUMBER];
        private static byte CurrentRoiID = 0;
        private static bool picMouseDownFlag = false;
        /// <summary>
        /// -1 is kept distinct from every valid ROI ID.
        /// </summary>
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
            /// Values are sequential from zero; NumberOfMirrorTypeDef must stay last so it equals
            /// the count of real mirror modes (4 here).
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
            public string SerialNO;
            public string version;
            public string portName;
            public int[] DistanceBuff;
            public PointCloudDataTypeDef point_cloud_data;
            public MirrorTypeDef mirrorType;
            public Bitmap DistanceBitmap;
            public ushort CenterDistance;       //中心点深度值
            public ushort AmpAvg;               //幅值和平均值
            public ushort SatCnt;               //饱和像素个数
            public ushort DistMin;              //最近深度值
            public ushort DistAvg;              //平均深度值
            public PerPointCloudDataTypeDef MoveXYZ;
            public double angle_x;
            public double angle_y;
            public double angle_z;
            
            /// <summary>
            /// Two-dimensional, indexed by two separate ROI coordinates.
            /// </summary>
            public ROIStructBuff[ , ] RoiBuffer;
            public ThresholdGpioStruct[] AlarmGpio;

        };

        /// <summary>
        /// UI更新
        /// </summary>
        /// <param name="args"></param>
        private delegate void updateUIHandler(object[] args);
    }
}
