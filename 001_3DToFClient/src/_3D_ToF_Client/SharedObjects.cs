/*
 * Holds the client-wide state that all windows share, in one lazily created instance plus static
 * fields. It covers the frame size and invalid-distance codes, filter window sizes, connection
 * settings, the current device object, the ROI buffers, the advanced-parameter buffer and the
 * localized text table. getInstance creates the instance and then has MainForm build the pens and
 * the ROI buffers, so views can use them before any device is connected. The constructor loads the
 * language table, and getLocalizationString looks keys up in it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Utils;

// 测试工程（tests/Tests.csproj）访问客户端的 internal 类型
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace _3D_ToF_Client
{
    /// <summary>
    /// 客户端各窗体共享的参数和对象（单例）：当前设备、帧尺寸、ROI缓存、高级参数缓存、通信配置、语言表。
    /// internal, because its members expose the internal HE201DeviceClass types.
    /// </summary>
    internal class SharedObjects
    {
        private static SharedObjects instance = null;

        public static SharedObjects getInstance()
        {
            if (instance == null)
            {
                // The instance is assigned before the init calls because they fill its fields
                // through out parameters.
                instance = new SharedObjects();
                // ROI缓存和画笔在连接前就要存在，距离视图等窗口离线也能打开
                MainForm.InitPens();
                MainForm.InitRoiStructBuff(out instance.RoiBuffer, out instance.AlarmGpio);
            }
            return instance;
        }

        #region 帧尺寸与无效距离码
        public const int width = 160;                       //像素列数
        public const int height = 60;                       //像素行数
        public const int FRAMESIZE = width * height;        //一帧的像素数 9600
        /// <summary>
        /// Also the default DistOverRange, so curve values above it are treated as invalid.
        /// </summary>
        public const int LOW_AMPLITUDE = 65300;             //幅值过低，距离无效（最小的无效码）
        public const int SATURATION = 65400;                //饱和
        public const int ADC_OVERFLOW = 65500;              //ADC溢出
        #endregion

        #region 距离滤波（平均和中值的窗口帧数，三者一致才使各缓存对齐）
        public const int DistanceSmoothAverageNumber = 3;
        public const int DistanceMedianNumber = 3;
        public const int DistanceAverageNumber = 3;
        public static bool DistanceFilterEnbale = false;
        #endregion

        public static bool FullPacketType = true;           //true:完整数据包  false:简单数据包
        public static bool isMutilCamera = false;           //单目模式下使能多相机ID（调制码）设置
        public static HE201DeviceClass.TransportTypeDef transport;
        public static string factoryInfo = "";              //设备序列号
        public static Version ClientVersion = typeof(SharedObjects).Assembly.GetName().Version;
        public static int ViewAngleHorizontal;              //镜头水平视角（度），连接时读取
        public static int ViewAngleVertical;                //镜头垂直视角（度）
        public static ushort CurrentAverageDistance;
        public static int DistMaxRange = 15000;             //伪彩色显示的距离范围（mm）
        public static int DistMinRange = 0;
        /// <summary>
        /// For example, x = 10, y = 2 gives 10 + 2 * 160 = 330.
        /// </summary>
        public static int MouseClickIndx = 0;               //距离图中选中像素的序号 x + y * width

        public enum language_enum_t
        {
            ZH_CN,
            EN_US,
        }
        /// <summary>
        /// Static, so Setting.ROIReferenceTypeToString reads it directly. The constructor loads the
        /// table for this default.
        /// </summary>
        public static language_enum_t Language = language_enum_t.ZH_CN;

        /// <summary>当前设备（"3D ToF" 即 HE201DeviceClass）；多目时指向选中的相机</summary>
        public AbstractDeviceClass deviceObj = SimpleDeviceFactoryClass.createDeviceObject("3D ToF");

        #region ROI
        public byte ROIGroupNumber = 16;                    //ROI组数
        public byte ROInumber = 8;                          //每组ROI数，连接时由设备读回
        public byte ThresholdNumber = 3;                    //每个ROI的阈值段数
        public byte CurrentROIGroupID = 0;
        public ROI.ROIStructBuff[,] RoiBuffer;
        public ROI.ThresholdGpioStruct[] AlarmGpio;
        /// <summary>
        /// 256 entries, one for every possible byte ROI index.
        /// </summary>
        public Color[] PenColor = new Color[byte.MaxValue + 1];   //每个ROI的画笔颜色，ROInumber为byte
        public HE201DeviceClass.ROIDataTypeDef[] FullRoiData;
        #endregion

        public HE201DeviceClass.DepthDataTypeDef DepthData;
        public AdvanceParamSettings.AdvanceParamStruct AdvanceParamBuffer;

        public bool EdgeDetectionEnable = false;            //边缘滤波使能
        public int EdgeDetectionArgs = 1000;                //边缘滤波的梯度阈值
        public bool DilatationEnable = false;               //障碍物二值图膨胀
        public bool ErosionEnable = false;                  //障碍物二值图腐蚀
        public int DistOverRange = LOW_AMPLITUDE;           //曲线图中超过此值的距离视为无效

        public serial_port_conf_t uart_conf;
        public ethernet_conf_t ethernet_conf;

        #region 多目连接参数
        public string M_TransportType = "U";                //"U":串口  "L":网口
        public int M_ConnectNumber = 0;
        public serial_port_conf_t[] M_UartConfig = new serial_port_conf_t[MultipleCameras.MAX_DEVICE_NUMBER];
        public ethernet_conf_t[] M_EthernetConf = new ethernet_conf_t[MultipleCameras.MAX_DEVICE_NUMBER];
        #endregion

        private SharedObjects()
        {
            // Gives GpioIn one element before anything indexes it.
            AdvanceParamBuffer.GpioIn = new AdvanceParamSettings.GpioInParam[1];
            changeLanguage(Language);
        }

        #region 多语言
        private Dictionary<string, string> localization = new Dictionary<string, string>();

        /// <summary>
        /// 读入语言表 lang/zh-CN.txt 或 lang/en-US.txt（程序目录下），每行 KEY=文本，文本中的 \n 为换行。
        /// </summary>
        public void changeLanguage(language_enum_t lang)
        {
            // Any value other than EN_US loads the zh-CN table.
            string name = (lang == language_enum_t.EN_US) ? "en-US" : "zh-CN";
            // Resolved against the program directory, not the working directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lang", name + ".txt");
            Dictionary<string, string> table = new Dictionary<string, string>();
            // File.ReadAllLines throws if the file is missing. When this happens in the
            // constructor, the exception leaves getInstance.
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                // Skips "#" comment lines, lines without '=', and lines with an empty key, such as
                // "=text".
                if (line.StartsWith("#") || pos <= 0)
                    continue;
                // The key is trimmed but the text is not. A later duplicate key overwrites an
                // earlier one. The two characters \n become a newline, so "K=a\nb" stores two
                // lines.
                table[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Replace("\\n", "\n");
            }
            // The new table replaces the old one only after the whole file has been read, so a
            // failed read keeps the previous language.
            localization = table;
        }

        /// <summary>当前语言中 key 的文本；表中没有的 key 原样返回</summary>
        public string getLocalizationString(string key)
        {
            string text;
            // A key missing from the table comes back as the key itself, so a missing entry shows
            // its key name.
            return localization.TryGetValue(key, out text) ? text : key;
        }
        #endregion
    }
}
