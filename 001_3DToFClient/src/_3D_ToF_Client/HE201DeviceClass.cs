/*
 * Drives a 160 by 60 time-of-flight sensor over a framed byte protocol, in two ways: blocking
 * command methods and a background stream parser. Each command method builds an argument array,
 * normally with the device address first and a sub-command second, and hands it to
 * simpleCommunication. That method writes one frame, waits for a reply whose identifier equals the
 * command byte, and returns its payload; the caller reads an empty array as failure. connect must
 * run first: it learns the address, reads the version and the nearest-distance statistics
 * settings, and only then subscribes TransportObj_TransportEvent. That handler gathers bytes in
 * R_FIFO, cuts out and verifies frames, decodes depth, amplitude, ROI and grayscale payloads, and
 * passes the results to observers whose filter matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Utils;

namespace _3D_ToF_Client
{
    /// <summary>
    /// ToF设备
    /// </summary>
    class HE201DeviceClass : AbstractDeviceClass, InterfaceSubject
    {
        /// <summary>
        /// Pixels in one full frame: 160 columns times 60 rows is 9600. Full-frame distance and
        /// amplitude payloads carry two little-endian bytes per pixel, so 19200 bytes of pixel
        /// data, which the parser's length checks add to their header sizes.
        /// </summary>
        private const int PIXEL_NUM = 160 * 60;
        /// <summary>
        /// Raw board codes. Only 0x00 and 0x02 have names, so any other code cast to this type has
        /// no named member.
        /// </summary>
        public enum HardwareBoardVersionTypeDef
        {
            IO_ONE = 0x00,
            IO_THREE = 0x02,
        }
        /// <summary>
        /// 全量信息标识符
        /// </summary>
        public enum SpecialRIDTypeDef
        {
            /// <summary>
            /// Identifier bytes that the stream parser compares with the frame's identifier. The
            /// DCS, grayscale, zero-offset and calibration-done identifiers have no branch of their
            /// own in TransportObj_TransportEvent, so observers receive those frames as the raw
            /// payload array.
            /// </summary>
            RID_AMPLITUDE = 16,// 强度数据
            RID_DCS0 = 18,//DCS数据0
            RID_DCS1 = 19,//DCS数据1
            RID_DCS2 = 20,//DCS数据2
            RID_DCS3 = 21,//DCS数据3
            RID_SIMPLE_ROI_PACKET = 22,//简化ROI数据包
            RID_FULL_ROI_PACKET = 23,//完整ROI数据包
            RID_FULL_3D_PACKET = 24,// 完整距离信息
            RID_SIMPLE_3D_PACKET = 25,// 简化距离信息
            RID_GRAYSCALE = 26,// 灰度数据
            RID_SYSTEM_ERROR = 27,// 系统错误
            RID_INIT_ERROR = 28,// 初始化错误
            /// <summary>
            /// Same number as CMD_CALIBRATION (166). The parser has no branch for it, so such a
            /// frame reaches observers as its undecoded payload.
            /// </summary>
            RID_CALIBRAION_DONE = 166,// 标定完成
            RID_HEART_BEAT = 29, // 心跳包
            RID_CALIBRATION_ZERO_OFFSET_DONE = 30, // 零位校准完成指示
            RID_GRAYSCALE_8BIT = 32,//8位灰度图
            RID_GRAYSCALE_8BIT_ROI = 31,//不带校零的8位灰度图
        };
        ///ROI信息
        const int ROI_EXTEND_INFO_LEN = 32;//ROI 附加信息,状态信息，未调协
        /// <summary>
        /// Not referenced by any parsing branch shown here. The 3D branches use ROI_HEADER_INFO_LEN
        /// for their 24-byte statistics header instead.
        /// </summary>
        const int FULL_DISTANCE_EXTEND_INFO_LEN = 24;//全量信息的扩展信息
        /// <summary>
        /// Bytes before the first ROI record in both ROI packets. The 3D branches also use it as
        /// the size of the statistics header in front of the pixel data.
        /// </summary>
        const int ROI_HEADER_INFO_LEN = 24;//ROI 包头信息长度，完整信息的ROI信息头， 

        /// <summary>
        /// Every frame begins with the bytes 245, 95. The stream parser skips data until it sees
        /// this pair, and simpleCommunication gives up on a reply that does not start with it.
        /// </summary>
        private const int PACKET_HEAD1 = 245;
        private const int PACKET_HEAD2 = 95;
        private const int PACKET_TAIL1 = 95;
        private const int PACKET_TAIL2 = 245;
        /// <summary>
        /// Command bytes. Each is sent as the identifier byte of a request frame, and
        /// simpleCommunication accepts a reply only when the reply's identifier byte equals the
        /// command that was sent.
        /// </summary>
        private const int CMD_GET_DEVICVERSION = 160;
        private const int CMD_FACTORY_INFO = 161;
        private const int CMD_OUTPUT_DATA_TYPE = 162;
        private const int CMD_SET_RUN_MODE = 163;
        private const int CMD_INTEGRATION_TIME = 164;
        private const int CMD_OPMODE = 165;
        private const int CMD_CALIBRATION = 166;
        private const int CMD_DLL_DELAY_TEST = 167;
        private const int CMD_CORRECT_EN = 168;
        private const int CMD_SAVE_PROFILE = 169;
        private const int CMD_CLEAR_PROFILE = 170;
        private const int CMD_RESTORE_FACTORY = 171;
        private const int CMD_ROI = 172;
        private const int CMD_HDR_CONFIG = 173;
        private const int CMD_HDR_INTEGRATION_TIME = 174;
        private const int CMD_SMOOTH_FILTER = 175;
        private const int CMD_GPIO_OUT = 176;
        private const int CMD_FACTORY_MISC = 177;
        private const int CMD_MULT_DEVICE_INTERFERENCE = 178;
        private const int CMD_OPTICAL_PARAM = 179;
        private const int CMD_BAD_PIXELS = 181;
        private const int CMD_DISTANCE_OFFSET = 182;
        private const int CMD_HARDWARE_INFO = 183;
        private const int CMD_GPIO_IN = 184;
        private const int CMD_TRANSPORT = 185;
        private const int CMD_DEV_ADDR = 186;
        private const int CMD_PACKET_TYPE = 187;
        private const int CMD_DISTANCE_FILTER = 188;
        private const int CMD_INTERFERENCE_CONF = 189;
        private const int CMD_DEBUG = 190;
        private const int CMD_HEARTBEAT = 191;
        private const int CMD_ATTITUDE_SENSOR = 192;

        //单位运行模式 
        public enum RunModeTypeDef
        {
            /// <summary>
            /// The Min marker has the same value, 0, as RUN_IDLE. NumberOfRunModeType comes out as
            /// 3, the count of real modes, so the two markers bound the valid codes 0 to 2.
            /// </summary>
            MinOfRunModeType = 0x00, //枚举最小值 
            RUN_IDLE = 0x00,//不产生数据
            RUN_SINGLE_SHOT,//每次产生一流数据
            RUN_CONTINUOUS,//连续产生数据
            NumberOfRunModeType,//枚举元素个数
        };

        ///
        /// 输出数据类型
        /// 
        public enum OutputDataTypeDef
        {
            /// <summary>
            /// Same pattern as the run modes: the Min marker equals OUTPUT_POINTCLOUD (0), and
            /// NumberOfOutputDataType is 7, one past the last real code.
            /// </summary>
            MinOfOutputDataType = 0x00,// 枚举最小值    
            OUTPUT_POINTCLOUD = 0x00,//点云数据 
            OUTPUT_AMPLITUDE = 0x01,//运行亮度数据
            OUTPUT_RAW_DCS = 0x02,//DCS数据
            OUTPUT_DISTANCE = 0x03,//距离信息
            OUTPUT_DISTANCE_AND_AMPLITUDE = 0x04,//距离亮度信息
            OUTPUT_GRAYSCALE = 0x05,//灰度图像
            OUTPUT_GRAYSCALE_8BIT = 0x06, //归一化灰度图
            NumberOfOutputDataType,// 枚举元素个数  
        };
        /// <summary>
        /// 解析类型
        /// </summary>
        public enum PacketTypeDef
        {
            /// <summary>
            /// SetPacketType sends the member's position as a byte, 0 for full and 1 for simple.
            /// GetPacketType casts the reply byte back to this enum.
            /// </summary>
            PACKET_FULL,
            PACKET_SIMPLE,
        };
        /// <summary>
        /// 传输类型
        /// </summary>
        public enum TransportTypeDef
        {
            /// <summary>
            /// GetTransportType casts a reply byte straight into this enum, so member order fixes
            /// the wire codes USB 0 through Ethernet 4.
            /// </summary>
            TRANSPORT_USB,
            TRANSPORT_CAN,
            TRANSPORT_RS232,
            TRANSPORT_RS485,
            TRANSPORT_ETHERNET,
        }
        /// <summary>
        /// CAN比特率
        /// </summary>
        public enum CANBaudrateTypeDef
        {
            /// <summary>
            /// ConfigCAN sends the member's position (1000K is 0, 100K is 8), not the bit rate
            /// itself, so reordering these members changes what the device receives.
            /// </summary>
            CAN_BAUDRATE_1000K,
            CAN_BAUDRATE_800K,
            CAN_BAUDRATE_666K,
            CAN_BAUDRATE_500K,
            CAN_BAUDRATE_400K,
            CAN_BAUDRATE_250K,
            CAN_BAUDRATE_200K,
            CAN_BAUDRATE_125K,
            CAN_BAUDRATE_100K,
        }
        /// <summary>
        /// 串口波特率
        /// </summary>
        public enum UartBaudrateTypeDef
        {
            /// <summary>
            /// Each member carries its rate in bits per second. ConfigRS232 and ConfigRS485 send
            /// that number as four little-endian bytes, e.g. 115200 becomes 00 C2 01 00.
            /// </summary>
            UART_BAUDRATE_9600 = 9600,
            UART_BAUDRATE_19200 = 19200,
            UART_BAUDRATE_38400 = 38400,
            UART_BAUDRATE_57600 = 57600,
            UART_BAUDRATE_115200 = 115200,
            UART_BAUDRATE_230400 = 230400,
            UART_BAUDRATE_460800 = 460800,
            UART_BAUDRATE_600000 = 600000,
            UART_BAUDRATE_750000 = 750000,
            UART_BAUDRATE_1000000 = 1000000,
            UART_BAUDRATE_1500000 = 1500000,
            UART_BAUDRATE_2000000 = 2000000,
        }
        /// <summary>
        /// 串口奇偶校验位
        /// </summary>
        public enum UartParityTypeDef
        {
            /// <summary>
            /// Sent as a single byte equal to the member's position: none 0, odd 1, even 2.
            /// </summary>
            PARITY_NONE, //!< None
            PARITY_ODD, //!< Odd
            PARITY_EVEN, //!< Even
        }
        /// <summary>
        /// 串口停止位
        /// </summary>
        public enum UartStopBitTypeDef
        {
            /// <summary>
            /// Sent as the member's position, 0 to 3, in the last byte of the UART configuration
            /// body.
            /// </summary>
            UART_STOP_BITS0_5,
            UART_STOP_BITS1,
            UART_STOP_BITS1_5,
            UART_STOP_BITS2,
        }
        /// <summary>
        /// CAN信息类型
        /// </summary>
        public enum CANFrameTypeDef
        {
            CAN_FRAME_STD,
            CAN_FRAME_EXT,
        }
        /// <summary>
        /// ToF校正模块状态切换
        /// </summary>
        public struct CorrectModuleStateTypeDef
        {
            /// <summary>
            /// Each flag travels as one byte, 1 or 0, in SetCorrectEnable, in this field order.
            /// GetCorrectEnable reads the same three bytes and treats any nonzero value as true.
            /// </summary>
            public bool DRNU_Enable;//  DRNU校正使能
            public bool Ambient_Enable;//地温校正使能 
            public bool Temperature_Enable;//温度校正使能
        }
        /// <summary>
        /// ROI阈值运算类型
        /// </summary>
        public enum ROIReferenceTypeDef
        {
            /// <summary>
            /// Wire codes start at 1. SetROIReferenceType sends the member value as one byte, and
            /// GetROIConfById casts the reply byte back to this enum.
            /// </summary>
            ROI_REF_DIST_AVR = 1,//距离均值
            ROI_REF_DIST_MIN = 2, //距离最小值
            ROI_REF_DIST_MAX = 3,//距离最大值
            ROI_REF_SAT_COUNT = 4,//饱和点个数
            ROI_REF_AMPLITUDE = 5,//亮度信息
            ROI_REF_VAILD_AMPLITUDE = 6,//有效亮度信息
            ROI_REF_THRESHOLD_PIX_NUM = 7,
        }
        /// <summary>
        /// ROI告警类型
        /// </summary>
        public enum ROIAlarmTypeDef
        {
            /// <summary>
            /// Cast to one byte by SetROIAlarmType. AutoDrawROI selects ROI_ALARM_GPIO for each
            /// region it lays out.
            /// </summary>
            ROI_ALARM_DISABLE = 0,// 因无效                            
            ROI_ALARM_GPIO,// ROI事件开关触发方式为GPIO                            
        }
        public struct HysteresisSingleConfTypeDef
        {
            /// <summary>
            /// One threshold slot of an ROI. GetROIConfById fills it from 11 reply bytes: id,
            /// enable flag, 32-bit threshold, 32-bit hysteresis and a direction flag, with the
            /// multi-byte values little-endian.
            /// </summary>
            public byte id;
            public UInt32 threshold; //阈值
            public UInt32 hysteresis; //滞后范围
            public bool enable;
            public bool positive;
        }
        /// <summary>
        /// 工作模式
        /// </summary>
        public enum OpModeTypeDef
        {
            /// <summary>
            /// As with the other mode enums, the Min marker equals THREED (0) and NumberOfOpMode is
            /// 4, one past GRAYSCALE_LED.
            /// </summary>
            MinOfOpMode = 0x00,// 枚举最小值    
            THREED = 0x00,//点云数据     
            THREED_HDR,//距离图HDR模式   
            GRAYSCALE,//灰度图模式    
            GRAYSCALE_LED,//灰度图LED补光模式
            NumberOfOpMode,// 枚举元素个数  
        };
        /// <summary>
        /// Read-back form of one ROI. GetROIConfById allocates each array with three entries, one
        /// per threshold slot, and fills them in slot order 0, 1, 2.
        /// </summary>
        public struct ROIConfTypeDef
        {
            public byte id;
            public bool enable;
            public UInt16 left_top_x;
            public UInt16 left_top_y;
            public UInt16 right_bottom_x;
            public UInt16 right_bottom_y;
            public HysteresisSingleConfTypeDef[] hysteresis_conf; // 阈值控制信息    
            public ROIReferenceTypeDef[] ref_type;//距离生成方法
            public ROIAlarmTypeDef[] alarm_type; //告警触发方式
            public UInt16[] pixel_number_threshold;//集合内点云个数门限阈值
        }
        /// <summary>
        /// 全量信息的ROI数据结构
        /// </summary>
        public struct ROIDataTypeDef
        {
            /// <summary>
            /// Filled by the full-ROI branch of the stream parser. frame_cnt and group_id come from
            /// the packet header and are copied into every ROI of the same packet.
            /// </summary>
            public UInt32 frame_cnt;
            public byte group_id;
            public byte id;
            public UInt16 left_top_x;
            public UInt16 left_top_y;
            public UInt16 right_bottom_x;
            public UInt16 right_bottom_y;
            /// <summary>
            /// Not sent by the device. The parser computes it from the inclusive rectangle and uses
            /// it to size distance and to advance to the next record.
            /// </summary>
            public UInt32 pixel_number;//ROI区域像素数
            public UInt16 amplitude;//ROI区域的强度
            public UInt16 valid_amplitude;//算法分解后的有效强度
            public UInt16 distance_average;//ROI区域的距离均值
            public UInt16 distance_max;//ROI区域的距离最大值
            public UInt16 distance_min;//ROI区域的距离最小值
                                       //阈值规则      
            public UInt16 saturation_count;
            public UInt16 threshold_state;
            public UInt16 dist_max_x;
            public UInt16 dist_max_y;
            public UInt16 dist_min_x;
            public UInt16 dist_min_y;
            /// <summary>
            /// Holds pixel_number little-endian values read right after the ROI's 32-byte fixed
            /// part.
            /// </summary>
            public UInt16[] distance;

            // 统计信息
            public UInt16 dist_min_threshold; //距离最小点数门限
            /// <summary>
            /// The threshold and count around this field are computed on the host by the
            /// minimum-distance search in the parser. This field is copied from the setting cached
            /// in connect.
            /// </summary>
            public UInt16 dist_min_pix_num_threshold;//距离最小点个数门限
            public UInt16 dist_min_count;//统计得到的最小点个数
        }
        /// <summary>
        /// 灰度图数据结构
        /// </summary>
        public struct ROIGrayscaleDataTypeDef
        {
            /// <summary>
            /// Decoded from the 8-bit grayscale ROI packet, where the id and all four corners are
            /// single bytes, so coordinates above 255 cannot appear here.
            /// </summary>
            public byte id;
            public UInt16 left_top_x;
            public UInt16 left_top_y;
            public UInt16 right_bottom_x;
            public UInt16 right_bottom_y;
            /// <summary>
            /// Computed on the host as the inclusive area of the rectangle. img holds that many
            /// bytes.
            /// </summary>
            public UInt32 pixel_number;//ROI区域像素数
            public byte[] img;//灰度图
        }
        /// <summary>
        /// 简化的ROI数据返回
        /// </summary>
        public struct SimpleROIDataTypeDef
        {
            /// <summary>
            /// Decoded from 30-byte simple ROI records. group_id and frame_cnt repeat the packet
            /// header for every ROI.
            /// </summary>
            public byte group_id;
            public byte id;
            public UInt16 amplitude;//ROI区域的强度
            public UInt16 valid_amplitude;//算法分解后的有效强度
            public UInt16 distance_average;//ROI区域的距离均值
            public UInt16 distance_max;//ROI区域的距离最大值
            public UInt16 distance_min;//ROI区域的距离最小值
                                       //阈值规则      
            public UInt16 dist_max_x;//距离最大值x点
            public UInt16 dist_max_y;//距离最大值y点
            public UInt16 dist_min_x;//距离最小值x点
            public UInt16 dist_min_y;//距离最小值y点
            public UInt16 saturation_count;//饱和点个数
            public byte threshold_state;
            /// <summary>
            /// The parser allocates this with three entries, read from record offsets 24, 26 and
            /// 28.
            /// </summary>
            public UInt16[] out_of_threshold_pix_num;//集合内点云个数
            public UInt32 frame_cnt;
        }
        public enum HDRModeTypeDef
        {
            /// <summary>
            /// SetHDRMode sends the member value as one byte, and GetHDRConfig reads it back from
            /// reply byte 1.
            /// </summary>
            HDR_DISABLE = 0,
            AUTO_HDR,
            SUPER_HDR,
            SIMPLE_HDR,
        };
        /// <summary>
        /// One struct carries every HDR setting, but each setter sends only part of it. SetHDRMode
        /// sends the mode; SetAutoHDRConfig sends the divisor, the eight ratios and the super-HDR
        /// pair; SetSuperHDRConfig sends the super-HDR pair; SetSimpleHDRConfig sends the three
        /// simple-HDR times.
        /// </summary>
        public struct HDRConfTypeDef
        {
            //公共参数
            public HDRModeTypeDef hdr_mode;
            //超级HDR配置
            public byte super_hdr_frame_number;
            public UInt32 super_hdr_max_integration; //超级hdr最大积分时间
            //自动HDR计算模式
            public double qualtity_overexposed;
            /// <summary>
            /// The quality and ratio values go over the wire as integers scaled by 1000 and
            /// truncated, so precision below 0.001 is lost, e.g. 0.2509 is sent as 250.
            /// </summary>
            public double qualtity_overexposed_serious;
            public double qualtity_weak;
            public double qualtity_weak_serious;
            public double int_adjust_overexposed_ratio;
            public double int_adjust_overexposed_ratio2;
            public double int_adjust_weak_ratio;
            public double int_adjust_weak_ratio2;
            /// <summary>
            /// Sent as one byte, first after the sub-command in SetAutoHDRConfig, and read back
            /// from reply byte 0 by GetHDRConfig.
            /// </summary>
            public byte hdr_divisor;
            //简易HDR配置
            public UInt32 simple_hdr_max_integration; //最大积分时间
            public UInt32 simple_hdr_medium_integration; //中等积分时
            public UInt32 simple_hdr_min_integration; //最小积分时间
        }
        /// <summary>
        /// 平滑滤波
        /// </summary>
        public enum SmoothFilterTypeDef
        {
            /// <summary>
            /// The smooth filter type is sent as its position byte, 0 to 2, before arg1.
            /// </summary>
            SMOOTH_FILTER_DISABLE,
            SMOOTH_FILTER_AVERAGE,
            SMOOTH_FILTER_GAUSS,
        };
        public struct SmoothFilterConfTypeDef
        {
            /// <summary>
            /// Position 0 to 2, cast to one byte in SetSmoothFilter.
            /// </summary>
            public SmoothFilterTypeDef type;
            /// <summary>
            /// Sent as four little-endian bytes after the type byte, and reassembled the same way
            /// by GetSmoothFilterConf.
            /// </summary>
            public UInt32 arg1;
        };
        /// <summary>
        /// GPIO类型
        /// </summary>
        public enum GPIOTypeDef
        {
            /// <summary>
            /// Inputs are numbered 1 to 3 and outputs 10 to 12. SetGPIOOut, SetGPIOIn and both
            /// getters send this raw number as the pin byte.
            /// </summary>
            GPIN_1 = 1,
            GPIN_2 = 2,
            GPIN_3 = 3,
            GPOUT_1 = 10,
            GPOUT_2 = 11,
            GPOUT_3 = 12,
        }
        /// <summary>
        /// GP输出功能
        /// </summary>
        public enum GPOutFunctionTypeDef
        {
            /// <summary>
            /// Sent as one byte after the pin by SetGPIOOut, and read back from reply byte 0 by
            /// GetGPIOOutConf.
            /// </summary>
            GPOUT_FUNC_DISABLE = 0,// 无效
            GPOUT_FUNC_ROI_THRESHOLD0_ALARM,
            GPOUT_FUNC_ROI_THRESHOLD1_ALARM,
            GPOUT_FUNC_ROI_THRESHOLD2_ALARM,
        };
        /// <summary>
        /// GP输入功能
        /// </summary>
        public enum GPInFunctionTypeDef
        {
            GPIN_FUNC_DISABLE = 0,// 无效     
            GPIN_FUNC_CAPTURE,// 触发捕获 
        }
        /// <summary>
        /// GPIO 信号是否反相
        /// </summary>
        public enum GPIOPolarityTypeDef
        {
            /// <summary>
            /// Sent as 0 or 1 after the function byte in both GPIO setters.
            /// </summary>
            GPIO_POLARITY_LOW, //未反相
            GPIO_POLARITY_HIGH,//反相
        };
        /// <summary>
        /// 输出GPIO配置
        /// </summary>
        public struct GPIOOutConfTypeDef
        {
            public GPIOTypeDef gpio;
            public GPIOPolarityTypeDef polarity;
            public GPOutFunctionTypeDef function;
        }
        /// <summary>
        /// 输入GPIO配置
        /// </summary>
        public struct GPIOInConfTypeDef
        {
            public GPIOTypeDef gpio;
            public GPIOPolarityTypeDef polarity;
            public GPInFunctionTypeDef function;
        }
        /// <summary>
        /// 双频信息
        /// </summary>
        public enum IllumModFreqTypeDef
        {
            /// <summary>
            /// The member's position is the wire code used by SetFactoryMISCParam and
            /// RenewDRNUTable. NumberOfIllumModFreqTypes works out to 16.
            /// </summary>
            ILLUM_MOD_FREQ_10000KHZ = 0x00, // 自由    
            ILLUM_EXT_MOD_FREQ_9800KHZ,
            ILLUM_EXT_MOD_FREQ_9600KHZ,  //自由 
            ILLUM_EXT_MOD_FREQ_9400KHZ,
            ILLUM_EXT_MOD_FREQ_9200KHZ,
            ILLUM_EXT_MOD_FREQ_9000KHZ, //自由  
            ILLUM_EXT_MOD_FREQ_8800KHZ,
            ILLUM_EXT_MOD_FREQ_8600KHZ,
            ILLUM_EXT_MOD_FREQ_8400KHZ,
            ILLUM_EXT_MOD_FREQ_8200KHZ,
            ILLUM_EXT_MOD_FREQ_8000KHZ,
            ILLUM_EXT_MOD_FREQ_7800KHZ,
            ILLUM_EXT_MOD_FREQ_7600KHZ,
            ILLUM_EXT_MOD_FREQ_7400KHZ,
            ILLUM_EXT_MOD_FREQ_7200KHZ,
            ILLUM_EXT_MOD_FREQ_7000KHZ,//自由 
            NumberOfIllumModFreqTypes //枚举个数
        };
        /// <summary>
        /// 工厂参数集合
        /// </summary>
        public struct FactoryMISCParam
        {
            /// <summary>
            /// Floating-point members travel as integers scaled by 1000. GetFactoryMISCParam and
            /// SetFactoryMISCParam use different byte layouts, described at those methods.
            /// </summary>
            public IllumModFreqTypeDef illumModFreq;
            public float temp_coeff1;
            public float temp_coeff2;
            public byte sequencer_version;
            public byte calibraion_max_tempr_diff;
            public UInt16 calibraion_num_step;
            public byte DRNU_average;
            public UInt16 calibration_box_length;
            public UInt16 calibration_step_delay_ms;
            public UInt16 zero_offset;
            public UInt16 amplitude_min;
            public UInt32 max_integration_time_2D;
            public UInt32 max_integration_time_3D;
            public byte ambient_temper_collect_period_div;
            public double ambient_factor;
            public UInt16 over_range;// 最大距离
            public UInt16 dcs_sum_diff_threshold;// 双频求和差阈值
            public double dll_delay_per_step_ns;//每步DLL延迟
            public UInt16 calibration_range;
            public double dll_coarse_delay_ns;//DLL 粗延迟
            public double dll_coarse_delay_ns_chip;//DLL 粗延迟芯片自带
        }
        /// <summary>
        /// 失真去除参数
        /// </summary>
        public struct DistortionConfTypeDef
        {
            /// <summary>
            /// Read by GetDistortionConf from a 25-byte reply: one enable byte, then five 32-bit
            /// little-endian integers, then gain scaled by 1000.
            /// </summary>
            public bool enable;//使能
            public int threshold;// 判定为失真的点的阈值
            public int arg_max;//失真点的最大值
            public int arg_min; //失真点的最小值
            public int int_max; // 积分时间最大值
            public int int_min;  //积分时间最小值
            public float gain;  //力度
        }
        /// <summary>
        /// 光学相关配置1
        /// </summary>
        public struct OpticalParamConfTypeDef
        {
            /// <summary>
            /// GetOpticalParamConf fills the first five fields from bytes 0 to 4. focal_length is
            /// exchanged only by the "2" variants, as a value scaled by 1000.
            /// </summary>
            public bool enable; //是否激活
            public byte viewing_angle_horiz; //频谱样本接收镜头水平视角
            public byte viewing_angle_vertical; //频谱样本接收镜头垂直视角
            public byte illum_angle_horiz; //频谱样本发射镜头水平视角
            public byte illum_angle_vertical; //频谱样本发射镜头垂直视角
            public double focal_length;
        }
        /// <summary>
        /// 盲点像素坐标
        /// </summary>
        public struct BadPixelCoordinateTypeDef
        {
            /// <summary>
            /// Signed 16-bit pixel coordinates. GetBadPixels reads each one from two little-endian
            /// bytes.
            /// </summary>
            public short x;
            public short y;
        }
        /// <summary>
        /// UART相关配置结构
        /// </summary>
        public struct UartConfTypeDef
        {
            /// <summary>
            /// ConfigRS232 and ConfigRS485 send these three fields in this order after the address
            /// and sub-command bytes.
            /// </summary>
            public UartBaudrateTypeDef baudrate; //波特率
            public UartParityTypeDef parity; //奇偶校验位
            public UartStopBitTypeDef stop_bits; //停止位
        };
        /// <summary>
        /// CAN信息相关配置
        /// </summary>
        public struct CANConfTypeDef
        {
            /// <summary>
            /// ConfigCAN sends the baud rate index, then the terminator flag, then msg_id, then
            /// id_type. That order differs from the field order here.
            /// </summary>
            public CANBaudrateTypeDef baudrate; //比特率
            public UInt32 msg_id;  //消息ID
            public bool enable_terminalR;//使能终端电阻
            public CANFrameTypeDef id_type; //CAN信息类型                                    
        };
        /// <summary>
        /// 网络相关配置
        /// </summary>
        public struct EthernetConfTypeDef
        {
            /// <summary>
            /// Each array must hold at least four bytes. ConfigEthernet reads indexes 0 to 3 of ip,
            /// netmask and gateway without checking length.
            /// </summary>
            public byte[] ip; //ip地址
            public byte[] netmask; //掩码
            public byte[] gateway; //网关
            public UInt16 port;   //网络端口
        }
        /// <summary>
        /// 硬件信息结构
        /// </summary>
        public struct HardwareInfoTypeDef
        {
            /// <summary>
            /// Filled by GetHardwareInfo from a reply of at least 33 bytes. The four 16-bit sensor
            /// fields are decoded high byte first.
            /// </summary>
            public UInt32 cpu_id; //芯片内唯一ID
            public UInt32 cpu_rev_id; //芯片版本ID
            public UInt32 cpu_dev_id; //芯片型号
            public UInt32 cpu_hal_ver;//运行在芯片中的依赖库版本号
            //主版本号为整数段，比如1.2，主版本号为1，剩余部分为次版本号
            public byte sensor_driver_ver_major; //驱动版本主版本号
            public byte sensor_driver_ver_minor;//驱动版本次版本号
            public byte sensor_driver_ver_rev;//驱动版本修订号

            public byte sensor_customer_id; //驱动版本自动定制标识
            public byte sensor_ic_type; //传感器内核类型
            public byte sensor_ic_version; //传感器版本
            public byte sensor_part_type; //传感器生成批次号
            public byte sensor_part_version; //传感器硬件版本    
            public UInt16 sensor_chip_id; //驱动发布流水号
            public UInt16 sensor_chip_type; // 传感器软件版本号
            public UInt16 sensor_sequencer_ver; //发布工具发布流水号
            public UInt16 sensor_wafer_id; //传感器硅片序列号
            public byte board_ver;//主板版本
        }
        /// <summary>
        /// 距离滤波器类型
        /// </summary>
        public enum DistanceFilterTypeDef
        {
            /// <summary>
            /// Sent as one byte by SetDistanceFilterType and read back from reply byte 0 by
            /// GetDistanceFilterConf.
            /// </summary>
            DISTANCE_FILTER_DISABLE = 0,
            DISTANCE_FILTER_SIMPLE_KALMAN,
        }
        /// <summary>
        /// 距离滤波器配置
        /// </summary>
        public struct DistanceFilterConfTypeDef
        {
            /// <summary>
            /// kalman_K is sent scaled by 1000 and read back divided by 1000. num_check and
            /// kalman_threshold travel as plain 32-bit little-endian integers.
            /// </summary>
            public DistanceFilterTypeDef filter_type;
            public float kalman_K;
            public UInt32 num_check;
            public UInt32 kalman_threshold;
        }
        /// <summary>
        /// 干扰检测配置
        /// </summary>
        public struct InterferenceDetectConfTypeDef
        {
            /// <summary>
            /// GetInterferenceDetectConf reads the fields from the reply in a different order from
            /// the one declared here: enable, amplitude threshold, capture number, number check,
            /// then integration time.
            /// </summary>
            public bool enable;
            public UInt32 integ_time;
            public UInt16 amplitude_threshold;
            public byte capture_num;
            public byte number_check;
        }
        /// <summary>
        /// 安装角度参数
        /// </summary>
        public struct MountingAngleParamTypeDef
        {
            /// <summary>
            /// SetMountingAngleParamConf sends only angle_vertical. The enable state is switched
            /// separately through SetMountingAngleEnable.
            /// </summary>
            public bool enable;            
            public byte angle_vertical; //垂直安装角度
        }
        public struct AmplitudeDataTypeDef
        {
            /// <summary>
            /// Filled with PIXEL_NUM (9600) values by the amplitude branch of the stream parser.
            /// </summary>
            public UInt16[] amplitude;
        }
        /// <summary>
        /// DCS 溢出统计停用
        /// </summary>
        public struct DCSOverflowConfTypeDef
        {
            /// <summary>
            /// min and max are little-endian 16-bit values in GetDCSOverflowConf's reply, after one
            /// enable byte.
            /// </summary>
            public bool enable;
            public UInt16 min;
            public UInt16 max;
        }
        /// <summary>
        /// 带距离数据
        /// </summary>
        public struct DepthDataTypeDef
        {
            /// <summary>
            /// Built by the full-3D and simple-3D branches from the same 24-byte statistics header.
            /// Only the full branch reads per-pixel distances into distance.
            /// </summary>
            public UInt16 distance_average;
            public UInt16 amplitude_average;
            public UInt16 amplitude_average_whole;//有效点强度均值
            public UInt16 amplitude_low_count;
            public UInt16 saturation_count;
            public UInt16 distance_max;
            public UInt16 distance_min;
            // 统计信息
            public UInt16 dist_min_threshold; //距离最小点数门限
            /// <summary>
            /// As in the ROI struct, dist_min_threshold and dist_min_count come from the host-side
            /// minimum search, and this field is copied from the setting cached in connect.
            /// </summary>
            public UInt16 dist_min_pix_num_threshold;//距离最小点个数门限
            public UInt16 dist_min_count;//输出门限过滤后统计得到的最小点个数

            /// <summary>
            /// Signed, so bytes 22 and 23 of the header may encode values below zero.
            /// </summary>
            public Int16 temperature;
            public UInt32 frame_cnt;
            public UInt16 interference_num;
            public UInt16[] distance;
        }
        /// <summary>
        /// 定义观察者方式，作为设备与外界通讯的接口
        /// 比如多个Bootloader对象，可前台作为不同对象进行通讯
        /// </summary>
        List<IObserver_t> observerList = new List<IObserver_t>();
        /// <summary>
        /// 接收FIFO，用于暂存数据
        /// </summary>
        RingBufferManager R_FIFO = new RingBufferManager(4096000);
        /// <summary>
        /// 接收解包用
        /// </summary>
        Unpack unpackObj_t = new Unpack();
        /// <summary>
        /// 是否使用通知
        /// </summary>
        bool enableNotify = false;

        /// <summary>
        /// Nearest-distance statistics setting. connect reads it from the device, or falls back to
        /// 6 if that read fails, and the parser copies it into every decoded full-3D and full-ROI
        /// result.
        /// </summary>
        private UInt16 dist_min_pix_num_thre;
        /// <summary>
        /// Percentage of the average distance added to the nearest distance when the parser
        /// computes dist_min_threshold. The fallback in connect is 20.
        /// </summary>
        private byte dist_min_avg_ratio;
        /// <summary>
        /// Address byte placed first in almost every command body. It stays 0 until connect reads
        /// it through GetDevAddr, and SetDevAddr replaces it after a successful change.
        /// </summary>
        private byte dev_addr = 0;
        /// <summary>
        /// Public frame dimensions. The parser sizes its arrays with PIXEL_NUM, not with these
        /// fields.
        /// </summary>
        public int X_PIX_NUM = 160;
        public int Y_PIX_NUM = 60;

        ///构造函数
        public HE201DeviceClass(string dev_type) : base(dev_type)
        {
            // The stream parser's unpacker receives a CRC object here, before any frame reaches
            // its verifyPacket call.
            unpackObj_t.setCRCObject(new CRCClass());
        }

        /// <summary>
        /// The ID goes into the base class first and is then written to the device. The return
        /// value reflects only the device write.
        /// </summary>
        public override bool setDeviceID(string devID)
        {
            bool ret = true;
            base.setDeviceID(devID);
            // writeFactoryInfo throws on an empty string. An empty ID therefore leaves this method
            // as an exception, after the base already holds it.
            ret = writeFactoryInfo(devID);
            return ret;
        }

        /// <summary>
        /// Reads the ID from the device into deviceId, then passes it through the base's
        /// getDeviceID, whose output becomes the caller's devID. On a failed read the text is
        /// "Unknown", from getFactoryInfo.
        /// </summary>
        public override bool getDeviceID(out string devID)
        {
            bool ret = true;
            ret = getFactoryInfo(out devID);
            deviceId = devID;
            base.getDeviceID(out devID);
            return ret;
        }

        #region InterfaceSubject 成员
        /// <summary>
        /// 增加观察者，该函数不会判断队列中是否已经存在该观察者
        /// 只添加，允许回调函数不一样的同一对象
        /// </summary>
        /// <param name="observer">观察者接口</param>
        /// <param name="filt">过滤事件</param>
        public void addObserver(InterfaceObserver observer, ISubjectEvent filt)
        {
            // There is no duplicate check. Adding the same observer twice makes it receive each
            // matching event once per entry, each entry filtered by its own mask.
            IObserver_t newObserver;
            newObserver.observer = observer;
            newObserver.filt = filt;
            observerList.Add(newObserver);
        }
        /// <summary>
        /// 去除观察者，只有当队列中存在该对象才会删除，相同对象返回第一个
        /// 即保证队列中只会存在一个该对象
        /// </summary>
        /// <param name="observer"></param>
        public void removeObserver(InterfaceObserver observer)
        {
            // Removes only the first entry holding this observer and returns. Further entries for
            // the same observer, added by repeated addObserver calls, stay registered.
            for (int i = 0; i < observerList.Count; i++)
            {
                if (observerList[i].observer == observer)
                {
                    observerList.RemoveAt(i);
                    Console.WriteLine("one observer removed\n");
                    return;
                }
            }
        }
        /// <summary>
        /// 通知所有观察者，遍历队列进行触发
        /// </summary>
        /// <param name="e">触发的事件类型</param>
        /// <param name="data">具体数据</param>
        public void notifyObservers(ISubjectEvent e_type, int rid, byte dev_addr, Object data)
        {
            // args is a struct built once per notification and handed to each matching observer in
            // registration order.
            ISubjectEventArgs args;
            args.e_type = e_type;
            args.data = data;
            args.RID = rid;
            args.dev_addr = dev_addr;
            // Every event carries the ID last stored in deviceId, which stays unset until
            // getDeviceID has run.
            args.device_id = this.deviceId;
            for (int i = 0; i < observerList.Count; i++)
            {
                // Delivery is decided by a bitwise AND of the event type with the observer's
                // filter. A filter can combine several event flags; a filter of 0 matches nothing.
                if ((e_type & observerList[i].filt) != 0)
                    observerList[i].observer.newEventHandler(args);
            }
        }
        /// <summary>
        /// The flag gates observer calls and the whole transport handler. While it is false, data
        /// events, and the connect and disconnect that the handler performs on Opened and Closed,
        /// are all ignored.
        /// </summary>
        public void setEnableNotify(bool enable)
        {
            this.enableNotify = enable;
        }
        #endregion

        /// <summary>
        /// 传输对象事件响应函数
        /// 所有的数据帧均由该函数完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransportObj_TransportEvent(object sender, AbstractTransportClass.TransportEventArgs e)
        {
            // With notification off, the event is dropped entirely: its bytes are not written into
            // R_FIFO, so they are not parsed later.
            if (enableNotify)
            {
                // Every frame decoded below is announced as DataRecvd. The identifier byte in rid
                // tells observers which payload type they received.
                Utils.ISubjectEvent E_type = ISubjectEvent.ISubject_Event_DataRecvd;
                UInt32 packet_length = 0;
                int rid = 0;
                byte Dev_Addr = 0;

                if (e.e_type == AbstractTransportClass.TransportEventType.Transport_Event_DataRecvd)
                {

                    // Scratch buffer for one event. At 409600 bytes it exceeds any frame the code
                    // below accepts, because lengths above 40000 are replaced before use.
                    Byte[] m_recBuf = new Byte[409600];
                    // New bytes are appended behind any partial frame left in the FIFO by earlier
                    // events, so a frame split across several events is reassembled.
                    R_FIFO.WriteBuffer(e.arg, 0, e.count);

                    // Each pass either handles one complete frame or skips bytes to resynchronise.
                    // The loop ends when two or fewer bytes remain, or when the next frame is not
                    // yet complete.
                    while (R_FIFO.GetDataCount() > 2)
                    {
                        if (R_FIFO.GetDataCount() >= 2)
                        {
                            // Fills scratch bytes 0 and 1 for the header check. In this loop,
                            // bytes leave the FIFO only through the Clear calls.
                            R_FIFO.ReadBuffer(m_recBuf, 0, 2);
                        }
                        else
                        {
                            R_FIFO.Clear();//清空FIFO
                            continue;
                        }

                        // On a header mismatch two bytes are dropped and the search restarts, so
                        // the scan moves forward two bytes at a time.
                        if ((m_recBuf[0] != PACKET_HEAD1) || (m_recBuf[1] != PACKET_HEAD2))
                        {
                            R_FIFO.Clear(2);//清除2个字节
                            continue;
                        }
                        else
                        {

                            try
                            {
                                // Reads the header and the two length bytes again from the front
                                // of the FIFO. An exception here ends the event and leaves the
                                // bytes queued for the next one.
                                R_FIFO.ReadBuffer(m_recBuf, 0, 4);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.Message);
                                return;
                            }

                            // The length is little-endian in bytes 2 and 3 and counts everything
                            // after those four header bytes. For example, 0x10, 0x27 gives 0x2710
                            // = 10000.
                            packet_length = (UInt32)(m_recBuf[2] | (m_recBuf[3] << 8));
                            // A length above 40000 is logged and replaced by the fixed value
                            // 0x4b27, and the frame is then cut at that length.
                            if (packet_length > 40000)
                            {

                                Console.WriteLine("传输异常");
                                Console.WriteLine(packet_length);//异常情况值
                                packet_length = 0x4b27;
                            }
                            // A frame is cut out only when the whole header plus body is buffered.
                            // Otherwise the else branch below breaks out and the partial frame
                            // waits for more data.
                            int data_count = R_FIFO.GetDataCount();
                            if (data_count >= packet_length + 4)
                            {
                                //头部数据丢弃
                                R_FIFO.Clear(4);
                                // The four header bytes are dropped and the body is copied to
                                // scratch offset 4, right behind the header already there, then
                                // dropped from the FIFO. The scratch buffer now holds the complete
                                // frame.
                                R_FIFO.ReadBuffer(m_recBuf, 4, (int)packet_length);
                                R_FIFO.Clear((int)packet_length);

                                E_type = ISubjectEvent.ISubject_Event_DataRecvd;

                                unpackObj_t.clear();
                                // The unpacker gets header plus body, packet_length + 4 bytes, so
                                // verifyPacket sees the whole frame.
                                unpackObj_t.setData(m_recBuf, (int)packet_length + 4);
                                if (unpackObj_t.verifyPacket())
                                {
                                    // The first two bytes are skipped because the header was
                                    // already matched above. Next come the length field, the
                                    // device address and the identifier, in that order.
                                    unpackObj_t.getArray(2);//包头已经判断
                                    packet_length = unpackObj_t.getU16();
                                    Dev_Addr = unpackObj_t.getU8();//设备地址
                                    rid = unpackObj_t.getU8();
                                    // The payload is the length field minus 5. For example, a
                                    // field of 105 leaves 100 payload bytes to hand to the branch
                                    // for this identifier.
                                    packet_length = packet_length - 4 - 1;  //剔除 包长，设备地址，命令字节，CRC字节
                                    byte[] recv = unpackObj_t.getArray(packet_length); //获取数据
                                    unpackObj_t.clear();
                                    // The simple ROI packet carries a 24-byte header followed by
                                    // 32-byte records, of which 30 bytes are read per ROI.
                                    if (rid == (int)SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET)//简化ROI包
                                    {
                                        UInt16 temp = 0;
                                        UInt32 frame_cnt;
                                        // At least six bytes are needed for the count, group and
                                        // frame counter read next. A shorter payload is logged,
                                        // and the loop goes on to the next frame.
                                        if (recv.Length < 6)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        // Payload byte 0 is the ROI count and byte 1 the group id,
                                        // shared by every ROI. Bytes 2 to 5 hold a little-endian
                                        // frame counter.
                                        temp = (UInt16)((recv[1] * 256) + recv[0]);
                                        frame_cnt = ((UInt32)recv[5] << 24) | ((UInt32)recv[4] << 16) | ((UInt32)recv[3] << 8) | (recv[2]);
                                        int roi_num = (temp & 0x00ff);
                                        // The last record is read up to offset (roi_num - 1) * 32
                                        // + 24 + 29. With 3 ROIs the payload therefore needs at
                                        // least 2 * 32 + 24 + 30 = 118 bytes. A count of 0 skips
                                        // the check and yields an empty array.
                                        if ((roi_num > 0) && (recv.Length < (roi_num - 1) * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 30))
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        SimpleROIDataTypeDef[] roi_data = new SimpleROIDataTypeDef[roi_num];
                                        for (int i = 0; i < roi_num; i++)
                                        {
                                            roi_data[i].out_of_threshold_pix_num = new UInt16[3];
                                            roi_data[i].group_id = (byte)(temp >> 8);
                                            roi_data[i].frame_cnt = frame_cnt;
                                            // Record i starts at 24 + i * 32. Its fifteen
                                            // little-endian 16-bit values sit at record offsets 0
                                            // to 29, so ROI 1 starts at 56 and its last value ends
                                            // at byte 85. Only the low byte of the first value is
                                            // kept as the id.
                                            roi_data[i].id = (byte)((((recv[(i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 1)] * 256) + (recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN])) & 0x00ff));
                                            roi_data[i].amplitude = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + +ROI_HEADER_INFO_LEN + 3] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 2]);
                                            roi_data[i].valid_amplitude = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 5] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 4]);
                                            roi_data[i].distance_average = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 7] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 6]);
                                            roi_data[i].distance_max = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 9] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 8]);
                                            roi_data[i].distance_min = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 11] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 10]);
                                            roi_data[i].saturation_count = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 13] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 12]);
                                            roi_data[i].threshold_state = (byte)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 15] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 14]);
                                            roi_data[i].dist_max_x = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 17] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 16]);
                                            roi_data[i].dist_max_y = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 19] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 18]);
                                            roi_data[i].dist_min_x = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 21] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 20]);
                                            roi_data[i].dist_min_y = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 23] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 22]);
                                            // The three out-of-threshold counts sit at record
                                            // offsets 24, 26 and 28, one per threshold slot.
                                            roi_data[i].out_of_threshold_pix_num[0] = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 25] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 24]);
                                            roi_data[i].out_of_threshold_pix_num[1] = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 27] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 26]);
                                            roi_data[i].out_of_threshold_pix_num[2] = (UInt16)((recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 29] * 256) + recv[i * ROI_EXTEND_INFO_LEN + ROI_HEADER_INFO_LEN + 28]);
                                        }

                                        // Observers receive the whole SimpleROIDataTypeDef array
                                        // at once, tagged with the identifier and the device
                                        // address from the frame.
                                        notifyObservers(E_type, rid, Dev_Addr, roi_data);

                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_FULL_ROI_PACKET)//完整ROI数据
                                    {
                                        // The full ROI packet starts with the same six header
                                        // bytes as the simple packet, but its records vary in size
                                        // with each ROI's rectangle.
                                        UInt16 temp = 0;
                                        UInt32 frame_cnt;
                                        if (recv.Length < 6)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        temp = (UInt16)((recv[1] * 256) + recv[0]);
                                        frame_cnt = ((UInt32)recv[5] << 24) | ((UInt32)recv[4] << 16) | ((UInt32)recv[3] << 8) | (recv[2]);
                                        int roi_num = (temp & 0x00ff);
                                        ROIDataTypeDef[] roi_data = new ROIDataTypeDef[roi_num];
                                        // pos walks through the records. Each has a 32-byte fixed
                                        // part followed by two bytes per pixel of that ROI's
                                        // rectangle.
                                        uint pos = ROI_HEADER_INFO_LEN;//包头信息长度
                                        bool valid = true;
                                        for (int i = 0; i < roi_num; i++)
                                        {
                                            // Every fixed part must fit before it is read. If it
                                            // does not, the whole frame is marked invalid.
                                            if (pos + 32 > recv.Length)
                                            {
                                                valid = false;
                                                break;
                                            }
                                            roi_data[i].group_id = (byte)(temp >> 8);
                                            roi_data[i].frame_cnt = frame_cnt;
                                            // The fixed part holds sixteen little-endian 16-bit
                                            // values: id (low byte kept), four corners, amplitude,
                                            // valid amplitude, average, maximum and minimum
                                            // distance, saturation, state and the two
                                            // extreme-point coordinates.
                                            roi_data[i].id = (byte)((((recv[pos + 1] * 256) + (recv[pos])) & 0x00ff));
                                            roi_data[i].left_top_x = (UInt16)((recv[pos + 3] * 256) + recv[pos + 2]);
                                            roi_data[i].left_top_y = (UInt16)((recv[pos + 5] * 256) + recv[pos + 4]);
                                            roi_data[i].right_bottom_x = (UInt16)((recv[pos + 7] * 256) + recv[pos + 6]);
                                            roi_data[i].right_bottom_y = (UInt16)((recv[pos + 9] * 256) + recv[pos + 8]);
                                            roi_data[i].amplitude = (UInt16)((recv[pos + 11] * 256) + recv[pos + 10]);
                                            roi_data[i].valid_amplitude = (UInt16)((recv[pos + 13] * 256) + recv[pos + 12]);
                                            roi_data[i].distance_average = (UInt16)((recv[pos + 15] * 256) + recv[pos + 14]);
                                            roi_data[i].distance_max = (UInt16)((recv[pos + 17] * 256) + recv[pos + 16]);
                                            roi_data[i].distance_min = (UInt16)((recv[pos + 19] * 256) + recv[pos + 18]);
                                            roi_data[i].saturation_count = (UInt16)((recv[pos + 21] * 256) + recv[pos + 20]);
                                            roi_data[i].threshold_state = (byte)((recv[pos + 23] * 256) + recv[pos + 22]);
                                            roi_data[i].dist_max_x = (UInt16)((recv[pos + 25] * 256) + recv[pos + 24]);
                                            roi_data[i].dist_max_y = (UInt16)((recv[pos + 27] * 256) + recv[pos + 26]);
                                            roi_data[i].dist_min_x = (UInt16)((recv[pos + 29] * 256) + recv[pos + 28]);
                                            roi_data[i].dist_min_y = (UInt16)((recv[pos + 31] * 256) + recv[pos + 30]);
                                            // An inverted rectangle marks the frame invalid. The
                                            // pixel count below needs right and bottom to be no
                                            // smaller than left and top.
                                            if ((roi_data[i].right_bottom_x < roi_data[i].left_top_x) || (roi_data[i].right_bottom_y < roi_data[i].left_top_y))
                                            {
                                                valid = false;
                                                break;
                                            }
                                            // Area of the inclusive rectangle. Corners (10,5) and
                                            // (19,9) give 10 * 5 = 50 pixels, and so 100 bytes of
                                            // distance data.
                                            roi_data[i].pixel_number = ((UInt32)roi_data[i].right_bottom_x - (UInt32)roi_data[i].left_top_x + 1) * ((UInt32)roi_data[i].right_bottom_y - (UInt32)roi_data[i].left_top_y + 1);
                                            // The bound is computed in ulong, so a large pixel
                                            // count cannot overflow the sum before it is compared
                                            // with the payload length.
                                            if ((ulong)pos + 32 + (ulong)roi_data[i].pixel_number * 2 > (ulong)recv.Length)
                                            {
                                                valid = false;
                                                break;
                                            }

                                            roi_data[i].distance = new UInt16[roi_data[i].pixel_number];
                                            for (int j = 0; j < roi_data[i].pixel_number; j++)
                                            {
                                                // Pixel j is read little-endian from pos + 32 + 2j
                                                // and the byte after it.
                                                roi_data[i].distance[j] = (UInt16)((recv[pos + 32 + 1 + j * 2] * 256) + recv[pos + 32 + j * 2]);
                                            }

                                            // Finds the smallest distance below 60000, treating
                                            // 60000 and above as no signal. mcount counts how
                                            // often the running minimum dropped, not how many
                                            // pixels hold it: 500, 400, 400, 300 gives mdist 300
                                            // and mcount 3.
                                            UInt16 mdist = 0xffff;//搜索距离
                                            UInt16 mcount = 0;
                                            ////搜索距离
                                            for (int j = 0; j < roi_data[i].pixel_number; j++)
                                            {
                                                if ((roi_data[i].distance[j] < 60000) && (roi_data[i].distance[j] < mdist))
                                                {
                                                    mdist = roi_data[i].distance[j];
                                                    mcount++;
                                                }
                                            }
                                            //最近距离门限值与距离均值相联系
                                            roi_data[i].dist_min_threshold = (UInt16)(mdist + (UInt16)(roi_data[i].distance_average * (dist_min_avg_ratio / 100.0)));
                                            roi_data[i].dist_min_pix_num_threshold = dist_min_pix_num_thre;
                                            roi_data[i].dist_min_count = mcount;


                                            // Advances past this ROI. After the 50-pixel example
                                            // above, which started at 24, the next record begins
                                            // at 24 + 32 + 100 = 156.
                                            pos = pos + 32 + roi_data[i].pixel_number * 2;

                                        }
                                        // Any failed check discards the whole frame. Observers
                                        // never receive a partly filled ROI array.
                                        if (!valid)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        notifyObservers(E_type, rid, Dev_Addr, roi_data);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_FULL_3D_PACKET)//全量距离信息
                                    {
                                        UInt16 frame_cnt = 0;
                                        // A full frame needs the 24-byte statistics header plus
                                        // 9600 two-byte pixels: 19224 bytes.
                                        if (recv.Length < ROI_HEADER_INFO_LEN + PIXEL_NUM * 2)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        frame_cnt = (UInt16)((recv[1] * 256) + recv[0]);
                                        DepthDataTypeDef distanceData = new DepthDataTypeDef();
                                        // The header holds little-endian 16-bit statistics at
                                        // offsets 2 to 15, a 32-bit frame counter at 16 to 19, an
                                        // interference count at 20 and a signed temperature at 22.
                                        distanceData.distance_average = (UInt16)((recv[3] * 256) + recv[2]);
                                        distanceData.amplitude_average = (UInt16)((recv[5] * 256) + recv[4]); //有效点强度均值
                                        distanceData.amplitude_average_whole = (UInt16)((recv[7] * 256) + recv[6]);//全部点强度均值
                                        distanceData.amplitude_low_count = (UInt16)((recv[9] * 256) + recv[8]);
                                        distanceData.saturation_count = (UInt16)((recv[11] * 256) + recv[10]);
                                        distanceData.distance_max = (UInt16)((recv[13] * 256) + recv[12]);
                                        distanceData.distance_min = (UInt16)((recv[15] * 256) + recv[14]);
                                        distanceData.frame_cnt = ((UInt32)recv[19] << 24) | ((UInt32)recv[18] << 16) | ((UInt32)recv[17] << 8) | (recv[16]);
                                        distanceData.interference_num = (UInt16)((recv[21] * 256) + recv[20]);
                                        distanceData.temperature = (Int16)((recv[23] * 256) + recv[22]);//传感器温度
                                        distanceData.distance = new UInt16[PIXEL_NUM]; //获取距离数据数组
                                        for (int i = 0; i < PIXEL_NUM; i++)
                                        {
                                            // Pixel i is read little-endian from offsets 24 + 2i
                                            // and 25 + 2i, right after the statistics header.
                                            distanceData.distance[i] = (UInt16)((recv[i * 2 + ROI_HEADER_INFO_LEN + 1] * 256) + recv[i * 2 + ROI_HEADER_INFO_LEN]);//获取距离数据

                                        }
                                        // Same search as in the full ROI branch, over all 9600
                                        // pixels: 60000 and above is skipped, and mcount counts
                                        // the drops of the running minimum.
                                        UInt16 mdist = 0xffff;//搜索距离
                                        UInt16 mcount = 0;
                                        ////搜索距离
                                        for (int i = 0; i < PIXEL_NUM; i++)
                                        {
                                            if ((distanceData.distance[i] < 60000) && (distanceData.distance[i] < mdist))//过滤没有信号的数据
                                            {
                                                mdist = distanceData.distance[i];
                                                mcount++;
                                            }
                                        }

                                        //最近距离门限值与距离均值相联系
                                        distanceData.dist_min_threshold = (UInt16)(mdist + (UInt16)(distanceData.distance_average * (dist_min_avg_ratio / 100.0)));
                                        distanceData.dist_min_pix_num_threshold = dist_min_pix_num_thre;
                                        distanceData.dist_min_count = mcount;

                                        notifyObservers(E_type, rid, Dev_Addr, distanceData);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET)//简化距离信息
                                    {
                                        UInt16 frame_cnt = 0;
                                        // The simple 3D packet only needs the 24-byte statistics
                                        // header. No pixel data is expected after it.
                                        if (recv.Length < ROI_HEADER_INFO_LEN)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        frame_cnt = (UInt16)((recv[1] * 256) + recv[0]);

                                        DepthDataTypeDef distanceData = new DepthDataTypeDef();
                                        distanceData.distance_average = (UInt16)((recv[3] * 256) + recv[2]);
                                        distanceData.amplitude_average = (UInt16)((recv[5] * 256) + recv[4]); //有效点强度均值
                                        distanceData.amplitude_average_whole = (UInt16)((recv[7] * 256) + recv[6]);//全部点强度均值
                                        distanceData.amplitude_low_count = (UInt16)((recv[9] * 256) + recv[8]);
                                        distanceData.saturation_count = (UInt16)((recv[11] * 256) + recv[10]);
                                        distanceData.distance_max = (UInt16)((recv[13] * 256) + recv[12]);
                                        distanceData.distance_min = (UInt16)((recv[15] * 256) + recv[14]);
                                        distanceData.frame_cnt = ((UInt32)recv[19] << 24) | ((UInt32)recv[18] << 16) | ((UInt32)recv[17] << 8) | (recv[16]);
                                        distanceData.interference_num = (UInt16)((recv[21] * 256) + recv[20]);
                                        distanceData.temperature = (Int16)((recv[23] * 256) + recv[22]);//传感器温度
                                        // No pixel data exists in this packet, so distance is left
                                        // as 9600 zeros and the minimum-distance fields stay 0.
                                        distanceData.distance = new UInt16[PIXEL_NUM]; //获取距离数据数组
                                        notifyObservers(E_type, rid, Dev_Addr, distanceData);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_AMPLITUDE)//强度图
                                    {
                                        UInt16 frame_cnt = 0;
                                        // Amplitude frames carry a two-byte prefix and then 9600
                                        // two-byte values, 19202 bytes in all.
                                        if (recv.Length < 2 + PIXEL_NUM * 2)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        frame_cnt = (UInt16)((recv[1] * 256) + recv[0]);

                                        AmplitudeDataTypeDef amplitudeData = new AmplitudeDataTypeDef();

                                        amplitudeData.amplitude = new UInt16[PIXEL_NUM];
                                        for (int i = 0; i < PIXEL_NUM; i++)
                                        {
                                            // Pixel i is read little-endian from offsets 2 + 2i
                                            // and 3 + 2i, after the prefix.
                                            amplitudeData.amplitude[i] = (UInt16)((recv[i * 2 + 1 + 2] * 256) + recv[i * 2 + 2]);

                                        }

                                        notifyObservers(E_type, rid, Dev_Addr, amplitudeData);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_INIT_ERROR)
                                    {
                                        // Error and heartbeat frames carry a single status byte,
                                        // which observers receive as a byte.
                                        if (recv.Length < 1)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        byte result = recv[0];
                                        notifyObservers(E_type, rid, Dev_Addr, result);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_SYSTEM_ERROR)
                                    {
                                        if (recv.Length < 1)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        byte result = recv[0];
                                        notifyObservers(E_type, rid, Dev_Addr, result);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_GRAYSCALE_8BIT_ROI)
                                    {
                                        // ptr walks the payload. Byte 0 is the ROI count; each ROI
                                        // then has five single-byte fields (id, x0, y0, x1, y1)
                                        // followed by one grayscale byte per pixel.
                                        UInt32 ptr = 0;
                                        if (recv.Length < 1)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        UInt16 packet_num = (UInt16)(recv[ptr++]);
                                        int roi_num = packet_num;
                                        ROIGrayscaleDataTypeDef[] roi_data = new ROIGrayscaleDataTypeDef[roi_num];
                                        bool valid = true;

                                        if (roi_num > 0)
                                        {
                                            for (int i = 0; i < roi_num; i++)
                                            {
                                                // Five bytes must remain for the ROI's fixed fields.
                                                // Otherwise the frame is marked invalid.
                                                if (ptr + 5 > recv.Length)
                                                {
                                                    valid = false;
                                                    break;
                                                }
                                                roi_data[i].id = (byte)(recv[ptr++] & 0x00ff); //第一个字节8位，区域号
                                                roi_data[i].left_top_x = recv[ptr++];//x0
                                                roi_data[i].left_top_y = recv[ptr++];//y0
                                                roi_data[i].right_bottom_x = recv[ptr++];//x1
                                                roi_data[i].right_bottom_y = recv[ptr++];//y1
                                                if ((roi_data[i].right_bottom_x < roi_data[i].left_top_x) || (roi_data[i].right_bottom_y < roi_data[i].left_top_y))
                                                {
                                                    valid = false;
                                                    break;
                                                }
                                                // Inclusive area. Corners (0,0) and (9,4) give 50
                                                // pixels, so the next ROI starts 50 bytes after this
                                                // one's corner bytes.
                                                roi_data[i].pixel_number = ((UInt32)roi_data[i].right_bottom_x - (UInt32)roi_data[i].left_top_x + 1) * ((UInt32)roi_data[i].right_bottom_y - (UInt32)roi_data[i].left_top_y + 1);
                                                if ((ulong)ptr + (ulong)roi_data[i].pixel_number > (ulong)recv.Length)
                                                {
                                                    valid = false;
                                                    break;
                                                }
                                                roi_data[i].img = new byte[roi_data[i].pixel_number];
                                                for (int j = 0; j < roi_data[i].pixel_number; j++)
                                                {
                                                    roi_data[i].img[j] = (recv[ptr++]);
                                                }
                                            }
                                        }
                                        // As in the full ROI branch, any failed check drops the
                                        // whole frame before observers see it.
                                        if (!valid)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        notifyObservers(E_type, rid, Dev_Addr, roi_data);

                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_HEART_BEAT)
                                    {
                                        if (recv.Length < 1)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        byte result = recv[0];
                                        notifyObservers(E_type, rid, Dev_Addr, result);
                                    }
                                    else if (rid == (int)SpecialRIDTypeDef.RID_GRAYSCALE_8BIT)
                                    {
                                        // Needs one leading byte plus 9600 one-byte pixels, which
                                        // occupy payload offsets 1 to 9600.
                                        if (recv.Length < 1 + PIXEL_NUM)
                                        {
                                            Console.WriteLine("err packet");
                                            continue;
                                        }
                                        byte[] img = new byte[PIXEL_NUM];
                                        Array.Copy(recv, 1, img, 0, PIXEL_NUM);
                                        notifyObservers(E_type, rid, Dev_Addr, recv);
                                    }

                                    else
                                    {
                                        // Any identifier without its own branch reaches observers
                                        // as the raw payload array, with no decoding.
                                        notifyObservers(E_type, rid, Dev_Addr, recv);
                                    }
                                }
                                else
                                {
                                    // The frame's bytes were already cleared from the FIFO, so a
                                    // CRC failure drops this frame and the scan continues with the
                                    // next bytes.
                                    Console.WriteLine("err crc");
                                }
                            }
                            else
                            {
                                // The next frame is incomplete. Its bytes stay in the FIFO until
                                // later events supply the rest.
                                break;
                            }
                        }


                    }
                }
                else if (e.e_type == AbstractTransportClass.TransportEventType.Transport_Event_Opened)
                {
                    // Opened and Closed transport events become connect and disconnect, but only
                    // when notification is enabled.
                    connect();
                }
                else if (e.e_type == AbstractTransportClass.TransportEventType.Transport_Event_Closed)
                {
                    disconnect();
                }
            }
        }

        /// <summary>
        /// 简易通信，发送一条命令并接收解析对应响应数据，失败返回长度0
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <param name="args">参数</param>
        /// <returns>参数</returns>
        private byte[] simpleCommunication(int cmd, byte[] args, int arg_pos, int arg_len, int timeout_ms)
        {
            // Every failure returns an empty array: no transport, nothing received, a bad header,
            // a failed check or a reply for another identifier. All callers treat length 0 as
            // failure.
            if (transportObj == null)
                return new byte[0];
            // Old input is flushed first, so the header read next belongs to the reply to this
            // command.
            transportObj.clearInFIFO();
            // args[arg_pos .. arg_pos + arg_len) become the frame body. Callers put the device
            // address at index 0 and usually a sub-command at index 1.
            Byte[] byteTemp = cmdObj.createCmdPack((byte)cmd, args, arg_pos, arg_len);
            transportObj.write(byteTemp, 0, byteTemp.Length);
            Byte[] m_recBuf = new Byte[409600];
            // Waits up to timeout_ms + 100 for the four header bytes. A count of 0 means nothing
            // arrived in time.
            int count = transportObj.read(m_recBuf, 0, 4, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            // In this overload a bad header also flushes the input, so leftover bytes of that
            // reply do not reach the next command.
            if ((m_recBuf[0] != PACKET_HEAD1) || (m_recBuf[1] != PACKET_HEAD2))
            {
                Console.WriteLine("error packet\n");
                transportObj.clearInFIFO();
                return new byte[0];
            }
            // Little-endian length of everything after the first four bytes, the same rule the
            // stream parser uses.
            UInt32 packet_length = (UInt32)((m_recBuf[3] << 8) | m_recBuf[2]);
            count = transportObj.read(m_recBuf, 4, (int)packet_length, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            // The unpacker receives header plus body, and verifyPacket checks the frame before any
            // field is read.
            unpackObj.setData(m_recBuf, (int)packet_length + 4);
            if (unpackObj.verifyPacket())
            {
                unpackObj.getArray(2);//包头已经判断
                packet_length = unpackObj.getU16();
                byte dev_addr = unpackObj.getU8();//设备地址
                int rid = unpackObj.getU8();
                // Only a reply whose identifier equals the command byte is accepted. A reply for
                // another command, such as a streamed data frame, yields an empty result.
                if (rid == cmd)
                {
                    // The content is the length field minus 6. A field of 7, for example, returns
                    // a single status byte, which most callers compare with 1.
                    return unpackObj.getArray(packet_length - 4 - 2);//内容长度，去掉包长度数据，命令码，校验码 得到内容数据返回
                }
            }
            return new byte[0];
        }
        /// <summary>
        /// 简易通信，发送一条命令并接收解析对应响应数据，失败返回长度0
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <param name="args">参数</param>
        /// <returns>参数</returns>
        private byte[] simpleCommunication(int u_rid, int cmd, byte[] args, int arg_pos, int arg_len, int timeout_ms)
        {
            if (transportObj == null)
                return new byte[0];
            transportObj.clearInFIFO();
            Byte[] byteTemp = cmdObj.createCmdPack((byte)cmd, args, arg_pos, arg_len);
            transportObj.write(byteTemp, 0, byteTemp.Length);
            // A 4096000-byte receive buffer, ten times the first overload's. It holds the header
            // plus whatever length the reply announces.
            Byte[] m_recBuf = new Byte[512000 * 2 * 4];
            int count = transportObj.read(m_recBuf, 0, 4, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            // Unlike the first overload, a bad header returns without flushing the transport's
            // input.
            if ((m_recBuf[0] != PACKET_HEAD1) || (m_recBuf[1] != PACKET_HEAD2))
            {
                Console.WriteLine("error packet\n");
                return new byte[0];
            }
            UInt32 packet_length = (UInt32)((m_recBuf[3] << 8) | m_recBuf[2]);
            count = transportObj.read(m_recBuf, 4, (int)packet_length, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            unpackObj.setData(m_recBuf, (int)packet_length + 4);
            if (unpackObj.verifyPacket())
            {
                unpackObj.getArray(2);//包头已经判断
                packet_length = unpackObj.getU16();
                byte dev_addr = unpackObj.getU8();//设备地址
                int rid = unpackObj.getU8();
                // Substitutes the command byte when no separate reply identifier was given, so
                // callers can pass 0 for the usual case.
                if (u_rid == 0) u_rid = cmd;
                if (rid == u_rid)
                {
                    return unpackObj.getArray(packet_length - 4 - 2);//内容长度，去掉包长度数据，命令码，校验码 得到内容数据返回
                }
            }
            return new byte[0];
        }
        /// <summary>
        /// 简易通信，发送一条命令并接收解析对应响应数据，失败返回长度0
        /// </summary>
        /// <param name="cmd">命令</param>
        /// <param name="args">参数</param>
        /// <returns>参数</returns>
        private byte[] simpleCommunication(int cmd, int timeout_ms)
        {
            if (transportObj == null)
                return new byte[0];
            transportObj.clearInFIFO();
            // createCmdPack is given an empty array here instead of an argument slice.
            Byte[] byteTemp = cmdObj.createCmdPack((byte)cmd, new byte[0]);
            transportObj.write(byteTemp, 0, byteTemp.Length);
            // The same 4096000-byte buffer size as the two-identifier overload.
            Byte[] m_recBuf = new Byte[4096000];
            int count = transportObj.read(m_recBuf, 0, 4, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            if ((m_recBuf[0] != PACKET_HEAD1) || (m_recBuf[1] != PACKET_HEAD2))
            {
                Console.WriteLine("error packet\n");
                return new byte[0];
            }
            UInt32 packet_length = (UInt32)((m_recBuf[3] << 8) | m_recBuf[2]);
            count = transportObj.read(m_recBuf, 4, (int)packet_length, timeout_ms + 100);
            if (count == 0)
                return new byte[0];
            unpackObj.setData(m_recBuf, (int)packet_length + 4);
            if (unpackObj.verifyPacket())
            {
                unpackObj.getArray(2);//包头已经判断
                packet_length = unpackObj.getU16();
                byte dev_addr = unpackObj.getU8();//设备地址
                int rid = unpackObj.getU8();
                if (rid == cmd)
                {
                    return unpackObj.getArray(packet_length - 4 - 2);//内容长度，去掉包长度数据，命令码，校验码 得到内容数据返回
                }
            }
            return new byte[0];
        }

        //连接
        public override bool connect()
        {
            // Both the transport and the command builder must already be set. Otherwise connect
            // returns false without touching the transport.
            if ((transportObj != null) && (cmdObj != null))
            {
                if (transportObj.connect())
                {
                    // The address must be known first, because every later command, including the
                    // two below, puts dev_addr in args[0].
                    if (GetDevAddr(out dev_addr))
                    {
                        // The connection counts only if the version can be read. A failure here or
                        // at the address step disconnects the transport again.
                        if (getDeviceVersion_t(100))
                        {
                            // When the statistics settings cannot be read, the parser falls back
                            // to a pixel-number threshold of 6 and a ratio of 20 percent.
                            if (!GetDistMinPixelNumberThreshold(out dist_min_pix_num_thre, out dist_min_avg_ratio))
                            {
                                dist_min_pix_num_thre = 6;
                                dist_min_avg_ratio = 20;
                            }
                            // The handler is subscribed last, after all synchronous queries of
                            // this method have completed.
                            transportObj.TransportEvent += new AbstractTransportClass.TransportEventHandler_Delegate(TransportObj_TransportEvent);
                            // Observers learn of the connection with the address just read and an
                            // empty payload.
                            if (enableNotify)
                                notifyObservers(ISubjectEvent.ISubject_Event_DevConnect, 0, dev_addr, new byte[0]);
                            bConnect = true;
                            return true;
                        }
                    }
                    // Reached when the address or version query fails after the transport opened.
                    transportObj.disconnect();//没有获取到版本则断开传输口链接
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the transport reference, so every command method afterwards returns false at
        /// simpleCommunication's null check. The cached version is reset to a new version_t.
        /// </summary>
        public override void disconnect()
        {
            if (transportObj != null)
                transportObj.disconnect();

            bConnect = false;
            transportObj = null;
            device_ver = new version_t();
            // Observers receive the last known address, since dev_addr is not cleared here.
            if (enableNotify)
                notifyObservers(ISubjectEvent.ISubject_Event_DevDisconnect, 0, dev_addr, new byte[0]);

        }

        //DRNU校正
        public bool calibrationDRNU()
        {
            // The fixed bytes 0xa1, 0xa2 tell this request apart from calibrateZeroOffset, which
            // sends 0xa2, 0xa3 under the same CMD_CALIBRATION. Success means reply byte 0 equals
            // 1.
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xa1;
            args[2] = 0xa2;
            byte[] recv = simpleCommunication(CMD_CALIBRATION, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        //零位校准
        public bool calibrateZeroOffset(byte numAveragedFramesn)
        {
            // The frame count travels as the fourth body byte, so at most 255 frames can be
            // averaged.
            byte[] args = new byte[4];
            args[0] = dev_addr;
            args[1] = 0xa2;
            args[2] = 0xa3;
            args[3] = numAveragedFramesn;
            byte[] recv = simpleCommunication(CMD_CALIBRATION, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        //获取设备版本号
        public override bool getDeviceVersion(ref version_t v)
        {
            // Returns the copy cached by getDeviceVersion_t during connect and never queries the
            // device. After disconnect it is a fresh version_t.
            v = device_ver;
            return true;
        }
        public bool getDeviceVersion_t(int time)
        {            
            // The time argument has no effect on the request, which always waits 1000 ms.
            byte[] args = new byte[1];
            args[0] = dev_addr;
            byte[] recv = simpleCommunication(CMD_GET_DEVICVERSION, args, 0, args.Length, 1000);
            if (recv.Length != 0)
            {
                // Reply bytes 0 to 5 become text. The year is "20" followed by byte 0 in decimal;
                // month, day, major, minor and revision are the plain decimal strings of bytes 1
                // to 5.
                device_ver.year = ("20" + recv[0]);
                device_ver.month = recv[1].ToString();
                device_ver.day = recv[2].ToString();
                device_ver.major = recv[3].ToString();
                device_ver.minor = recv[4].ToString();
                device_ver.rev = recv[5].ToString();

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 获取设备ID
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool getFactoryInfo(out string info)
        {
            byte[] args = new byte[2];
            // info stays "Unknown" when the read fails. Otherwise the whole reply is converted
            // from ASCII, including any terminating zero byte the device sends.
            info = "Unknown";
            args[0] = dev_addr;
            args[1] = 0x02;
            byte[] recv = simpleCommunication(CMD_FACTORY_INFO, args, 0, args.Length, 1000);
            if (recv.Length != 0)
            {
                info = Util.ascii2String(recv, 0, recv.Length);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置设备ID
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool writeFactoryInfo(string info)
        {
            byte[] ascii_info = ASCIIEncoding.ASCII.GetBytes(info);
            Pack pkObj = new Pack(128);
            // The body is the address, the two fixed bytes 194 and 44, then the ID as
            // zero-terminated ASCII.
            pkObj.insertArray(new byte[] { dev_addr, 194, 44 }, 3);
            // When the ID is longer than 62 bytes, only the first 62 are sent and byte 61 is
            // overwritten with 0, so 61 characters survive. A 70-character ID loses its last 9.
            if (ascii_info.Length > 62)
            {
                ascii_info[61] = 0;
                pkObj.insertArray(ascii_info, 62);
            }
            else if (ascii_info.Length > 0)
            {
                // The ID "ABC" gives the body address, 194, 44, 'A', 'B', 'C', 0: seven bytes.
                pkObj.insertArray(ascii_info, ascii_info.Length);
                pkObj.insertU8(0);
            }
            else
            {
                // An empty ID throws instead of sending a body without any text.
                throw new System.Exception("序列号长度太短");
            }
            byte[] args = pkObj.getPacket();//获取打包数据
            // Waits 1500 ms. Any nonzero status byte counts as success here, while most setters
            // require exactly 1.
            byte[] recv = simpleCommunication(CMD_FACTORY_INFO, args, 0, args.Length, 1500);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 设置运行模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool setRunMode(RunModeTypeDef mode)
        {
            // Sub-command 1 means write for this command. The matching getters send 2 and read the
            // value back from reply byte 0.
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)mode;
            byte[] recv = simpleCommunication(CMD_SET_RUN_MODE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 设置输出数据类型
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool setOutputDataType(OutputDataTypeDef type)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)type;
            byte[] recv = simpleCommunication(CMD_OUTPUT_DATA_TYPE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public bool getOutputDataType(ref OutputDataTypeDef type)
        {
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 2;

            byte[] recv = simpleCommunication(CMD_OUTPUT_DATA_TYPE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // The reply byte is cast without a range check, so a code of 7 or above becomes an
                // enum value without a name.
                type = (OutputDataTypeDef)recv[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置积分时
        /// </summary>
        /// <param name="us"></param>
        /// <returns></returns>
        public bool setIntegrationTime(UInt32 us)
        {
            byte[] args = new byte[6];
            args[0] = dev_addr;
            args[1] = 1;
            // Microseconds as four little-endian bytes, e.g. 1000 sends E8 03 00 00.
            args[2] = (byte)us;
            args[3] = (byte)(us >> 8);
            args[4] = (byte)(us >> 16);
            args[5] = (byte)(us >> 24);
            byte[] recv = simpleCommunication(CMD_INTEGRATION_TIME, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取积分时
        /// </summary>
        /// <param name="us"></param>
        /// <returns></returns>
        public bool getIntegTime(out int time)
        {
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 2;
            time = 0;
            byte[] recv = simpleCommunication(CMD_INTEGRATION_TIME, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply bytes 0 to 3 are reassembled little-endian into time. It stays 0 when the
                // query fails.
                time = recv[0] | (recv[1] << 8) | (recv[2] << 16) | (recv[3] << 24);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置工作模式
        /// </summary>
        /// <param name=""></param>
        /// <returns></returns>
        public bool setOpMode(OpModeTypeDef op)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)op;

            byte[] recv = simpleCommunication(CMD_OPMODE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public bool getOpMode(ref OpModeTypeDef mode)
        {
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 2;

            byte[] recv = simpleCommunication(CMD_OPMODE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                mode = (OpModeTypeDef)recv[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// DLL延迟时间
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public bool setDLLDelayStep(int step)
        {
            // Three sub-commands share CMD_DLL_DELAY_TEST: 1 enables it (setDLLDelayEnable), 2
            // sets this method's one-byte step, and 3 sets setFineDLLDelayStep's 16-bit step.
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 2;
            // The int is truncated to one byte, so a step of 300 is sent as 44.
            args[2] = (byte)step;

            byte[] recv = simpleCommunication(CMD_DLL_DELAY_TEST, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// DLL精细 延迟时间
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public bool setFineDLLDelayStep(UInt16 step)
        {
            byte[] args = new byte[4];
            args[0] = dev_addr;
            args[1] = 3;
            // The fine step is sent little-endian, e.g. 300 becomes 2C 01.
            args[2] = (byte)step;
            args[3] = (byte)(step >> 8);
            byte[] recv = simpleCommunication(CMD_DLL_DELAY_TEST, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public bool setDLLDelayEnable(bool en)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 1;
            if (en)
                args[2] = 1;
            else
                args[2] = 0;
            byte[] recv = simpleCommunication(CMD_DLL_DELAY_TEST, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 设置修即模块配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetCorrectEnable(CorrectModuleStateTypeDef conf)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 1;
            // Each enable flag becomes one byte, 1 or 0, in the order DRNU, ambient, temperature.
            args[2] = (byte)(conf.DRNU_Enable ? 1 : 0);
            args[3] = (byte)(conf.Ambient_Enable ? 1 : 0);
            args[4] = (byte)(conf.Temperature_Enable ? 1 : 0);
            byte[] recv = simpleCommunication(CMD_CORRECT_EN, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取矫正模组配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetCorrectEnable(out CorrectModuleStateTypeDef conf)
        {
            conf = new CorrectModuleStateTypeDef();
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_CORRECT_EN, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply bytes 0 to 2 map to the three flags in the order SetCorrectEnable sends
                // them. Any nonzero byte reads as true.
                conf.DRNU_Enable = recv[0] > 0 ? true : false;
                conf.Ambient_Enable = recv[1] > 0 ? true : false;
                conf.Temperature_Enable = recv[2] > 0 ? true : false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 保存校正系数到工作区
        /// </summary>
        /// <returns></returns>
        public bool ProfileSaveToCurrent()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // The fixed pair 0xfe, 63 is sent unchanged. ProfileClearCurrent sends the same pair
            // under CMD_CLEAR_PROFILE.
            args[1] = 0xfe;
            args[2] = 63;
            // Profile commands wait 3000 ms rather than the 100 ms most setters use.
            byte[] recv = simpleCommunication(CMD_SAVE_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 保存校正系数到出厂区
        /// </summary>
        /// <returns></returns>
        public bool ProfileSaveToFactory()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // The fixed pair 0xfa, 58 is shared with ProfileClearFactory.
            args[1] = 0xfa;
            args[2] = 58;
            byte[] recv = simpleCommunication(CMD_SAVE_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 清除工作区校正系数
        /// </summary>
        /// <returns></returns>
        public bool ProfileClearCurrent()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xfe;
            args[2] = 63;
            byte[] recv = simpleCommunication(CMD_CLEAR_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 清除出厂区校正系数
        /// </summary>
        /// <returns></returns>
        public bool ProfileClearFactory()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xfa;
            args[2] = 58;
            byte[] recv = simpleCommunication(CMD_CLEAR_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 清除DRNU校正矩阵
        /// </summary>
        /// <returns></returns>
        public bool ProfileClearCalibraitonTable()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // Pair 0xf1, 42. At 5000 ms this is the longest wait of any profile command.
            args[1] = 0xf1;
            args[2] = 42;
            byte[] recv = simpleCommunication(CMD_CLEAR_PROFILE, args, 0, args.Length, 5000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 恢复到出厂设定
        /// </summary>
        /// <returns></returns>
        public bool ProfileRestoreFactory()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // Pair 0xf0, 31, sent under its own CMD_RESTORE_FACTORY command rather than
            // CMD_CLEAR_PROFILE.
            args[1] = 0xf0;
            args[2] = 31;
            byte[] recv = simpleCommunication(CMD_RESTORE_FACTORY, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// ROI 组
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public bool SelectROIGroup(byte group_id)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // CMD_ROI sub-commands here: 0xa1 region, 0xa2 enable, 0xa3 read config, 0xa4
            // threshold, 0xa5 threshold enable, 0xa6 counts, 0xa7 reference type, 0xa8 alarm type,
            // 0xa9 select group, 0xaa read group.
            args[1] = 0xa9;
            args[2] = group_id;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取ROI组ID
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public bool GetROIGroupID(out byte group_id)
        {
            group_id = 0;
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 0xaa;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // group_id stays 0 when the query fails.
                group_id = recv[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置ROI事件触发方式
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="threshold_id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool SetROIAlarmType(byte roi_id, byte threshold_id, ROIAlarmTypeDef type)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 0xa8;
            args[2] = roi_id;
            // threshold_id picks one of the ROI's threshold slots. GetROIConfById reads back three
            // of them, 0 to 2.
            args[3] = threshold_id;
            args[4] = (byte)type;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置数据包类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool SetPacketType(PacketTypeDef type)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)type;
            byte[] recv = simpleCommunication(CMD_PACKET_TYPE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 获取数据包类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetPacketType(out PacketTypeDef type)
        {
            // Defaults to PACKET_FULL when the query fails. The out value is changed only by a
            // successful reply.
            type = PacketTypeDef.PACKET_FULL;
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_PACKET_TYPE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                type = (PacketTypeDef)recv[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置ROI阈值参考类型
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="threshold_id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool SetROIReferenceType(byte roi_id, byte threshold_id, ROIReferenceTypeDef type)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 0xa7;
            args[2] = roi_id;
            args[3] = threshold_id;
            args[4] = (byte)type;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置ROI区域阈值
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="left_top_x"></param>
        /// <param name="left_top_y"></param>
        /// <param name="right_bottom_x"></param>
        /// <param name="right_bottom_y"></param>
        /// <returns></returns>
        public bool SetROIRegion(byte roi_id, UInt16 left_top_x, UInt16 left_top_y, UInt16 right_bottom_x, UInt16 right_bottom_y)
        {
            byte[] args = new byte[11];
            args[0] = dev_addr;
            args[1] = 0xa1;
            args[2] = roi_id;
            // Each corner is sent little-endian, e.g. an x of 300 becomes 2C 01.
            args[3] = (byte)left_top_x;
            args[4] = (byte)(left_top_x >> 8);
            args[5] = (byte)left_top_y;
            args[6] = (byte)(left_top_y >> 8);
            args[7] = (byte)right_bottom_x;
            args[8] = (byte)(right_bottom_x >> 8);
            args[9] = (byte)right_bottom_y;
            args[10] = (byte)(right_bottom_y >> 8);
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 设置ROI区域使能
        /// </summary>
        /// <param name="id"></param>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetROIEnable(int id,bool en)
        {
            byte[] args = new byte[4];
            args[0] = dev_addr;
            args[1] = 0xa2;
            // The int id is truncated to one byte, so ids above 255 wrap.
            args[2] = (byte)id;
            args[3] = (byte)(en ? 1 : 0);
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置ROI阈值使能
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="threshold_id"></param>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetROIThresholdEnable( UInt32 roi_id, UInt32 threshold_id, bool en)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 0xa5;
            args[2] = (byte)roi_id;
            args[3] = (byte)threshold_id;
            args[4] = (byte)(en ? 1 : 0);            
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置ROI上下限阈值配置
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="threshold_id"></param>
        /// <param name="threshold"></param>
        /// <param name="hysteresis"></param>
        /// <param name="positive"></param>
        /// <returns></returns>
        public bool SetROIThresholdConf(UInt32 roi_id, UInt32 threshold_id, UInt32 threshold, UInt32 hysteresis, bool positive)
        {
            byte[] args = new byte[13];
            args[0] = dev_addr;
            args[1] = 0xa4;
            args[2] = (byte)roi_id;
            args[3] = (byte)threshold_id;
            // Body: address, 0xa4, ROI, slot, then threshold and hysteresis as 32-bit
            // little-endian values and the direction flag: 13 bytes.
            args[4] = (byte)(threshold);
            args[5] = (byte)(threshold >> 8);
            args[6] = (byte)(threshold >> 16);
            args[7] = (byte)(threshold >> 24);
            args[8] = (byte)(hysteresis);
            args[9] = (byte)(hysteresis >> 8);
            args[10] = (byte)(hysteresis >> 16);
            args[11] = (byte)(hysteresis >> 24);
            args[12] = (byte)(positive ? 1 : 0);
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

		/// <summary>
        /// 设置ROI上下限阈值配置
        /// </summary>
        /// <param name="roi_id"></param>
        /// <param name="threshold_id"></param>
        /// <param name="threshold"></param>
        /// <param name="hysteresis"></param>
        /// <param name="positive"></param>
        /// <returns></returns>
        public bool SetROIThresholdConf(UInt32 roi_id, UInt32 threshold_id, UInt32 threshold, UInt32 hysteresis, bool positive,UInt16 pix_num_threshold)
        {
            // Same layout as the 13-byte form, plus the 16-bit pixel-number threshold at bytes 13
            // and 14. AutoDrawROI uses the shorter form.
            byte[] args = new byte[15];
            args[0] = dev_addr;
            args[1] = 0xa4;
            args[2] = (byte)roi_id;
            args[3] = (byte)threshold_id;
            args[4] = (byte)(threshold);
            args[5] = (byte)(threshold >> 8);
            args[6] = (byte)(threshold >> 16);
            args[7] = (byte)(threshold >> 24);
            args[8] = (byte)(hysteresis);
            args[9] = (byte)(hysteresis >> 8);
            args[10] = (byte)(hysteresis >> 16);
            args[11] = (byte)(hysteresis >> 24);
            args[12] = (byte)(positive ? 1 : 0);
            args[13] = (byte)(pix_num_threshold);
            args[14] = (byte)(pix_num_threshold >> 8);
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取ROI数量
        /// </summary>
        /// <param name="roi_number"></param>
        /// <param name="threshold_number"></param>
        /// <returns></returns>
        public bool GetNumberOfROI(out byte roi_number, out byte threshold_number)
        {
            byte[] args = new byte[2];
            roi_number = 0;
            threshold_number = 0;
            args[0] = dev_addr;
            args[1] = 0xa6;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply byte 0 is the ROI count and byte 1 the threshold count. The three-output
                // overload also reads the group count from byte 2 of the same reply.
                roi_number = recv[0];
                threshold_number = recv[1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取ROI数量，同时获取区域组数量
        /// </summary>
        /// <param name="roi_number"></param>
        /// <param name="threshold_number"></param>
        /// <param name="roi_number_group"></param>
        /// <returns></returns>
        public bool GetNumberOfROI(out byte roi_number, out byte threshold_number,out byte roi_number_group)
        {
            byte[] args = new byte[2];
            roi_number = 0;
            threshold_number = 0;
            roi_number_group = 0;
            args[0] = dev_addr;
            args[1] = 0xa6;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                roi_number = recv[0];
                threshold_number = recv[1];
                roi_number_group = recv[2];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取ROI配置
        /// </summary>
        /// <param name="id"></param>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetROIConfById(int id, out ROIConfTypeDef conf)
        {
            byte[] args = new byte[3];
            uint pos = 0;
            conf = new ROIConfTypeDef();
            // The three arrays are allocated before the query, so callers get three-entry arrays
            // even when it fails.
            conf.hysteresis_conf = new HysteresisSingleConfTypeDef[3];
            conf.ref_type = new ROIReferenceTypeDef[3];
            conf.alarm_type = new ROIAlarmTypeDef[3];
            conf.pixel_number_threshold = new UInt16[3];
            args[0] = dev_addr;
            args[1] = 0xa3;
            args[2] = (byte)id;
            byte[] recv = simpleCommunication(CMD_ROI, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply layout: id, enable, four little-endian 16-bit corners (10 bytes), then
                // three 15-byte slots of id, enable, 32-bit threshold, 32-bit hysteresis,
                // direction, reference, alarm and a 16-bit pixel threshold: 55 bytes.
                conf.id = recv[pos++];
                conf.enable = (recv[pos++] > 0) ? true : false;
                conf.left_top_x = recv[pos++];
                // Adding the shifted high byte completes each little-endian 16-bit value, e.g.
                // bytes 2C 01 give 300.
                conf.left_top_x += (UInt16)(recv[pos++] << 8);
                conf.left_top_y = recv[pos++];
                conf.left_top_y += (UInt16)(recv[pos++] << 8);
                conf.right_bottom_x = recv[pos++];
                conf.right_bottom_x += (UInt16)(recv[pos++] << 8);
                conf.right_bottom_y = recv[pos++];
                conf.right_bottom_y += (UInt16)(recv[pos++] << 8);

                // Slot 0 starts at reply offset 10.
                conf.hysteresis_conf[0].id = recv[pos++];
                conf.hysteresis_conf[0].enable = ((recv[pos++] > 0) ? true : false);
                conf.hysteresis_conf[0].threshold = recv[pos++];
                conf.hysteresis_conf[0].threshold += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[0].threshold += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[0].threshold += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[0].hysteresis = recv[pos++];
                conf.hysteresis_conf[0].hysteresis += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[0].hysteresis += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[0].hysteresis += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[0].positive = ((recv[pos++] > 0) ? true : false);         

                // Reference and alarm bytes are cast to their enums without a range check.
                conf.ref_type[0] = (ROIReferenceTypeDef)(recv[pos++]);//参考
                conf.alarm_type[0] = (ROIAlarmTypeDef)(recv[pos++]);//告警
                conf.pixel_number_threshold[0] = recv[pos++];
                conf.pixel_number_threshold[0] += (UInt16)(recv[pos++] << 8);//点云阈值


                // Slot 1 starts at reply offset 25, right after slot 0's 15 bytes.
                conf.hysteresis_conf[1].id = recv[pos++];
                conf.hysteresis_conf[1].enable = ((recv[pos++] > 0) ? true : false);
                conf.hysteresis_conf[1].threshold = recv[pos++];
                conf.hysteresis_conf[1].threshold += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[1].threshold += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[1].threshold += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[1].hysteresis = recv[pos++];
                conf.hysteresis_conf[1].hysteresis += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[1].hysteresis += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[1].hysteresis += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[1].positive = ((recv[pos++] > 0) ? true : false);            

                conf.ref_type[1] = (ROIReferenceTypeDef)(recv[pos++]);
                conf.alarm_type[1] = (ROIAlarmTypeDef)(recv[pos++]);
                conf.pixel_number_threshold[1] = recv[pos++];
                conf.pixel_number_threshold[1] += (UInt16)(recv[pos++] << 8);


                // Slot 2 starts at offset 40 and ends at 54, so a complete reply is 55 bytes.
                conf.hysteresis_conf[2].id = recv[pos++];
                conf.hysteresis_conf[2].enable = ((recv[pos++] > 0) ? true : false);
                conf.hysteresis_conf[2].threshold = recv[pos++];
                conf.hysteresis_conf[2].threshold += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[2].threshold += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[2].threshold += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[2].hysteresis = recv[pos++];
                conf.hysteresis_conf[2].hysteresis += ((UInt32)recv[pos++] << 8);
                conf.hysteresis_conf[2].hysteresis += ((UInt32)recv[pos++] << 16);
                conf.hysteresis_conf[2].hysteresis += ((UInt32)recv[pos++] << 24);
                conf.hysteresis_conf[2].positive = ((recv[pos++] > 0) ? true : false);         

                conf.ref_type[2] = (ROIReferenceTypeDef)(recv[pos++]);
                conf.alarm_type[2] = (ROIAlarmTypeDef)(recv[pos++]);
                conf.pixel_number_threshold[2] = recv[pos++];
                conf.pixel_number_threshold[2] += (UInt16)(recv[pos++] << 8);

                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置HDR积分时间
        /// </summary>
        /// <param name="int1_us"></param>
        /// <param name="int2_us"></param>
        /// <returns></returns>
        public bool SetHDRIntegrationTime(UInt32 int1_us, UInt32 int2_us)
        {
            byte[] args = new byte[10];
            args[0] = dev_addr;
            args[1] = 1;
            // The two integration times are sent little-endian, one after the other, in bytes 2 to
            // 5 and 6 to 9.
            args[2] = (byte)int1_us;
            args[3] = (byte)(int1_us >> 8);
            args[4] = (byte)(int1_us >> 16);
            args[5] = (byte)(int1_us >> 24);
            args[6] = (byte)int2_us;
            args[7] = (byte)(int2_us >> 8);
            args[8] = (byte)(int2_us >> 16);
            args[9] = (byte)(int2_us >> 24);
            byte[] recv = simpleCommunication(CMD_HDR_INTEGRATION_TIME, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取HDR积分
        /// </summary>
        /// <param name="int1_us"></param>
        /// <param name="int2_us"></param>
        /// <returns></returns>
        public bool GetHDRIntegrationTime(out UInt32 int1_us, out UInt32 int2_us)
        {
            byte[] args = new byte[2];
            int1_us = 0;
            int2_us = 0;
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_HDR_INTEGRATION_TIME, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Bytes 0 to 3 give the first time and bytes 4 to 7 the second, both
                // little-endian.
                int1_us = (recv[0] | (UInt32)(recv[1] << 8) | (UInt32)(recv[2] << 16) | (UInt32)(recv[3] << 24));
                int2_us = (recv[4] | (UInt32)(recv[5] << 8) | (UInt32)(recv[6] << 16) | (UInt32)(recv[7] << 24));
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置HDR模式
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetHDRMode(HDRConfTypeDef conf)
        {
            int pos = 0;
            // The 44-byte body has only address, 0xa1 and mode set. The remaining 41 bytes go out
            // as zeros.
            byte[] args = new byte[44];
            args[pos++] = dev_addr;
            args[pos++] = 0xa1;
            args[pos++] = (byte)conf.hdr_mode;
            byte[] recv = simpleCommunication(CMD_HDR_CONFIG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置自动HDR模式
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetAutoHDRConfig(HDRConfTypeDef conf)
        {
            int pos = 0;
            byte[] args = new byte[44];
            args[pos++] = dev_addr;
            args[pos++] = 0xa2;
            args[pos++] = conf.hdr_divisor;
            // Each ratio is multiplied by 1000, truncated to int and sent little-endian. 0.25
            // becomes 250, sent as FA 00 00 00.
            args[pos++] = (byte)(int)(conf.qualtity_overexposed * 1000);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed * 1000) >> 24);
            args[pos++] = (byte)(int)(conf.qualtity_overexposed_serious * 1000);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed_serious * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed_serious * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.qualtity_overexposed_serious * 1000) >> 24);
            args[pos++] = (byte)(int)(conf.qualtity_weak * 1000);
            args[pos++] = (byte)((int)(conf.qualtity_weak * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.qualtity_weak * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.qualtity_weak * 1000) >> 24);

            args[pos++] = (byte)(int)(conf.qualtity_weak_serious * 1000);
            args[pos++] = (byte)((int)(conf.qualtity_weak_serious * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.qualtity_weak_serious * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.qualtity_weak_serious * 1000) >> 24);
            args[pos++] = (byte)(int)(conf.int_adjust_overexposed_ratio * 1000);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio * 1000) >> 24);

            args[pos++] = (byte)(int)(conf.int_adjust_overexposed_ratio2 * 1000);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio2 * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio2 * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.int_adjust_overexposed_ratio2 * 1000) >> 24);
            args[pos++] = (byte)(int)(conf.int_adjust_weak_ratio * 1000);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio * 1000) >> 24);

            args[pos++] = (byte)(int)(conf.int_adjust_weak_ratio2 * 1000);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio2 * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio2 * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.int_adjust_weak_ratio2 * 1000) >> 24);

            // The super-HDR frame number and maximum time follow the eight ratios, so 40 of the 44
            // bytes carry data.
            args[pos++] = (conf.super_hdr_frame_number);
            args[pos++] = (byte)conf.super_hdr_max_integration;
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 8);
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 16);
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 24);


            byte[] recv = simpleCommunication(CMD_HDR_CONFIG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置超级HDR配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetSuperHDRConfig(HDRConfTypeDef conf)
        {
            int pos = 0;
            byte[] args = new byte[44];
            args[pos++] = dev_addr;
            // Sub-command 0xa3 sends only the frame number and the 32-bit maximum. The remaining
            // 37 bytes are zeros.
            args[pos++] = 0xa3;
            args[pos++] = (conf.super_hdr_frame_number);
            args[pos++] = (byte)conf.super_hdr_max_integration;
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 8);
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 16);
            args[pos++] = (byte)(conf.super_hdr_max_integration >> 24);

            byte[] recv = simpleCommunication(CMD_HDR_CONFIG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置配置简易HDR模式
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetSimpleHDRConfig(HDRConfTypeDef conf)
        {
            int pos = 0;
            byte[] args = new byte[44];
            args[pos++] = dev_addr;
            // Sub-command 0xa4 sends the three simple-HDR times, maximum first, as 32-bit
            // little-endian values.
            args[pos++] = 0xa4;
            args[pos++] = (byte)conf.simple_hdr_max_integration;
            args[pos++] = (byte)(conf.simple_hdr_max_integration >> 8);
            args[pos++] = (byte)(conf.simple_hdr_max_integration >> 16);
            args[pos++] = (byte)(conf.simple_hdr_max_integration >> 24);
            args[pos++] = (byte)conf.simple_hdr_medium_integration;
            args[pos++] = (byte)(conf.simple_hdr_medium_integration >> 8);
            args[pos++] = (byte)(conf.simple_hdr_medium_integration >> 16);
            args[pos++] = (byte)(conf.simple_hdr_medium_integration >> 24);
            args[pos++] = (byte)conf.simple_hdr_min_integration;
            args[pos++] = (byte)(conf.simple_hdr_min_integration >> 8);
            args[pos++] = (byte)(conf.simple_hdr_min_integration >> 16);
            args[pos++] = (byte)(conf.simple_hdr_min_integration >> 24);
            byte[] recv = simpleCommunication(CMD_HDR_CONFIG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取HDR配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetHDRConfig(out HDRConfTypeDef conf)
        {
            int pos = 0;
            conf = new HDRConfTypeDef();
            byte[] args = new byte[2];
            args[0] = dev_addr;
            // Sub-command 2 reads back all HDR settings in a single reply.
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_HDR_CONFIG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply layout: divisor at 0, mode at 1, eight scaled values at 2 to 33, frame
                // number at 34, super maximum at 35 to 38, simple maximum at 39 to 42, simple
                // medium at 43 to 46.
                conf.hdr_divisor = recv[pos++];
                conf.hdr_mode = (HDRModeTypeDef)recv[pos++];
                // The division is done in float before the result is stored in a double, so values
                // keep float precision, e.g. 250 reads back as 0.25.
                conf.qualtity_overexposed = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.qualtity_overexposed_serious = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.qualtity_weak = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.qualtity_weak_serious = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.int_adjust_overexposed_ratio = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.int_adjust_overexposed_ratio2 = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.int_adjust_weak_ratio = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.int_adjust_weak_ratio2 = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                pos += 4;
                conf.super_hdr_frame_number = recv[pos]; pos++; //超级HDR积分数量
                conf.super_hdr_max_integration = recv[pos] | ((UInt32)recv[pos + 1] << 8) | ((UInt32)recv[pos + 2] << 16) | ((UInt32)recv[pos + 3] << 24);
                pos += 4;
                conf.simple_hdr_max_integration = recv[pos] | ((UInt32)recv[pos + 1] << 8) | ((UInt32)recv[pos + 2] << 16) | ((UInt32)recv[pos + 3] << 24);
                pos += 4;
                conf.simple_hdr_medium_integration = recv[pos] | ((UInt32)recv[pos + 1] << 8) | ((UInt32)recv[pos + 2] << 16) | ((UInt32)recv[pos + 3] << 24);
                pos += 4;
                // The simple minimum time is optional. A 47-byte reply leaves it 0, and a reply of
                // 51 bytes or more fills it from bytes 47 to 50.
                if ((pos + 4) <= recv.Length)
                {
                    conf.simple_hdr_min_integration = recv[pos] | ((UInt32)recv[pos + 1] << 8) | ((UInt32)recv[pos + 2] << 16) | ((UInt32)recv[pos + 3] << 24);
                    pos += 4;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置平滑滤波
        /// </summary>
        /// <param name="filter_conf"></param>
        /// <returns></returns>
        public bool SetSmoothFilter(SmoothFilterConfTypeDef filter_conf)
        {
            byte[] args = new byte[7];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)filter_conf.type;
            args[3] = (byte)filter_conf.arg1;
            args[4] = (byte)(filter_conf.arg1 >> 8);
            args[5] = (byte)(filter_conf.arg1 >> 16);
            args[6] = (byte)(filter_conf.arg1 >> 24);
            // Waits 500 ms, longer than most setters.
            byte[] recv = simpleCommunication(CMD_SMOOTH_FILTER, args, 0, args.Length, 500);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取平滑滤波配置
        /// </summary>
        /// <param name="smooth_conf"></param>
        /// <returns></returns>
        public bool GetSmoothFilterConf(out SmoothFilterConfTypeDef smooth_conf)
        {
            // The body is 7 bytes with only address and sub-command set, and all 7 are sent.
            byte[] args = new byte[7];
            smooth_conf = new SmoothFilterConfTypeDef();
            smooth_conf.arg1 = 0;
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_SMOOTH_FILTER, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply byte 0 is the filter type. Bytes 1 to 4 add up to arg1 little-endian,
                // starting from the 0 set above.
                smooth_conf.type = (SmoothFilterTypeDef)recv[0];
                smooth_conf.arg1 += (UInt32)recv[1];
                smooth_conf.arg1 += (UInt32)(recv[2] << 8);
                smooth_conf.arg1 += (UInt32)(recv[3] << 16);
                smooth_conf.arg1 += (UInt32)(recv[4] << 24);

                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置GPOUT引脚
        /// </summary>
        /// <param name="gpio"></param>
        /// <param name="func"></param>
        /// <param name="polarity"></param>
        /// <returns></returns>
        public bool SetGPIOOut(GPIOTypeDef gpio, GPOutFunctionTypeDef func, GPIOPolarityTypeDef polarity)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)gpio;
            args[3] = (byte)func;
            args[4] = (byte)polarity;
            byte[] recv = simpleCommunication(CMD_GPIO_OUT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取GPOUT配置
        /// </summary>
        /// <param name="gpio"></param>
        /// <param name="gpio_conf"></param>
        /// <returns></returns>
        public bool GetGPIOOutConf(GPIOTypeDef gpio, out GPIOOutConfTypeDef gpio_conf)
        {
            int pos = 0;
            gpio_conf = new GPIOOutConfTypeDef();
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 2;
            args[2] = (byte)gpio;
            byte[] recv = simpleCommunication(CMD_GPIO_OUT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // The pin is echoed from the argument, not read from the reply. Reply bytes 0 and
                // 1 carry function and polarity.
                gpio_conf.gpio = gpio;
                gpio_conf.function = (GPOutFunctionTypeDef)(recv[0]);
                gpio_conf.polarity = (GPIOPolarityTypeDef)(recv[1]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取工厂参数 
        /// </summary>
        /// <param name="parm"></param>
        /// <returns></returns>
        public bool GetFactoryMISCParam(out FactoryMISCParam parm)
        {
            parm = new FactoryMISCParam();
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // 0xa1 followed by 2 reads the factory parameters. SetFactoryMISCParam sends 0xa1
            // followed by 1.
            args[1] = 0xa1;
            args[2] = 2;
            byte[] recv = simpleCommunication(CMD_FACTORY_MISC, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply layout: sequencer version, frequency code, then temp_coeff1 at 2 to 5,
                // followed by the calibration, integration, ambient and optical fields at the
                // offsets used below, up to byte 52.
                parm.sequencer_version = recv[0];
                parm.illumModFreq = (IllumModFreqTypeDef)(recv[1]);
                // Scaled values are divided by 1000, e.g. bytes DC 05 00 00 give 1500 and so 1.5.
                parm.temp_coeff1 = (recv[2] | (recv[3] << 8) | (recv[4] << 16) | (recv[5] << 24)) / 1000.0f;
                parm.calibraion_max_tempr_diff = (recv[6]);
                parm.calibraion_num_step = (UInt16)(recv[7] | (recv[8] << 8));
                parm.DRNU_average = (recv[9]);
                parm.calibration_box_length = (UInt16)(recv[10] | (recv[11] << 8));
                parm.calibration_step_delay_ms = (UInt16)(recv[12] | (recv[13] << 8));
                parm.zero_offset = (UInt16)(recv[14] | (recv[15] << 8));
                parm.amplitude_min = (UInt16)(recv[16] | (recv[17] << 8));
                // Addition binds tighter than OR here, but the shifted bytes never overlap, so the
                // result equals the OR of all four bytes.
                parm.max_integration_time_2D = (UInt32)(recv[18] + ((UInt32)recv[19] << 8) | ((UInt32)recv[20] << 16) | ((UInt32)recv[21] << 24));
                parm.max_integration_time_3D = (UInt32)(recv[22] + ((UInt32)recv[23] << 8) | ((UInt32)recv[24] << 16) | ((UInt32)recv[25] << 24));
                parm.ambient_temper_collect_period_div = recv[26];
                parm.ambient_factor = ((recv[27] | (recv[28] << 8) | (recv[29] << 16) | (recv[30] << 24)) / 1000.0);
                parm.temp_coeff2 = (recv[31] | (recv[32] << 8) | (recv[33] << 16) | (recv[34] << 24)) / 1000.0f;

                // Bytes 35 to 36 and 37 to 38 are unscaled little-endian 16-bit values.
                parm.over_range = (UInt16)(recv[35] + (recv[36] << 8));//最大可探距离
                parm.dcs_sum_diff_threshold = (UInt16)(recv[37] + (recv[38] << 8));//双频求和差阈值
                parm.dll_delay_per_step_ns = (recv[39] | (recv[40] << 8) | (recv[41] << 16) | (recv[42] << 24)) / 1000.0f;//每步DLL延迟
                // Read as high byte 44 times 256 plus low byte 43, the same little-endian order as
                // the other fields.
                parm.calibration_range = (UInt16)(recv[44] * 0x100 + recv[43]);//内部电路延迟辅助计数
                // Bytes 45 to 48 and 49 to 52 are two more values scaled by 1000, so a full reply
                // is 53 bytes.
                parm.dll_coarse_delay_ns = (recv[45] | (recv[46] << 8) | (recv[47] << 16) | (recv[48] << 24)) / 1000.0f;//工厂校正延迟
                parm.dll_coarse_delay_ns_chip = (recv[49] | (recv[50] << 8) | (recv[51] << 16) | (recv[52] << 24)) / 1000.0f;//芯片内自带的粗延迟
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置工厂参数 
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool SetFactoryMISCParam(FactoryMISCParam param)
        {
            // A 60-byte body, of which 45 bytes are filled. The rest are sent as zeros.
            byte[] args = new byte[60];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 0xa1;
            args[pos++] = 1;
            // The write layout after the three header bytes differs from the read reply. It starts
            // with illumModFreq and carries no sequencer_version, zero_offset,
            // dll_delay_per_step_ns or dll_coarse_delay_ns_chip. calibration_range and
            // dll_coarse_delay_ns follow dcs_sum_diff_threshold.
            args[pos++] = ((byte)param.illumModFreq);
            // Scaling by 1000 truncates, so 1.2345 is sent as 1234.
            args[pos++] = (byte)(int)(param.temp_coeff1 * 1000);
            args[pos++] = (byte)((int)(param.temp_coeff1 * 1000) >> 8);
            args[pos++] = (byte)((int)(param.temp_coeff1 * 1000) >> 16);
            args[pos++] = (byte)((int)(param.temp_coeff1 * 1000) >> 24);
            args[pos++] = (param.calibraion_max_tempr_diff);
            args[pos++] = (byte)param.calibraion_num_step;
            args[pos++] = (byte)(param.calibraion_num_step >> 8);
            args[pos++] = (param.DRNU_average);//DRNU校正求取平均值的计数
            args[pos++] = (byte)param.calibration_box_length;
            args[pos++] = (byte)(param.calibration_box_length >> 8);
            args[pos++] = (byte)param.calibration_step_delay_ms;
            args[pos++] = (byte)(param.calibration_step_delay_ms >> 8);
            args[pos++] = (byte)param.amplitude_min;
            args[pos++] = (byte)(param.amplitude_min >> 8);
            args[pos++] = (byte)param.max_integration_time_2D;
            // The integration times are sent as four little-endian bytes in body positions 17 to
            // 20 and 21 to 24.
            args[pos++] = (byte)((int)(param.max_integration_time_2D) >> 8);
            args[pos++] = (byte)((int)(param.max_integration_time_2D) >> 16);
            args[pos++] = (byte)((int)(param.max_integration_time_2D) >> 24);

            args[pos++] = (byte)param.max_integration_time_3D;
            args[pos++] = (byte)((int)(param.max_integration_time_3D) >> 8);
            args[pos++] = (byte)((int)(param.max_integration_time_3D) >> 16);
            args[pos++] = (byte)((int)(param.max_integration_time_3D) >> 24);
            args[pos++] = (param.ambient_temper_collect_period_div);
            // The ambient factor is scaled by 1000 like the temperature coefficients, then the
            // second coefficient follows at positions 30 to 33.
            args[pos++] = (byte)((int)(param.ambient_factor * 1000));
            args[pos++] = (byte)((int)(param.ambient_factor * 1000) >> 8);
            args[pos++] = (byte)((int)(param.ambient_factor * 1000) >> 16);
            args[pos++] = (byte)((int)(param.ambient_factor * 1000) >> 24);
            args[pos++] = (byte)(int)(param.temp_coeff2 * 1000);
            args[pos++] = (byte)((int)(param.temp_coeff2 * 1000) >> 8);
            args[pos++] = (byte)((int)(param.temp_coeff2 * 1000) >> 16);
            args[pos++] = (byte)((int)(param.temp_coeff2 * 1000) >> 24);
            args[pos++] = (byte)param.over_range;
            args[pos++] = (byte)(param.over_range >> 8);
            args[pos++] = (byte)param.dcs_sum_diff_threshold;
            args[pos++] = (byte)(param.dcs_sum_diff_threshold >> 8);

            // calibration_range and the coarse delay close the body at positions 39 to 44.
            args[pos++] = (byte)param.calibration_range;//内部电路延迟辅助计数
            args[pos++] = (byte)(param.calibration_range >> 8);
            args[pos++] = (byte)(int)(param.dll_coarse_delay_ns * 1000);
            args[pos++] = (byte)((int)(param.dll_coarse_delay_ns * 1000) >> 8);
            args[pos++] = (byte)((int)(param.dll_coarse_delay_ns * 1000) >> 16);
            args[pos++] = (byte)((int)(param.dll_coarse_delay_ns * 1000) >> 24);

            // Waits 1000 ms. Any nonzero status byte is success.
            byte[] recv = simpleCommunication(CMD_FACTORY_MISC, args, 0, args.Length, 1000);

            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }
        /// <summary>
        /// 多机干扰/反射去噪 使能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetDistortionDeleteEnable(bool en)
        {
            byte[] args = new byte[3];
            int pos = 0;
            // CMD_MULT_DEVICE_INTERFERENCE sub-commands: 1 enable, 2 minimum pair, 3 maximum pair,
            // 4 read configuration.
            args[pos++] = dev_addr;
            args[pos++] = 1;
            args[pos++] = ((byte)(en ? 1 : 0));

            byte[] recv = simpleCommunication(CMD_MULT_DEVICE_INTERFERENCE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }
        /// <summary>
        /// 多机干扰/ 反射 阈值
        /// </summary>
        /// <param name="sum_min"></param>
        /// <param name="int_min"></param>
        /// <returns></returns>
        public bool SetDistortionArgSumMin(int sum_min, int int_min)
        {
            byte[] args = new byte[10];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 2;
            // Both ints are sent little-endian, negative values in two's complement, so -1 becomes
            // FF FF FF FF.
            args[pos++] = (byte)(sum_min);
            args[pos++] = (byte)(sum_min >> 8);
            args[pos++] = (byte)(sum_min >> 16);
            args[pos++] = (byte)(sum_min >> 24);
            args[pos++] = (byte)(int_min);
            args[pos++] = (byte)(int_min >> 8);
            args[pos++] = (byte)(int_min >> 16);
            args[pos++] = (byte)(int_min >> 24);

            byte[] recv = simpleCommunication(CMD_MULT_DEVICE_INTERFERENCE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// 多机干扰/ 反射 阈值 MAX
        /// </summary>
        /// <param name="sum_max"></param>
        /// <param name="int_max"></param>
        /// <returns></returns>
        public bool SetDistortionArgSumMax(int sum_max, int int_max)
        {
            byte[] args = new byte[10];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 3;
            // Same layout as SetDistortionArgSumMin, with sub-command 3 and the maximum pair.
            args[pos++] = (byte)(sum_max);
            args[pos++] = (byte)(sum_max >> 8);
            args[pos++] = (byte)(sum_max >> 16);
            args[pos++] = (byte)(sum_max >> 24);
            args[pos++] = (byte)(int_max);
            args[pos++] = (byte)(int_max >> 8);
            args[pos++] = (byte)(int_max >> 16);
            args[pos++] = (byte)(int_max >> 24);

            byte[] recv = simpleCommunication(CMD_MULT_DEVICE_INTERFERENCE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// 获取失真去除(去除噪声点)的参数配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetDistortionConf(out DistortionConfTypeDef conf)
        {
            conf = new DistortionConfTypeDef();
            byte[] args = new byte[2];
            args[0] = dev_addr;
            args[1] = 4;
            byte[] recv = simpleCommunication(CMD_MULT_DEVICE_INTERFERENCE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                /*共25字节*/
                conf.enable = recv[0] > 0 ? true : false;
                // Reply bytes 1 to 20 hold five little-endian 32-bit integers in the order
                // threshold, arg_max, arg_min, int_max, int_min.
                conf.threshold = (recv[1] | ((recv[2] << 8)) | ((recv[3] << 16)) | ((recv[4] << 24)));
                conf.arg_max = (recv[5] | ((recv[6] << 8)) | ((recv[7] << 16)) | ((recv[8] << 24)));
                conf.arg_min = (recv[9] | ((recv[10] << 8)) | ((recv[11] << 16)) | ((recv[12] << 24)));
                conf.int_max = (recv[13] | ((recv[14] << 8)) | ((recv[15] << 16)) | ((recv[16] << 24)));
                conf.int_min = (recv[17] | ((recv[18] << 8)) | ((recv[19] << 16)) | ((recv[20] << 24)));
                // Bytes 21 to 24 give the gain scaled by 1000, e.g. 1500 reads back as 1.5.
                conf.gain = (recv[21] | ((recv[22] << 8)) | ((recv[23] << 16)) | ((recv[24] << 24))) / (1000.0f);

                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置光学参数使能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetOpticalEnable(bool en)
        {
            byte[] args = new byte[3];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 1;
            // True is sent as 0x10 rather than 1. SetMountingAngleEnable uses the same convention
            // with sub-command 5.
            args[pos++] = ((byte)(en ? 0x10 : 0));

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }
        /// <summary>
        /// 设置光学参数 配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetOpticalParamConf(OpticalParamConfTypeDef conf)
        {
            byte[] args = new byte[6];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 2;
            // The four angle bytes only. focal_length is exchanged by SetOpticalParamConf2 and
            // GetOpticalParamConf2.
            args[pos++] = conf.viewing_angle_horiz;
            args[pos++] = conf.viewing_angle_vertical;
            args[pos++] = conf.illum_angle_horiz;
            args[pos++] = conf.illum_angle_vertical;

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// 获取光学参数 配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetOpticalParamConf(out OpticalParamConfTypeDef conf)
        {
            conf = new OpticalParamConfTypeDef();
            byte[] args = new byte[2];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 3;

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                pos = 0;
                // Reply bytes 0 to 4 give the enable flag and the four angles, in the order the
                // setter sends the angles.
                conf.enable = recv[pos++] > 0 ? true : false;
                conf.viewing_angle_horiz = recv[pos++];
                conf.viewing_angle_vertical = recv[pos++];
                conf.illum_angle_horiz = recv[pos++];
                conf.illum_angle_vertical = recv[pos++];
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置光学参数,焦距专用 配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetOpticalParamConf2(OpticalParamConfTypeDef conf)
        {
            byte[] args = new byte[10];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 2;
            args[pos++] = conf.viewing_angle_horiz;
            args[pos++] = conf.viewing_angle_vertical;
            args[pos++] = conf.illum_angle_horiz;
            args[pos++] = conf.illum_angle_vertical;
            // The focal length is scaled by 1000 and sent as four little-endian bytes, e.g. 2.08
            // becomes 2080, sent as 20 08 00 00.
            args[pos++] = (byte)(UInt32)(conf.focal_length * 1000.0);
            args[pos++] = (byte)((UInt32)(conf.focal_length * 1000.0) >> 8);
            args[pos++] = (byte)((UInt32)(conf.focal_length * 1000.0) >> 16);
            args[pos++] = (byte)((UInt32)(conf.focal_length * 1000.0) >> 24);

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// 获取光学参数,焦距专用 配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetOpticalParamConf2(out OpticalParamConfTypeDef conf)
        {
            conf = new OpticalParamConfTypeDef();
            byte[] args = new byte[2];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 3;

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                pos = 0;
                conf.enable = recv[pos++] > 0 ? true : false;
                conf.viewing_angle_horiz = recv[pos++];
                conf.viewing_angle_vertical = recv[pos++];
                conf.illum_angle_horiz = recv[pos++];
                conf.illum_angle_vertical = recv[pos++];
                // Bytes 5 to 8 give the focal length scaled by 1000.
                conf.focal_length = (recv[pos] | (recv[pos + 1] << 8) | (recv[pos + 2] << 16) | (recv[pos + 3] << 24)) / 1000.0f;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 配置跳转到BootLoader
        /// </summary>
        /// <returns></returns>
        public bool GotoBootLoader()
        {
            byte[] args = new byte[4];
            int pos = 0;
            // Uses the fixed address byte 0xff instead of dev_addr, and the literal command 180,
            // followed by three fixed bytes. Any non-empty reply counts as success.
            args[0] = (byte)0xff;
            args[1] = (byte)0xf1;
            args[2] = (byte)0xf2;
            args[3] = (byte)0xf3;
            byte[] recv = simpleCommunication(180, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取坏点列表
        ///出厂设定查找坏点，出货厂家需要写入，设备运行不用。无剔除功能
        /// </summary>
        /// <returns></returns>
        public bool GetBadPixels(out BadPixelCoordinateTypeDef[] bad_pix_array)
        {
            bad_pix_array = new BadPixelCoordinateTypeDef[0];
            byte[] args = new byte[2];
            int pos = 0;
            int bad_pix_num = 0;
            args[pos++] = dev_addr;
            args[pos++] = 0xa2;
            byte[] recv = simpleCommunication(CMD_BAD_PIXELS, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                pos = 0;
                // Bytes 0 and 1 give the little-endian count. A count of 2, for example, needs 2 +
                // 2 * 4 = 10 reply bytes.
                bad_pix_num = recv[1] * 256 + recv[0];
                bad_pix_array = new BadPixelCoordinateTypeDef[(bad_pix_num)];
                for (int i = 0; i < bad_pix_num; i++)
                {
                    // Pixel i is four bytes starting at 2 + 4i: x little-endian, then y
                    // little-endian, both read as signed shorts.
                    bad_pix_array[i].x = (short)(recv[2 + i * 4 + 1] * 256 + recv[2 + i * 4]);
                    bad_pix_array[i].y = (short)(recv[2 + i * 4 + 3] * 256 + recv[2 + i * 4 + 2]);

                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 查找坏点
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool SearchBadPixels(sbyte min, sbyte max, out int number)
        {
            byte[] args = new byte[4];
            int pos = 0;
            number = 0;
            args[pos++] = dev_addr;
            args[pos++] = 0xa1;
            // The signed limits are sent as raw bytes in two's complement, so -5 becomes 251.
            args[pos++] = (byte)min;
            args[pos++] = (byte)max;
            byte[] recv = simpleCommunication(CMD_BAD_PIXELS, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                // Reply bytes 0 and 1 give the number of bad pixels found, little-endian. The
                // search may take up to 3000 ms.
                number = recv[1] * 256 + recv[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通过用户列表增加坏点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool AddBadPixelByManual(short x, short y)
        {
            byte[] args = new byte[6];
            args[0] = dev_addr;
            args[1] = 0xa3;
            // Coordinates are sent little-endian. RemoveBadPixel uses the same layout with 0xa4
            // instead of 0xa3.
            args[2] = (byte)x;
            args[3] = (byte)(x >> 8);
            args[4] = (byte)y;
            args[5] = (byte)(y >> 8);
            byte[] recv = simpleCommunication(CMD_BAD_PIXELS, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 清除所有坏点表格
        /// </summary>
        /// <returns></returns>
        public bool ProfileClearBadPixelsTable()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // The fixed pair 242 (0xf2) and 43 selects the bad-pixel table. The wait is 100 ms.
            args[1] = 242;
            args[2] = 43;
            byte[] recv = simpleCommunication(CMD_CLEAR_PROFILE, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 清除零位校正表格
        /// </summary>
        /// <returns></returns>
        public bool ProfileClearZeroOffsetTable()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xf4;
            args[2] = 75;
            byte[] recv = simpleCommunication(CMD_CLEAR_PROFILE, args, 0, args.Length, 1000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }


        /// <summary>
        /// 零位数据矫正
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public bool SetDistanceOffset(short offset)
        {
            byte[] args = new byte[4];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 1;
            // A signed offset is sent little-endian in two's complement, so -10 becomes F6 FF.
            args[pos++] = (byte)offset;
            args[pos++] = (byte)(offset >> 8);
            byte[] recv = simpleCommunication(CMD_DISTANCE_OFFSET, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 读取零位数据矫正
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public bool GetDistanceOffset(out short offset)
        {
            byte[] args = new byte[2];
            offset = 0;
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_DISTANCE_OFFSET, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Casting to short restores the sign, so bytes F6 FF read back as -10.
                offset = (short)(recv[1] * 256 + recv[0]);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 通过用户列表提出坏点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public bool RemoveBadPixel(short x, short y)
        {
            byte[] args = new byte[6];
            args[0] = dev_addr;
            args[1] = 0xa4;
            args[2] = (byte)x;
            args[3] = (byte)(x >> 8);
            args[4] = (byte)y;
            args[5] = (byte)(y >> 8);
            byte[] recv = simpleCommunication(CMD_BAD_PIXELS, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
            }
            return false;
        }



        /// <summary>
        /// 获取硬件信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool GetHardwareInfo(out HardwareInfoTypeDef info)
        {
            info = new HardwareInfoTypeDef();
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xa1;
            args[2] = 0xf1;
            byte[] recv = simpleCommunication(CMD_HARDWARE_INFO, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // The first sixteen reply bytes hold four 32-bit little-endian values: CPU id,
                // revision, device id and library version.
                info.cpu_id = (UInt32)(recv[0] + ((UInt32)recv[1] << 8) + ((UInt32)recv[2] << 16) + ((UInt32)recv[3] << 24));
                info.cpu_rev_id = (UInt32)(recv[4] + ((UInt32)recv[5] << 8) + ((UInt32)recv[6] << 16) + ((UInt32)recv[7] << 24));
                info.cpu_dev_id = (UInt32)(recv[8] + ((UInt32)recv[9] << 8) + ((UInt32)recv[10] << 16) + ((UInt32)recv[11] << 24));
                info.cpu_hal_ver = (UInt32)(recv[12] + ((UInt32)recv[13] << 8) + ((UInt32)recv[14] << 16) + ((UInt32)recv[15] << 24));
                info.sensor_driver_ver_major = recv[16];
                info.sensor_driver_ver_minor = recv[17];
                info.sensor_driver_ver_rev = recv[18];
                info.sensor_customer_id = recv[19];
                info.sensor_ic_type = recv[20];
                info.sensor_ic_version = recv[21];
                info.sensor_part_type = recv[22];
                info.sensor_part_version = recv[23];
                // These four 16-bit fields are decoded high byte first, unlike the rest of the
                // protocol, so bytes 01 2C give 300.
                info.sensor_chip_id = (UInt16)(recv[24] * 256 + recv[25]);
                info.sensor_chip_type = (UInt16)(recv[26] * 256 + recv[27]);
                info.sensor_sequencer_ver = (UInt16)(recv[28] * 256 + recv[29]);
                info.sensor_wafer_id = (UInt16)(recv[30] * 256 + recv[31]);
                info.board_ver = recv[32];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 配置输入GPIO
        /// </summary>
        /// <param name="gpio"></param>
        /// <param name="func"></param>
        /// <param name="polarity"></param>
        /// <returns></returns>
        public bool SetGPIOIn(GPIOTypeDef gpio, GPInFunctionTypeDef func, GPIOPolarityTypeDef polarity)
        {
            byte[] args = new byte[5];
            args[0] = dev_addr;
            args[1] = 1;
            args[2] = (byte)gpio;
            args[3] = (byte)func;
            args[4] = (byte)polarity;
            byte[] recv = simpleCommunication(CMD_GPIO_IN, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取输入GPIO配置
        /// </summary>
        /// <param name="gpio"></param>
        /// <param name="gpio_conf"></param>
        /// <returns></returns>
        public bool GetGPIOInConf(GPIOTypeDef gpio, out GPIOInConfTypeDef gpio_conf)
        {
            int pos = 0;
            gpio_conf = new GPIOInConfTypeDef();
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 2;
            args[2] = (byte)gpio;
            byte[] recv = simpleCommunication(CMD_GPIO_IN, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                gpio_conf.gpio = gpio;
                gpio_conf.function = (GPInFunctionTypeDef)(recv[0]);
                gpio_conf.polarity = (GPIOPolarityTypeDef)(recv[1]);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置RS232
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool ConfigRS232(UartConfTypeDef conf)
        {
            int pos = 0;

            byte[] args = new byte[8];
            args[pos++] = dev_addr;
            args[pos++] = 1;
            // The enum value is the rate itself, sent little-endian, e.g. 115200 becomes 00 C2 01
            // 00.
            args[pos++] = (byte)conf.baudrate;
            args[pos++] = (byte)(((int)conf.baudrate) >> 8);
            args[pos++] = (byte)(((int)conf.baudrate) >> 16);
            args[pos++] = (byte)(((int)conf.baudrate) >> 24);
            args[pos++] = (byte)conf.parity;
            args[pos++] = (byte)conf.stop_bits;
            // Waits only 10 ms. The method returns true whatever comes back.
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 10);

            return true;
        }
        /// <summary>
        /// 配置网络传输数据口
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool ConfigEthernet(EthernetConfTypeDef conf)
        {
            int pos = 0;
            byte[] args = new byte[17];
            args[pos++] = dev_addr;
            // Sub-command 5 carries IP, netmask and gateway as four bytes each, then the port.
            args[pos++] = 5;
            args[pos++] = conf.ip[0];
            args[pos++] = conf.ip[1];
            args[pos++] = conf.ip[2];
            args[pos++] = conf.ip[3];

            args[pos++] = conf.netmask[0];
            args[pos++] = conf.netmask[1];
            args[pos++] = conf.netmask[2];
            args[pos++] = conf.netmask[3];

            args[pos++] = conf.gateway[0];
            args[pos++] = conf.gateway[1];
            args[pos++] = conf.gateway[2];
            args[pos++] = conf.gateway[3];

            // The port is sent little-endian, so 8080 (0x1F90) becomes 90 1F.
            args[pos++] = (byte)conf.port;
            args[pos++] = (byte)(conf.port >> 8);
            // Waits 1000 ms, and the result does not depend on the reply.
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 1000);
            return true;
        }
        /// <summary>
        /// 配置RS485
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool ConfigRS485(UartConfTypeDef conf)
        {
            int pos = 0;

            byte[] args = new byte[8];
            args[pos++] = dev_addr;
            // Same layout as ConfigRS232 with sub-command 2. Unlike that method, success requires
            // a non-empty reply.
            args[pos++] = 2;
            args[pos++] = (byte)conf.baudrate;
            args[pos++] = (byte)(((int)conf.baudrate) >> 8);
            args[pos++] = (byte)(((int)conf.baudrate) >> 16);
            args[pos++] = (byte)(((int)conf.baudrate) >> 24);
            args[pos++] = (byte)conf.parity;
            args[pos++] = (byte)conf.stop_bits;
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 10);
            if (recv.Length != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 配置CAN传输口
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool ConfigCAN(CANConfTypeDef conf)
        {
            int pos = 0;

            byte[] args = new byte[13];
            args[pos++] = dev_addr;
            args[pos++] = 3;
            // Sends the enum position (0 to 8), not the rate. The 13-byte body carries 9 bytes of
            // data and zero padding.
            args[pos++] = (byte)(conf.baudrate);
            args[pos++] = (byte)(conf.enable_terminalR ? 1 : 0);
            args[pos++] = (byte)conf.msg_id;
            args[pos++] = (byte)(conf.msg_id >> 8);
            args[pos++] = (byte)(conf.msg_id >> 16);
            args[pos++] = (byte)(conf.msg_id >> 24);
            args[pos++] = (byte)conf.id_type;
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 10);
            if (recv.Length != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 保存传输口配置信息
        /// </summary>
        /// <returns></returns>
        public bool SaveTransportConf()
        {
            int pos = 0;
            byte[] args = new byte[2];
            args[pos++] = dev_addr;
            // Sub-command 0xff; any non-empty reply within 2000 ms counts as success.
            args[pos++] = 0xff;
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 2000);
            if (recv.Length != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取当前传输类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool GetTransportType(out TransportTypeDef type)
        {
            int pos = 0;
            byte[] args = new byte[2];
            // Defaults to TRANSPORT_USB when the query fails.
            type = TransportTypeDef.TRANSPORT_USB;
            args[pos++] = dev_addr;
            args[pos++] = 4;
            byte[] recv = simpleCommunication(CMD_TRANSPORT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                type = (TransportTypeDef)recv[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取ID
        /// </summary>
        /// <param name="dev_addr"></param>
        /// <returns></returns>
        public bool GetDevAddr(out byte dev_addr)
        {
            byte[] args = new byte[2];
            // The out parameter has the same name as the field, so inside this method dev_addr
            // means the parameter. connect passes the field itself.
            dev_addr = 0;
            // The request uses the fixed address byte 0xff, since the device's address is what is
            // being read.
            args[0] = 0xff;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_DEV_ADDR, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                dev_addr = recv[0];
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置ID
        /// </summary>
        /// <param name="dev_addr"></param>
        /// <param name="new_addr"></param>
        /// <returns></returns>
        public bool SetDevAddr(byte dev_addr, byte new_addr)
        {
            byte[] args = new byte[3];
            dev_addr = 0;
            // The request goes to the currently stored address. The stored address is replaced
            // only when a reply arrives, whatever status it carries.
            args[0] = this.dev_addr;
            args[1] = 1;
            args[2] = new_addr;
            byte[] recv = simpleCommunication(CMD_DEV_ADDR, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                this.dev_addr = new_addr;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置输出1电平 0低1高
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetGPOUT1_Val(byte value)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // Sub-commands 3, 4 and 5 of CMD_GPIO_OUT set outputs 1, 2 and 3. The level byte is
            // sent unchanged.
            args[1] = 3;
            args[2] = value;

            byte[] recv = simpleCommunication(CMD_GPIO_OUT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            return false;
        }


        /// <summary>
        /// 设置输出2电平 0低1高
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetGPOUT2_Val(byte value)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 4;
            args[2] = value;

            byte[] recv = simpleCommunication(CMD_GPIO_OUT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置输出3电平 0低1高
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetGPOUT3_Val(byte value)
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 5;
            args[2] = value;

            byte[] recv = simpleCommunication(CMD_GPIO_OUT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 设置距离滤波器
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool SetDistanceFilterType(DistanceFilterTypeDef type)
        {
            byte[] args = new byte[7];
            args[0] = dev_addr;
            // Sub-command 0xa1 with the filter type. The 7-byte body is sent whole, zero padding
            // included, with a 500 ms wait.
            args[1] = 0xa1;
            args[2] = (byte)type;
            byte[] recv = simpleCommunication(CMD_DISTANCE_FILTER, args, 0, args.Length, 500);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置简易卡尔曼滤波
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetSimpleKalman(DistanceFilterConfTypeDef conf)
        {
            int pos = 0;
            byte[] args = new byte[44];
            args[pos++] = dev_addr;
            args[pos++] = 0xa2;
            // kalman_K is scaled by 1000 and truncated, e.g. 0.5 becomes 500. The two counters
            // follow unscaled, each as four little-endian bytes.
            args[pos++] = (byte)(int)(conf.kalman_K * 1000);
            args[pos++] = (byte)((int)(conf.kalman_K * 1000) >> 8);
            args[pos++] = (byte)((int)(conf.kalman_K * 1000) >> 16);
            args[pos++] = (byte)((int)(conf.kalman_K * 1000) >> 24);
            args[pos++] = (byte)(int)(conf.num_check);
            args[pos++] = (byte)((int)(conf.num_check) >> 8);
            args[pos++] = (byte)((int)(conf.num_check) >> 16);
            args[pos++] = (byte)((int)(conf.num_check) >> 24);
            args[pos++] = (byte)(int)(conf.kalman_threshold);
            args[pos++] = (byte)((int)(conf.kalman_threshold) >> 8);
            args[pos++] = (byte)((int)(conf.kalman_threshold) >> 16);
            args[pos++] = (byte)((int)(conf.kalman_threshold) >> 24);
            byte[] recv = simpleCommunication(CMD_DISTANCE_FILTER, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取距离滤波配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetDistanceFilterConf(out DistanceFilterConfTypeDef conf)
        {
            byte[] args = new byte[7];
            conf = new DistanceFilterConfTypeDef();
            conf.kalman_K = 0;
            conf.num_check = 0;
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_DISTANCE_FILTER, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                conf.filter_type = (DistanceFilterTypeDef)recv[0];
                // Bytes 1 to 4 are summed into the float field and then divided by 1000, undoing
                // the scaling of SetSimpleKalman.
                conf.kalman_K = (UInt32)recv[1];
                conf.kalman_K += (UInt32)(recv[2] << 8);
                conf.kalman_K += (UInt32)(recv[3] << 16);
                conf.kalman_K += (UInt32)(recv[4] << 24);
                conf.kalman_K = conf.kalman_K / 1000.0f;
                // Bytes 5 to 8 and 9 to 12 give num_check and kalman_threshold little-endian.
                conf.num_check = (UInt32)recv[5];
                conf.num_check += (UInt32)recv[6] << 8;
                conf.num_check += (UInt32)recv[7] << 16;
                conf.num_check += (UInt32)recv[8] << 24;
                conf.kalman_threshold = (UInt32)recv[9];
                conf.kalman_threshold += (UInt32)recv[10] << 8;
                conf.kalman_threshold += (UInt32)recv[11] << 16;
                conf.kalman_threshold += (UInt32)recv[12] << 24;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置干扰检测使能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetInterferenceDetectEn(bool en)
        {
            int pos = 0;
            byte[] args = new byte[3];
            args[pos++] = dev_addr;
            // CMD_INTERFERENCE_CONF sub-commands: 0xa1 enable, 0xa2 integration time, 0xa3 capture
            // number, 0xa4 number check, 0xa5 amplitude threshold, 2 read.
            args[pos++] = 0xa1;
            args[pos++] = ((byte)(en ? 1 : 0));
            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置干扰检测 积分时
        /// </summary>
        /// <param name="us"></param>
        /// <returns></returns>
        public bool SetInterferenceDetectIntegTime(UInt32 us)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa2;
            args[pos++] = (byte)us;
            args[pos++] = (byte)(us >> 8);
            args[pos++] = (byte)(us >> 16);
            args[pos++] = (byte)(us >> 24);

            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置干扰检测  亮度阈值
        /// </summary>
        /// <param name="thre"></param>
        /// <returns></returns>
        public bool SetInterferenceDetectAmplitudeThreshold(UInt16 thre)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa5;
            args[pos++] = (byte)thre;
            args[pos++] = (byte)(thre >> 8);

            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置干扰检测  捕获次数
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool SetInterferenceDetectCaptureNumber(byte number)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa3;
            args[pos++] = number;

            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置干扰检测  判定次数
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool SetInterferenceDetectNumberCheck(byte number)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa4;
            args[pos++] = number;

            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 读取干扰检测配置
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetInterferenceDetectConf(out InterferenceDetectConfTypeDef conf)
        {
            conf = new InterferenceDetectConfTypeDef();
            byte[] args = new byte[7];
            args[0] = dev_addr;
            args[1] = 2;
            byte[] recv = simpleCommunication(CMD_INTERFERENCE_CONF, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                conf.enable = (recv[0] > 0) ? true : false;
                // Reply layout: enable at 0, amplitude threshold at 1 to 2, capture number at 3,
                // number check at 4, integration time at 5 to 8, all little-endian.
                conf.amplitude_threshold += (UInt16)(recv[1]);
                conf.amplitude_threshold += (UInt16)(recv[2] << 8);
                conf.capture_num = recv[3];
                conf.number_check = recv[4];
                conf.integ_time += (UInt32)(recv[5]);
                conf.integ_time += (UInt32)(recv[6] << 8);
                conf.integ_time += (UInt32)(recv[7] << 16);
                conf.integ_time += (UInt32)(recv[8] << 24);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置发光使能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetIllumEnbale(bool en)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            // CMD_DEBUG carries many sub-commands, from 0xa1 (illumination) through 0xb5
            // (amplitude maximum read). The values used are listed at each method.
            args[pos++] = 0xa1;
            args[pos++] = ((byte)(en ? 1 : 0));

            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 设置发光通道DIVQ
        /// </summary>
        /// <param name="div"></param>
        /// <returns></returns>
        public bool SetDIVQ1(byte div)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa2;
            args[pos++] = div;

            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 保存DRNU表
        /// </summary>
        /// <returns></returns>
        public bool SaveCalibrationTable()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            // Pair 0xfb, 59 under CMD_SAVE_PROFILE. The multi-clock variant below sends 0xfc, 60.
            args[1] = 0xfb;
            args[2] = 59;
            byte[] recv = simpleCommunication(CMD_SAVE_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 保存多时钟模式下的DRNU表
        /// </summary>
        /// <returns></returns>
        public bool SaveMultModClkCalibrationTable()
        {
            byte[] args = new byte[3];
            args[0] = dev_addr;
            args[1] = 0xfc;
            args[2] = 60;
            byte[] recv = simpleCommunication(CMD_SAVE_PROFILE, args, 0, args.Length, 3000);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 获取默认矩阵的某些步对应的DRNU矩阵
        /// </summary>
        /// <param name="step"></param>
        /// <param name="single_step_drnu"></param>
        /// <returns></returns>
        public bool GetDefaultDRNUTableByStep(byte step, out byte[] single_step_drnu)
        {
            int pos = 0;
            byte[] args = new byte[6];
            single_step_drnu = new byte[0];
            args[pos++] = dev_addr;
            args[pos++] = 0xa3;
            args[pos++] = step;

            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 500);

            if (recv.Length != 0)
            {
                // The reply is returned as-is. It is not decoded into values.
                single_step_drnu = recv;
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// 根据调制频率获取DRNU表
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="drnu_table"></param>
        /// <returns></returns>
        public bool GetDRNUTableByFreq(IllumModFreqTypeDef freq, out short[] drnu_table)
        {
            FactoryMISCParam pr;
            // The factory parameters are read first, because their step count sizes the table
            // filled below.
            if (!GetFactoryMISCParam(out pr))
            {
                Console.WriteLine("获取失败");
                drnu_table = new short[0];
                return false;
            }

            int pos = 0;
            byte[] args = new byte[6];
            // Sized by calibraion_num_step from the factory parameters, not by the reply length.
            drnu_table = new short[(int)pr.calibraion_num_step];
            args[pos++] = dev_addr;
            args[pos++] = 0xa4;
            args[pos++] = (byte)freq;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 500);
            if (recv.Length != 0)
            {
                pos = 0;
                for (int i = 0; i < recv.Length; i += 2)
                {
                    // Each pair of reply bytes becomes one signed little-endian entry, so a
                    // 2N-byte reply fills entries 0 to N-1.
                    drnu_table[pos++] = (short)(recv[i + 1] * 256 + recv[i]);
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 重新计算默认的矩阵对应的DRNU表
        /// </summary>
        /// <param name="step"></param>
        /// <param name="diff_cm"></param>
        /// <returns></returns>
        public bool RenewDefaultDRNUTableByStep(byte step, byte diff_cm)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            // Sub-command 0xa5 sends step and diff_cm. RenewDRNUTable's 0xa6 inserts the frequency
            // code before them.
            args[pos++] = 0xa5;
            args[pos++] = step;
            args[pos++] = diff_cm;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 500);

            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// 重新计算矩阵对应的DRNU表
        /// </summary>
        /// <param name="step"></param>
        /// <param name="diff_cm"></param>
        /// <returns></returns>
        public bool RenewDRNUTable(IllumModFreqTypeDef freq, byte step, byte diff_cm)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xa6;
            args[pos++] = (byte)freq;
            args[pos++] = step;
            args[pos++] = diff_cm;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 500);

            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// 读取传感器模具温度
        /// </summary>
        /// <param name="tempr"></param>
        /// <returns></returns>
        public bool GetSensorTemperature(out float tempr)
        {
            int pos = 0;
            byte[] args = new byte[6];
            tempr = 0;
            args[pos++] = dev_addr;
            args[pos++] = 0xa7;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 500);

            if (recv.Length != 0)
            {
                // The little-endian raw value is divided by 10, e.g. bytes FD 00 give 253 and so
                // 25.3.
                tempr = (recv[1] * 256 + recv[0]) / 10.0f;
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 设置垂直安装角补偿使能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetMountingAngleEnable(bool en)
        {
            byte[] args = new byte[3];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 5;
            // Sub-command 5 of CMD_OPTICAL_PARAM, with 0x10 for true, as in SetOpticalEnable.
            args[pos++] = ((byte)(en ? 0x10 : 0));

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 设置安装角度补偿参数
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool SetMountingAngleParamConf(MountingAngleParamTypeDef conf)
        {
            byte[] args = new byte[6];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 4;
            // Sub-command 4 sends only the angle byte. Sub-command 6 below reads back enable and
            // angle.
            args[pos++] = conf.angle_vertical;

            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] > 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 读取安装角度补偿参数
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetMountingParamConf(out MountingAngleParamTypeDef conf)
        {
            conf = new MountingAngleParamTypeDef();
            byte[] args = new byte[2];
            int pos = 0;
            args[pos++] = dev_addr;
            args[pos++] = 6;
            byte[] recv = simpleCommunication(CMD_OPTICAL_PARAM, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                pos = 0;
                conf.enable = recv[pos++] > 0 ? true : false;
                conf.angle_vertical = recv[pos++];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置DCS溢出统计 使能  废弃
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetDCSOverflowEnable(bool en)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            // The DCS overflow sub-commands are 0xa8 read, 0xa9 enable and 0xaa range.
            args[pos++] = 0xa9;
            args[pos++] = ((byte)(en ? 1 : 0));

            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 读取DCS溢出统计 配置 废弃
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        public bool GetDCSOverflowConf(out DCSOverflowConfTypeDef conf)
        {
            conf = new DCSOverflowConfTypeDef();
            byte[] args = new byte[7];
            args[0] = dev_addr;
            args[1] = 0xa8;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                conf.enable = (recv[0] > 0) ? true : false;
                // Reply bytes 1 to 2 and 3 to 4 give min and max little-endian.
                conf.min = (UInt16)(recv[1] + (recv[2]) * 0x100);
                conf.max = (UInt16)(recv[3] + (recv[4]) * 0x100);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置DCS溢出统计 区间 废弃
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public bool SetDCSOverflowMinMax(UInt16 min, UInt16 max)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xaa;
            args[pos++] = (byte)min;
            args[pos++] = (byte)(min >> 8);
            args[pos++] = (byte)max;
            args[pos++] = (byte)(max >> 8);
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 距离均值相关的点云信息统计，配套统计方式下的滤波门限，统计偏离距离均值z_avg_ratio*均值的点云个数
        /// 设置点云个数门限，该门限用来配置端口向sdk输出沿着最近距离得来的点云个数。0为关闭统计
        /// </summary>
        /// <param name="threshold"></param>
		/// <param name="ratio">偏离平均值的百分数</param>
        /// <returns></returns>
        public bool SetDistMinPixelNumberThreshold(UInt16 threshold,byte ratio)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xab;
            // The threshold is sent little-endian, followed by the ratio percent. The parser's
            // cached copies are loaded only in connect, so a new value reaches the decoded frames
            // after the next connect.
            args[pos++] = (byte)threshold;
            args[pos++] = (byte)(threshold >> 8);
            args[pos++] = ratio;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }


		/// <summary>
        /// 读取距离均值相关的点云信息统计，配套统计方式下的滤波门限，统计偏离距离均值z_avg_ratio*均值的点云个数
        /// 读取点云个数门限，该门限用来配置端口向sdk输出沿着最近距离得来的点云个数。0为关闭统计
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public bool GetDistMinPixelNumberThreshold(out UInt16 threshold, out byte ratio)
        {
            byte[] args = new byte[7];
			threshold = 0;
            ratio = 0;
            args[0] = dev_addr;
            args[1] = 0xac;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            // Needs at least three reply bytes: the 16-bit threshold and the ratio.
            if (recv.Length > 2)
            {
                threshold = (ushort)(recv[0] + recv[1] * 0x100);
				ratio = recv[2];
                return true;
            }
            return false;
        }





        /// <summary>
        /// Lays out a vertical stack of centred ROIs from the mounting geometry and programs each
        /// one on the device. It sets the region, a distance threshold in slot 0, threshold enable,
        /// GPIO alarm and ROI enable, and stops at the first failing command.
        /// </summary>
        public bool AutoDrawROI(int camera_height, int max_height, int max_width, int main_axis_max_length)
        {
            byte roi_number;
            byte threshold_number;

            double diff_real = 0.02;//0.02m  一个像素点代表的真实长度
            // Image-plane length of one pixel in the focal-length unit. Dividing a projected
            // length by it gives a count of pixels.
            double diff_image = 0.02;//0.02mm  一个像素点在传感器上的间距
            //读取镜头配置
            OpticalParamConfTypeDef conf;
            if (!GetOpticalParamConf(out conf))
            {
                return false;
            }
            // The focal length read from the device is replaced by the fixed 2.08 for every
            // calculation below.
            conf.focal_length = 2.08;
            //获得ROI数量
            if (!GetNumberOfROI(out roi_number, out threshold_number))
            {
                return false;
            }
            double viewing_angle_vertical = conf.viewing_angle_vertical;
            double viewing_angle_horiz = conf.viewing_angle_horiz;



            int main_axis_length;//基础中轴线像素长度
            int delta_axis_length;//附加中轴线像素长度
            // Rows for the height above the camera. A height of 2000, a camera height of 1000 and
            // a main axis of 5000 give 1000 * 2.08 / 5000 / 0.02 = 20.8, rounded to 21.
            if ((max_height - camera_height) > 0)
            {
                main_axis_length = (int)((max_height - camera_height) * conf.focal_length / main_axis_max_length / diff_image + 0.5);
            }
            else
            {
                main_axis_length = 0;
            }
            //计算辅助轴长度           
            if (camera_height > 0)
            {
                // The camera height cancels out, leaving f * tan(vfov / 2) / 0.02. A 60-degree
                // angle gives 2.08 * 0.577 / 0.02, about 60 rows.
                double z = camera_height / Math.Tan(conf.viewing_angle_vertical / 2.0 / 180.0 * Math.PI);
                delta_axis_length = (int)(camera_height * conf.focal_length / z / diff_image + 0.5);//以角度计算;
            }
            else
            {
                delta_axis_length = 0;
            }
            //按照比例计算垂直与水平 调整 长度
            int ROI_length = (main_axis_length + delta_axis_length) / roi_number;
            if (ROI_length < 2)
            {
                ROI_length = 2;
            }
            // Number of regions actually laid out, rounded: 81 / 10 + 0.5 gives 8.
            int ROI_num = (int)((double)(main_axis_length + delta_axis_length) / (double)ROI_length + 0.5);
            double v_angle_per_pix = conf.viewing_angle_horiz / 180.0 * Math.PI / SharedObjects.width;
            // Vertical angle per image row in radians. With a 60-degree angle over 60 rows, each
            // row covers one degree.
            double h_angle_per_pix = conf.viewing_angle_vertical / 180.0 * Math.PI / SharedObjects.height;
            // Rows start main_axis_length above row 30, the middle of 60 rows. Columns are centred
            // on 80, the middle of 160.
            int pos_y = 30 - main_axis_length;//偏离值调整
            int r_x = 80;
            int r_y = 30;
            for (int i = 0; i < ROI_num; i++)
            {
                // The angle of this row from the centre row, used to find how far the line of
                // sight reaches.
                double v_angle = Math.Abs(pos_y - r_y) * h_angle_per_pix;//高度位置偏离
                // Rows above the centre are measured against the height gap to max_height; rows at
                // or below it are measured against the camera height above the ground.
                if (pos_y < 30)
                {
                    // Below this angle the line of sight reaches main_axis_max_length before the
                    // height gap does, so distance follows the cosine. Otherwise it follows height
                    // divided by the tangent.
                    double angle_minH = Math.Atan2(max_height - camera_height, main_axis_max_length);
                    double distance = 0;
                    //计算不同角度对应距离增量_竖直方向
                    if (v_angle < angle_minH)
                    {
                        distance = main_axis_max_length / Math.Cos(v_angle);
                    }
                    else
                    {
                        //根据高度差与水平角关系得到实际距离增量
                        distance = (max_height - camera_height) / Math.Tan(v_angle);
                    }
                    //计算当前高度图宽对应实际宽度需要的长度
                    int len = (int)(max_width / 2 * conf.focal_length / distance / diff_image + 1.5) * 2;
                    // The half-width is projected to pixels, rounded by +1.5 and doubled, so len
                    // is always even. A max_width of 1000 at distance 2000 gives 26 + 1.5, which
                    // truncates to 27 and doubles to 54. The result is capped at the image width.
                    if (len > SharedObjects.width) len = SharedObjects.width;
                    // Centres the region, e.g. a len of 54 gives columns 53 to 107.
                    r_x = (80 - len / 2);
                    // Any failed command returns false at once. ROIs already programmed stay on
                    // the device.
                    if (!SetROIRegion((byte)i, (UInt16)r_x, (UInt16)pos_y, (UInt16)(r_x + len), (UInt16)(pos_y + ROI_length)))
                    {
                        return false;
                    }
                    // Slot 0 gets the computed distance as its threshold, with a hysteresis of 200
                    // and the direction flag false.
                    if (!SetROIThresholdConf((UInt32)(byte)i, 0, (UInt16)distance, 200, false))
                    {
                        return false;
                    }
                }
                else
                {
                    // For rows at or below the centre, the ground at the camera's height bounds
                    // the line of sight.
                    double angle_minH = Math.Atan2(camera_height, main_axis_max_length);//地面为基准
                    double distance = 0;
                    //计算不同角度对应距离增量_竖直方向
                    if (v_angle < angle_minH)
                    {
                        distance = main_axis_max_length / Math.Cos(v_angle);
                    }
                    else
                    {
                        //根据安装高与水平角关系得到实际距离增量
                        distance = camera_height / Math.Tan(v_angle);
                    }
                    //计算当前高度图宽对应实际宽度需要的长度
                    int len = (int)(max_width / 2 * conf.focal_length / distance / diff_image + 1.5) * 2;
                    if (len > SharedObjects.width) len = SharedObjects.width;
                    r_x = (80 - len / 2);
                    // Same region and threshold steps as the upper branch, with the distance
                    // computed from the camera height.
                    if (!SetROIRegion((byte)i, (UInt16)r_x, (UInt16)pos_y, (UInt16)(r_x + len), (UInt16)(pos_y + ROI_length)))
                    {

                        return false;
                    }

                    if (!SetROIThresholdConf((UInt32)(byte)i, 0, (UInt16)distance, 200, false))
                    {
                        
                        return false;
                    }

                }
                //使能ROI阈值、告警与区域
                if (!SetROIThresholdEnable((byte)i, 0, true))
                {

                    return false;
                }
                if (!SetROIAlarmType((byte)i, 0, ROIAlarmTypeDef.ROI_ALARM_GPIO))
                {

                    return false;
                }

                if (!SetROIEnable(i, true))
                {

                    return false;
                }
                // The next region's top row equals this region's bottom coordinate.
                pos_y = pos_y + ROI_length;
            }
            return true;
        }
        /// <summary>
        /// 设置AMR阈值
        /// </summary>
        /// <param name="dB"></param>
        /// <returns></returns>
        public bool SetAMRThreshold(byte dB)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xad;
            // Sub-command 0xad sends the threshold. 0xae reads it back, 0xaf sets the enable and
            // 0xb0 reads it.
            args[pos++] = dB;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// 读取AMR阈值
        /// </summary>
        /// <param name="threshold_dB"></param>
        /// <returns></returns>
        public bool GetAMRThreshold(out byte threshold_dB)
        {
            byte[] args = new byte[7];            
            threshold_dB = 0;
            args[0] = dev_addr;
            args[1] = 0xae;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                threshold_dB = recv[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置AMR使能  自动调整曝光时间功能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool SetAMRDetectEn(bool en)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 0xaf;
            args[pos++] = ((byte)(en ? 1 : 0));
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
		  /// <summary>
        /// 读取AMR使能  自动调整曝光时间功能
        /// </summary>
        /// <param name="en"></param>
        /// <returns></returns>
        public bool GetAMRDetectEn(out bool en)
        {            
            byte[] args = new byte[7];  
            en = false;
            args[0] = dev_addr;
            args[1] = 0xb0;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Any nonzero reply byte reads as enabled.
                en = recv[0] > 0 ? true : false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// 设置预处理矩阵参数,预处理时间
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="integ_time_us"></param>
        /// <returns></returns>
        public bool SetCalibrationPreheatConfig(UInt16 sec,UInt32 integ_time_us)
        {
            int pos = 0;
            byte[] args = new byte[10];
            args[pos++] = dev_addr;
            args[pos++] = 0xb1;
            // Seconds are sent little-endian at bytes 2 to 3 and the integration time at bytes 4
            // to 7. 0xb2 reads them back in the same order.
            args[pos++] = (byte)(sec);
            args[pos++] = (byte)(sec>>8);
            args[pos++] = (byte)(integ_time_us);
            args[pos++] = (byte)(integ_time_us>>8);
            args[pos++] = (byte)(integ_time_us>>16);
            args[pos++] = (byte)(integ_time_us>>24);
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        ///获取预热配置
        /// </summary>
        /// <param name="sec"></param>
        /// <param name="integ_time"></param>
        /// <returns></returns>
        public bool GetCalibrationPreheatConfig(out UInt16 sec, out UInt32 integ_time)
        {
            byte[] args = new byte[7];
            sec = 0;
            integ_time = 0;
            args[0] = dev_addr;
            args[1] = 0xb2;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length >= 2)
            {
                // Reply bytes 0 to 1 give the seconds and bytes 2 to 5 the integration time,
                // little-endian.
                sec = (UInt16)(recv[0] + recv[1] * 0x100);
                integ_time += recv[2];
                integ_time += (UInt32)recv[3] << 8;
                integ_time += (UInt32)recv[4] << 16;
                integ_time += (UInt32)recv[5] << 24;
                return true;
            }
            return false;
        }



        /// <summary>
        ///获取GPIO的个数
        /// </summary>
        /// <param name="gp_in_num"></param>
        /// <param name="gp_out_num"></param>
        /// <returns></returns>
        public bool GetNumberOfGPIO(out int gp_in_num, out int gp_out_num)
        {
            byte[] args = new byte[7];
            // Both counts default to 1, and keep that value when the query fails.
            gp_in_num = 1;
            gp_out_num = 1;
            args[0] = dev_addr;
            args[1] = 0xb3;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length >= 2)
            {
                gp_in_num = recv[0];
                gp_out_num = recv[1];
                return true;
            }
            return false;
        }
		/// <summary>
        /// 设置心跳保持时间
        /// </summary>
        /// <param name="ms"></param>
        /// <returns></returns>
        public bool SetKeepAliveTime(UInt32 ms) {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 1;
            // CMD_HEARTBEAT sub-commands are 1 time, 2 enable, 3 read and 4 keep-alive. The time
            // is little-endian, so 5000 ms becomes 88 13 00 00.
            args[pos++] = (byte)ms;
            args[pos++] = (byte)(ms >> 8);
            args[pos++] = (byte)(ms >> 16);
            args[pos++] = (byte)(ms >> 24);
            byte[] recv = simpleCommunication(CMD_HEARTBEAT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public bool SetKeepAliveEn(bool en)
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 2;
            args[pos++] = (byte)(en?1:0);
            
            byte[] recv = simpleCommunication(CMD_HEARTBEAT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public bool GetKeepAliveConf( out bool en, out UInt32 keep_time)
        {            
            byte[] args = new byte[7];
             en = false;
            keep_time = 0;
            args[0] = dev_addr;
            args[1] = 3;
            byte[] recv = simpleCommunication(CMD_HEARTBEAT, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                // Reply byte 0 is the enable flag and bytes 1 to 4 the keep time, little-endian.
                en = (recv[0] > 0) ? true : false;
                keep_time += recv[1];
                keep_time += (UInt32)recv[2] << 8;
                keep_time += (UInt32)recv[3] << 16;
                keep_time += (UInt32)recv[4] << 24;
                return true;
            }
            return false;
        }

        public bool KeepAlive()
        {
            int pos = 0;
            byte[] args = new byte[6];
            args[pos++] = dev_addr;
            args[pos++] = 4;
            
            // Sends sub-command 4 and returns true whatever comes back.
            byte[] recv = simpleCommunication(CMD_HEARTBEAT, args, 0, args.Length, 100);

            return true;
        }




		  /// <summary>
        /// 设置强度最大值
        /// </summary>
        /// <param name="max"></param>
        /// <returns></returns>
        public bool SetAmplitudeMax(UInt16 max)
        {
            int pos = 0;
            byte[] args = new byte[10];
            args[pos++] = dev_addr;
            // Sub-command 180 is 0xb4, next to 0xb5 used by GetAmplitudeMax. The maximum follows
            // little-endian.
            args[pos++] = 180;
            args[pos++] = (byte)max;
            args[pos++] = (byte)(max >> 8);
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length != 0)
            {
                if (recv[0] == 1)
                    return true;
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// 读取强度最大值
        /// </summary>
        /// <param name="max"></param>
        /// <returns></returns>
        public bool GetAmplitudeMax(out UInt16 max)
        {
            byte[] args = new byte[7];
            max = 0;
            args[0] = dev_addr;
            args[1] = 0xb5;
            byte[] recv = simpleCommunication(CMD_DEBUG, args, 0, args.Length, 100);
            if (recv.Length >= 2)
            {
                // Reply bytes 0 and 1 give the maximum, little-endian.
                max = (UInt16)(recv[0] + recv[1] * 0x100);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 姿态计错误值枚举
        /// </summary>
        public enum AttitudeSensorErrorTypeDef
        {
            AS_ERROR_NONE = 0,//无错误
            AS_ERROR_INIT = 1, //初始化出错
            AS_ERROR_ST = 2,// ST自测出错
        };
        /// <summary>
        /// 传感器姿态计自测
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool AttitudeSensorSelfTest(out AttitudeSensorErrorTypeDef error)
        {
            byte[] args = new byte[7];
            error = AttitudeSensorErrorTypeDef.AS_ERROR_NONE;
            args[0] = dev_addr;
            args[1] = 0xff;
            // The self-test is allowed up to 10000 ms.
            byte[] recv = simpleCommunication(CMD_ATTITUDE_SENSOR, args, 0, args.Length, 10000);
            if (recv.Length >=1)
            {
                // Unless both low bits of the status byte are set, the result is AS_ERROR_ST. A
                // set 0x10 bit ORs in AS_ERROR_INIT, so both failures together give 3, which has
                // no named member.
                if ((recv[0] & 0x03) != 0x03)
                {
                    error = AttitudeSensorErrorTypeDef.AS_ERROR_ST;
                }
                if((recv[0]&0x10)>0)
                {
                    error |= AttitudeSensorErrorTypeDef.AS_ERROR_INIT;
                }
                return true;
            }
            return false;
        }

        public bool GetSensorAttitude(out double[] angles)
        {
            byte[] args = new byte[7];
            angles =new double[3];
            args[0] = dev_addr;
            args[1] = 0x1;
            byte[] recv = simpleCommunication(CMD_ATTITUDE_SENSOR, args, 0, args.Length, 1000);
            if (recv.Length >= 1)
            {
                int temp = 0;
                int pos = 0;
                // Each angle is a signed 32-bit little-endian value divided by 1000, e.g. bytes 18
                // FC FF FF give -1000 and so -1.0.
                temp += recv[pos++];
                temp += (recv[pos++] << 8);
                temp += (recv[pos++] << 16);
                temp += (recv[pos++] << 24);
                angles[0] = temp / 1000.0d;

                temp = 0;
                temp += recv[pos++];
                temp += (recv[pos++] << 8);
                temp += (recv[pos++] << 16);
                temp += (recv[pos++] << 24);
                // Bytes 4 to 7 give the second angle and bytes 8 to 11 the third, decoded the same
                // way.
                angles[1] = temp / 1000.0d;

                temp = 0;
                temp += recv[pos++];
                temp += (recv[pos++] << 8);
                temp += (recv[pos++] << 16);
                temp += (recv[pos++] << 24);
                angles[2] = temp / 1000.0d;


                return true;
            }
            return false;
        }

    }
}
