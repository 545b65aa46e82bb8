/*
 * A Windows Forms window that registers as an observer on the shared device object and turns each
 * received packet (simple ROI, full ROI, depth, simple depth, amplitude or grayscale) into a
 * display bitmap, a working distance frame and per-ROI statistics. newEventHandler runs on
 * whichever thread the device notifies from. It does the conversion and depth filtering, packs a
 * four-slot array and queues updateUI onto the UI thread with BeginInvoke. updateUI stores the
 * bitmap in the static DistanceBitmap and copies the ROI figures into the shared RoiBuffer for the
 * current group. Timers then read that state: timer_update paints the image and the clicked-pixel
 * readouts, timer1 redraws the ROI rectangles and alarm borders on a transparent overlay, and
 * timer_replay shows recorded frames. The static fields outlive any one form, because getInstance
 * builds a fresh form once the previous one has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

using Utils;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 显示距离图像。
    /// </summary>
    public class DistanceView : Form,InterfaceObserver
    {
        /// <summary>
        /// Single live form; getInstance replaces it after the previous one has closed.
        /// </summary>
        private static DistanceView instance = null;
        private static object lock_obj = new object();
        /// <summary>
        /// Set by FormClosing and cleared by getInstance, which builds a new form when it sees
        /// true.
        /// </summary>
        public static bool isDistanceViewClose = false;
        /// <summary>
        /// Working frame shared by every path: depth, amplitude, grayscale and replay data are
        /// written here, and timer_update reads the pixel at MouseClickIndx. The array object
        /// itself is replaced by the filter results, by obstacle detection and by the out parameter
        /// of FullRoiDataToBmp, so never keep a reference to it.
        /// </summary>
        private static int [] Distance = new int[SharedObjects.FRAMESIZE];
        private SharedObjects g_params = null;
        /// <summary>
        /// Copied once when the type initializes; every index in this class is x + y * width over
        /// this grid.
        /// </summary>
        private static int width = SharedObjects.width;
        private static int height = SharedObjects.height;
        /// <summary>
        /// 初始化灰度图片
        /// </summary>
        private static Bitmap DistanceBitmap = Utils.Util.getInstance().ToBMPmap(new int[SharedObjects.FRAMESIZE], SharedObjects.width, SharedObjects.height);/*最终处理后的距离图像*/
        /// <summary>
        /// Device taken from the shared parameters in the constructor; the constructor subscribes
        /// this form to it, and FormClosing unsubscribes.
        /// </summary>
        private HE201DeviceClass HE201 = null;
        factoryTools.AutoSizeFormClass asc = new factoryTools.AutoSizeFormClass();
        Util util = null;
        /// <summary>
        /// Set by updateUI to the packet kind it last handled.
        /// </summary>
        HE201DeviceClass.SpecialRIDTypeDef current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET;
        /// <summary>
        /// Click position in sensor-pixel coordinates, not screen pixels; Load resets it to the
        /// frame centre.
        /// </summary>
        public static int MouseClickX = 0;
        public static int MouseClickY = 0;
        int obstacle_num = 0;
        /// <summary>
        /// Its point_data array stays null until Load allocates it, and timer_update indexes that
        /// array, so Load has to run before those ticks read it.
        /// </summary>
        MainForm.PointCloudDataTypeDef point_cloud_data = new MainForm.PointCloudDataTypeDef();
        /// <summary>
        /// Sliding window of DistanceSmoothAverageNumber whole frames stored back to back, oldest
        /// first, shifted by updateFilterDistance.
        /// </summary>
        private static int[] MovingAverageFilterBuff = new int[SharedObjects.DistanceSmoothAverageNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// Averaged frames collected until the median step; a frame is written at slot FilterCount.
        /// </summary>
        private static int[] MedianFilterBuff = new int[SharedObjects.DistanceMedianNumber * SharedObjects.FRAMESIZE];
        private static int[] AverageFilterBuff = new int[SharedObjects.DistanceAverageNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// Sliding window of per-frame distance_average values, shifted one entry per depth packet.
        /// </summary>
        private static int[] AverageBuff = new int[SharedObjects.DistanceAverageNumber];
        /// <summary>
        /// Averaged frames stored since the last filtered output; it wraps to 0 at
        /// DistanceAverageNumber.
        /// </summary>
        private int FilterCount = 0;
        /// <summary>
        /// Set by a click on the overlay to the index of the ROI hit, or -1.
        /// </summary>
        public static int MouseMoveRoiID = -1;
        private System.ComponentModel.IContainer components = null;

        #region DLL Definition
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private extern static int GetTickCount();

        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(IntPtr handle, string title);
        //将文件映射到某个进程的地址空间
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern int LoadLibrary(string lpAppName);
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern int FreeLibrary(int libHandle);
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeep(uint beepType);
        #endregion

        /// <summary>
        /// Wires the device for this view: a command packer and an unpacker, each with its own CRC
        /// object, are attached before this form registers for data-received events and
        /// notification is switched on.
        /// </summary>
        public DistanceView()
        {
            InitializeComponent();
            // Making the overlay a child of the image box lets its transparent background show the
            // image beneath. Its location then becomes relative to pictureBox1, which is why it is
            // reset to 0,0.
            pictureBox_Draw.Parent = pictureBox1;
            pictureBox_Draw.BackColor = Color.Transparent;
            pictureBox_Draw.Location = new Point(0, 0);

            util = Util.getInstance();

            g_params = SharedObjects.getInstance();
            HE201 = (HE201DeviceClass)this.g_params.deviceObj;
            HE201CommandClass command = HE201CommandClass.getInstance();
            Pack command_pack = new Pack(409600);
            command_pack.setCRCObj(new CRCClass());
            command.setPackObject(command_pack);
            HE201.setCommandObject(command);

            Unpack data_pack = new Unpack();
            data_pack.setCRCObject(new CRCClass());
            HE201.setUnpackObj(data_pack);
            // Registration is only for data-received events; FormClosing removes it.
            HE201.addObserver(this, ISubjectEvent.ISubject_Event_DataRecvd);
            HE201.setEnableNotify(true);
        }

        private void DistanceViewLangueInit()
        {
            
        }

        /// <summary>
        /// 根据全部的ROI的信息添加到二维的距离数据并格式转换生成图像。
        /// </summary>
        /// <param name="FullRoiData">所有ROI数据</param>
        /// <returns>生成的距离图像</returns>
        private Bitmap FullRoiDataToBmp(HE201DeviceClass.ROIDataTypeDef[] FullRoiData,
            out int[] distance,out ushort [] OtherData)
        {
            // Builds a whole frame out of ROI pieces. Each ROI's distance array is read row-major
            // over its rectangle, with both corners inclusive, and i restarts at 0 for each ROI.
            // For example, an ROI from (10,5) to (11,6) fills indices 5*width+10, 5*width+11,
            // 6*width+10 and 6*width+11 from distance[0..3]. Pixels covered by no ROI stay 0.
            // Where ROIs overlap, the later one in the array wins.
            Bitmap FullRoiBmp;
            int i = 0;
            distance = new int[SharedObjects.FRAMESIZE];
            int[] depth=new int[SharedObjects.FRAMESIZE];
            OtherData=new ushort [10];
            for (int n = 0; n < FullRoiData.Length; n++)
            {
                i = 0;
                for (int m = FullRoiData[n].left_top_y; m <= FullRoiData[n].right_bottom_y; m++)
                {
                    for (int n1 = FullRoiData[n].left_top_x; n1 <= FullRoiData[n].right_bottom_x; n1++)
                    {

                        distance[m * width + n1] = FullRoiData[n].distance[i];
                        depth[m * width + n1] = FullRoiData[n].distance[i];
                        //每个ROI内有效距离
                        int Dis = distance[m * width + n1];
                        i++;
                    }
                }
            }
            // The bitmap is made from depth, a second copy of the same values; the caller receives
            // distance through the out parameter.
            FullRoiBmp = util.ToBMPmap(depth, width, height);
            return FullRoiBmp;
        }

        /// <summary>
        /// 初始化界面的的界面大小和回放定时器。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void DistanceView_Load(object sender, EventArgs e)
        {
            // Paired with the controlAutoSize call in SizeChanged; this call happens once, on
            // load.
            asc.controllInitializeSize(this);

            // One point per pixel, so timer_update can index it at MouseClickIndx.
            point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];

            MouseClickX = SharedObjects.width / 2;
            MouseClickY = SharedObjects.height / 2;
            // Default readout pixel is the centre; for example a click at (x, y) maps to index x +
            // y * width.
            SharedObjects.MouseClickIndx = MouseClickX + MouseClickY * SharedObjects.width;
        }

        /// <summary>
        /// 根据用户的颜色选择设置，以及当前的视频类型，将颜色填充到界面上。
        /// </summary>
        /// <param name="PWidth">图像的宽度</param>
        /// <param name="PHeight">图像的高度</param>
        /// <param name="number">填充标尺的个数</param>
        /// <returns>根据宽高生成的含有色尺的bitmap</returns>
        private Bitmap DrawColorRect(int PWidth, int PHeight,int number)
        {
            // Stacks number solid bands from the colour table. Band i is filled at y = PWidth * i
            // with size PHeight by PWidth. Each brush has the same start and end colour, so the
            // gradient paints a solid fill.
            Bitmap pBitmap = new Bitmap(PWidth, PHeight);
            Graphics drawcolor = Graphics.FromImage(pBitmap);
            Color[] colors = new Color[number];

            util.CreatColorTable(colors, number, 1);
            int Width = PWidth;
            int Height = PHeight;
            for (int i = 0; i < number; i++)
            {
                System.Drawing.Brush Brush1 = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(Height, 0), new Point(Height, Width), colors[i], colors[i]);
                drawcolor.FillRectangle(Brush1, 0, Width * (i), Height, Width);
                Brush1.Dispose();
            }
            return pBitmap;
        }
        /// <summary>
        /// 获取DistanceView的实例。
        /// </summary>
        /// <returns>返回当前DistanceView对象的实例</returns>
        public static DistanceView getInstance()
        {
            // Double-checked locking guards only the first creation. After a close, the
            // replacement form is built outside the lock.
            if (instance == null)
            {
                lock (lock_obj)
                {
                    if (instance == null)
                        instance = new DistanceView();
                }
            }
            else if (isDistanceViewClose == true)
            {
                isDistanceViewClose = false;
                instance = new DistanceView();
            }
            return instance;
        }
        #region WaveInterface

        /// <summary>
        /// 距离数据的迭代写入。
        /// </summary>
        /// <param name="sourceArr">当前的距离数据</param>
        /// <param name="distance">新采集到的距离数据</param>
        public static void updateFilterDistance(int[] sourceArr, int[] distance)
        {
            // Drops the oldest frame and appends the new one: a three-frame buffer [A,B,C] becomes
            // [B,C,new]. Array.Copy handles the overlapping shift as if through a temporary copy.
            // sourceArr must hold a whole number of frames, at least one, and distance at least
            // FRAMESIZE values.
            Array.Copy(sourceArr, SharedObjects.FRAMESIZE, sourceArr, 0, sourceArr.Length - SharedObjects.FRAMESIZE);
            Array.Copy(distance, 0, sourceArr, sourceArr.Length - SharedObjects.FRAMESIZE, SharedObjects.FRAMESIZE);
        }
        /// <summary>
        /// 距离数据的迭代写入。
        /// </summary>
        /// <param name="sourceArr"></param>
        /// <param name="distance"></param>
        public static void updateFilterDistance(int[] sourceArr, int distance)
        {
            // Scalar version of the same shift: [a,b,c] with d becomes [b,c,d].
            Array.Copy(sourceArr, 1, sourceArr, 0, sourceArr.Length - 1);
            sourceArr[sourceArr.Length - 1] = distance;
        }

        private delegate void updateUIHandler(object[] args);
        /// <summary>
        /// 通过实时获取的数据刷新界面。
        /// </summary>
        /// <param name="args">数据、数据类型</param>
        private void updateUI(object[] args)
        {
            // Runs on the UI thread through BeginInvoke; args[0] picks the layout of args[1..3]. A
            // depth packet that is still filling its filter group leaves args[0] null. A null
            // string matches no case, so it falls to default and changes nothing.
            string datatype = (string)args[0];
            byte roiID = 0;
            switch (datatype)
            {
                
                case "Connected":
                    break;
                case "Disconnected":
                    break;
                case "SimpleRoiData":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET;
                    #region ROI区域设置清空
                    HE201DeviceClass.SimpleROIDataTypeDef[] SimpleRoiData = (HE201DeviceClass.SimpleROIDataTypeDef[])args[1];
                    for (int i = 0; i < SimpleRoiData.Length; i++)
                    {
                        roiID = SimpleRoiData[i].id;
                        // ROI ids come straight from the packet and index the second dimension of
                        // RoiBuffer, so they must stay within its size; the first dimension is the
                        // currently selected ROI group.
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].RoiIDEnable = true;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].RoiId = roiID;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].AmpAvg = SimpleRoiData[i].amplitude;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].AmpValid = SimpleRoiData[i].valid_amplitude;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].DistAvg = SimpleRoiData[i].distance_average;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].DistMax = SimpleRoiData[i].distance_max;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].DistMin = SimpleRoiData[i].distance_min;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].SatCount = SimpleRoiData[i].saturation_count;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID,roiID].AlarmStat = SimpleRoiData[i].threshold_state;
                    }
                    break;
                #endregion
                case "FullRoiData":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_ROI_PACKET;
                    #region ROI区域设置显示
                    ushort[] FullCoordinate = (ushort[])args[1];
                    // Replacing the static bitmap is enough for display; timer_update assigns it
                    // to pictureBox1 on its next tick.
                    DistanceBitmap = (Bitmap)args[2];
                    HE201DeviceClass.ROIDataTypeDef[] FullRoiData = (HE201DeviceClass.ROIDataTypeDef[])args[3];
                    // The whole ROI array is kept in the shared parameters alongside the per-ROI
                    // copies below.
                    g_params.FullRoiData = FullRoiData;
                    for (int i = 0; i < FullRoiData.Length; i++)
                    {
                        roiID = FullRoiData[i].id;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].PixelNumber = FullRoiData[i].pixel_number;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].RoiIDEnable = true;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].startPosition_x = FullRoiData[i].left_top_x;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].startPosition_y = FullRoiData[i].left_top_y;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].endPosition_x = FullRoiData[i].right_bottom_x;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].endPosition_y = FullRoiData[i].right_bottom_y;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].AmpAvg = FullRoiData[i].amplitude;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].AmpValid = FullRoiData[i].valid_amplitude;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].DistAvg = FullRoiData[i].distance_average;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].DistMax = FullRoiData[i].distance_max;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].DistMin = FullRoiData[i].distance_min;
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].SatCount = FullRoiData[i].saturation_count;
                        // threshold_state is narrowed to byte to fit AlarmStat; showAlarmLevel
                        // treats any non-zero value as an alarm.
                        g_params.RoiBuffer[g_params.CurrentROIGroupID, roiID].AlarmStat = (byte)FullRoiData[i].threshold_state;
                    }

                    #endregion  
                    break;
                case "DepthData":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET;
                    HE201DeviceClass.DepthDataTypeDef depth_data = (HE201DeviceClass.DepthDataTypeDef)args[1];

                    // Shared depth record; when filtering produced this output its
                    // distance_average holds the smoothed value.
                    g_params.DepthData = depth_data;
                    DistanceBitmap = (Bitmap)args[2];
                    // The field now holds the converted cloud that timer_update shows for the
                    // clicked pixel.
                    point_cloud_data = (MainForm.PointCloudDataTypeDef)args[3];
                    break;
                case "SimpleDepthData":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET;
                    // Only the shared record changes; the displayed image keeps the previous
                    // frame.
                    HE201DeviceClass.DepthDataTypeDef simple_depth_data = (HE201DeviceClass.DepthDataTypeDef)args[1];
                    g_params.DepthData = simple_depth_data;
                    break;
                case "AmplitudeData":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_AMPLITUDE;
                    HE201DeviceClass.AmplitudeDataTypeDef Amplitude_data = (HE201DeviceClass.AmplitudeDataTypeDef)args[1];

                    DistanceBitmap = (Bitmap)args[2];
                    {
                        ushort[] amplitude_Parame = (ushort[])args[3];//Amplitude 0为平均值   1为最大值   2为最小值
                    }
                    break;
                case "Grayscale":
                    current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE;
                    // Grayscale packets carry the bitmap in slot 1, not slot 2 as the other image
                    // packets do.
                    DistanceBitmap = (Bitmap)args[1];

                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 调用显示视频数据和距离数据。
        /// </summary>
        /// <param name="e">数据集</param>
        public void newEventHandler(ISubjectEventArgs e)
        {
            // Four slots cover the largest layout (full ROI and depth). Any slot a branch leaves
            // unset stays null.
            object[] args = new object[4];

            if (e.e_type == ISubjectEvent.ISubject_Event_DevDisconnect)
            {
                args[0] = "Disconnected";
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DevConnect)
            {
                args[0] = "Connected";
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd)
            {
                #region //Receive Depth Data
                switch ((HE201DeviceClass.SpecialRIDTypeDef)e.RID)
                {
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET:
                        {
                            args[0] = "SimpleRoiData";
                            HE201DeviceClass.SimpleROIDataTypeDef[] sim_roi_data = (HE201DeviceClass.SimpleROIDataTypeDef[])e.data;  // 将他的数据强制为 SimpleROIDataTypeDef
                            args[1] = sim_roi_data;
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_ROI_PACKET:
                        {
                            args[0] = "FullRoiData";
                            HE201DeviceClass.ROIDataTypeDef[] full_roi_data = (HE201DeviceClass.ROIDataTypeDef[])e.data;
                            ushort[] full_coordinate = new ushort[10];
                            // The out parameter replaces the static Distance array with the frame
                            // rebuilt from the ROIs, so click readouts show ROI distances.
                            Bitmap FullRoiBmp=FullRoiDataToBmp(full_roi_data, out Distance, out full_coordinate);
                            args[1] = full_coordinate;
                            args[2] = FullRoiBmp;
                            args[3] = full_roi_data;
                            break;

                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET:
                        {
                            HE201DeviceClass.DepthDataTypeDef depth_data = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            // This local shadows the field of the same name; the field is only
                            // updated when updateUI receives args[3].
                            MainForm.PointCloudDataTypeDef point_cloud_data = new MainForm.PointCloudDataTypeDef();
                            point_cloud_data.point_data = new MainForm.PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                            #region 距离数据处理

                            #region 实时边缘矫正
                            // Edge correction runs on the raw frame, before it is copied, filtered
                            // or converted.
                            if (g_params.EdgeDetectionEnable)
                            {
                                depth_data.distance = MainForm.edgeNoiseCorrect(depth_data.distance, g_params.EdgeDetectionArgs);
                            }
                            #endregion
                            #region 滤波压缩传输的数据扩展
                            // Requires depth_data.distance to hold at least FRAMESIZE values.
                            for (int k = 0; k < SharedObjects.FRAMESIZE; k++)
                            {
                                Distance[k] = depth_data.distance[k];
                            }
                            #endregion
                            #region 滤波处理
                            //滤波后重写当前ROI的距离均值 
                            if (SharedObjects.DistanceFilterEnbale)
                            {
                                // Two-stage filter. Each packet is pushed into the moving-average
                                // window, and the window mean is stored in MedianFilterBuff at
                                // slot FilterCount. Only every DistanceAverageNumber-th packet
                                // then runs the median and produces output. For example, with
                                // DistanceAverageNumber 3, packets 1 and 2 send nothing to the UI
                                // and packet 3 sends one filtered frame.
                                updateFilterDistance(MovingAverageFilterBuff, Distance);
                                // The frame's scalar mean distance is smoothed in its own window
                                // alongside the pixels.
                                updateFilterDistance(AverageBuff, depth_data.distance_average);
                                Distance = DistanceAverageFilter(MovingAverageFilterBuff, SharedObjects.DistanceSmoothAverageNumber);
                                Array.Copy(Distance, 0, MedianFilterBuff, FilterCount * SharedObjects.FRAMESIZE, SharedObjects.FRAMESIZE);


                                FilterCount++;
                                if (FilterCount == SharedObjects.DistanceAverageNumber)
                                {
                                    FilterCount = 0;
                                    Distance = DistanceMedianFilter(MedianFilterBuff, SharedObjects.DistanceMedianNumber);
                                    // Averages the first three window entries, for example 1000,
                                    // 1010 and 1020 give 1010. The division truncates and the
                                    // result is narrowed to ushort.
                                    depth_data.distance_average = (ushort)((AverageBuff[0] + AverageBuff[1] + AverageBuff[2]) / 3);

                                    #region 获得3D点云图像
                                    // The point cloud is built from the filtered frame, before
                                    // obstacle detection can alter Distance.
                                    if (MainForm.isPointCloudConvert)
                                    {
                                        MainForm.DistanceToPointCloud(out point_cloud_data, Distance);
                                        if (MainForm.isMovePointCloudXYZ)
                                        {
                                            point_cloud_data = MainForm.PointCloudRotateAndMove(point_cloud_data);
                                        }
                                    }
                                    #endregion

                                    #region 障碍物检测
                                    // GetObstacleDistance may hand back a different array, which
                                    // becomes the working frame shown and read by clicks.
                                    if (MainForm.isObstacle)
                                    {
                                        MainForm.ObstacleDataTypedef[] obstacle_data;
                                        Distance = MainForm.GetObstacleDistance(Distance, out obstacle_data);
                                        obstacle_num = obstacle_data.Length;
                                    }
                                    #endregion

                                    #region 距离显示
                                    // Built last so the image reflects every step above it.
                                    Bitmap depth_bmp = util.ToBMPmap(Distance, width, height);
                                    #endregion
                                    args[0] = "DepthData";
                                    args[1] = depth_data;
                                    args[2] = depth_bmp;
                                    args[3] = point_cloud_data;
                                }
                            }
                            else
                            {
                                #region 获得3D点云图像
                                // Unfiltered path: the same conversions run on every packet's raw
                                // copy, so every depth packet reaches the UI.
                                if (MainForm.isPointCloudConvert)
                                {
                                    MainForm.DistanceToPointCloud(out point_cloud_data, Distance);
                                    if (MainForm.isMovePointCloudXYZ)
                                    {
                                        point_cloud_data = MainForm.PointCloudRotateAndMove(point_cloud_data);
                                    }
                                }
                                #endregion

                                #region 障碍物检测
                                if (MainForm.isObstacle)
                                {
                                    MainForm.ObstacleDataTypedef[] obstacle_data;
                                    Distance = MainForm.GetObstacleDistance(Distance, out obstacle_data);
                                    obstacle_num = obstacle_data.Length;
                                }
                                #endregion

                                #region 距离显示
                                Bitmap depth_bmp = util.ToBMPmap(Distance, width, height);
                                #endregion
                                args[0] = "DepthData";
                                args[1] = depth_data;
                                args[2] = depth_bmp;
                                args[3] = point_cloud_data;

                            }

                            #endregion

                            #endregion
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET:
                        {
                            args[0] = "SimpleDepthData";
                            HE201DeviceClass.DepthDataTypeDef sim_depth_data = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            args[1] = sim_depth_data;
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_AMPLITUDE:
                        {
                            args[0] = "AmplitudeData";
                            // Slot 0 is the mean, slot 1 the maximum and slot 2 the minimum
                            // amplitude of the frame.
                            ushort[] amplitude_Parame = new ushort[3];//Amplitude 0为平均值value   1为最大值   2为最小值
                            // min starts above any ushort amplitude, so the first pixel sets it.
                            int min = ushort.MaxValue, max = 0;
                            int avg = 0;
                            HE201DeviceClass.AmplitudeDataTypeDef amplitude_data = (HE201DeviceClass.AmplitudeDataTypeDef)e.data;
                            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
                            {
                                // Amplitudes go into the working frame, so the clicked-pixel
                                // readout shows amplitude while this packet type is active.
                                Distance[i] = amplitude_data.amplitude[i];
                                avg += amplitude_data.amplitude[i];
                                max = max > amplitude_data.amplitude[i] ? max : amplitude_data.amplitude[i]; ;
                                min = min < amplitude_data.amplitude[i] ? min : amplitude_data.amplitude[i]; ;
                            }
                            // Integer division truncates; for example amplitudes 1 and 2 give a
                            // mean of 1.
                            amplitude_Parame[0] = (ushort)(avg / SharedObjects.FRAMESIZE);
                            amplitude_Parame[1] = (ushort)max;
                            amplitude_Parame[2] = (ushort)min;
                            Bitmap amplitude_bmp = util.ToBMPmap(Distance, width, height);
                            args[1] = amplitude_data;
                            args[2] = amplitude_bmp;
                            args[3] = amplitude_Parame;
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE:
                        {
                            args[0] = "Grayscale";
                            //灰度图
                            byte[] Gray_data = (byte[])e.data;
                            ushort grayData = 0;

                            byte[] gray_img = new byte[SharedObjects.FRAMESIZE];
                            // Two bytes per pixel, low byte first, and a trailing odd byte is
                            // ignored. For example, bytes 0x00, 0x90 give 0x9000 = 36864. Then
                            // 36864 / 16 - 2048 = 256 goes into Distance, and (256 + 0.5) / 8
                            // gives 32 as the gray level.
                            for (int i = 0; i < Gray_data.Length / 2; i++)
                            {
                                grayData = (ushort)((Gray_data[i * 2 + 1] << 8) + Gray_data[i * 2]);
                                
                                Distance[i] = (int)(grayData / 16.0 - 2048);
                                gray_img[i] = (byte)(Math.Abs(grayData / 16.0 - 2048 + 0.5) / 8.0);
                            }


                            // The bitmap is built from the 8-bit values, not from Distance.
                            Bitmap gray_bmp = util.ToGrayBitmap(gray_img, width, height);
                            args[1] = gray_bmp;

                            break;
                        }
                }
                #endregion
            }

            // BeginInvoke queues the update and returns without waiting. args is wrapped in an
            // outer array so that it arrives as the single object[] parameter. Before the window
            // handle exists, or after it is gone, the frame is dropped.
            updateUIHandler updateui = this.updateUI;
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(updateui, new object[] { args });
            }

        }
        #endregion


        /// <summary>
        /// 刷新距离图像和点击位置的坐标显示。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void timer_update_Tick(object sender, EventArgs e)
        {
            // Shows whatever bitmap was stored last. MouseClickIndx must stay below FRAMESIZE,
            // because it indexes both Distance and the point cloud.
            pictureBox1.Image = DistanceBitmap;
            textBox2.Text = "(" + MouseClickX + "," + MouseClickY + "," + Distance[SharedObjects.MouseClickIndx] + ")";
            textBox1.Text = "(" + (int)point_cloud_data.point_data[SharedObjects.MouseClickIndx].x + "," + (int)point_cloud_data.point_data[SharedObjects.MouseClickIndx].y + "," + (int)point_cloud_data.point_data[SharedObjects.MouseClickIndx].z + ")";
            // The replay rate follows MainForm.period, picked up on each refresh tick.
            timer_replay.Interval = MainForm.period;
        }

        /// <summary>
        /// 光锥校正。
        /// </summary>
        /// <param name="depth_data">距离数据</param>
        /// <returns>矫正后的距离数据</returns>
        private ushort[] OpticalConvert(ushort[] depth_data)
        {
            // Arrays are references, so _depth_data is the caller's array and the correction
            // happens in place.
            ushort[] _depth_data = depth_data;

            ushort center_x = (ushort)(SharedObjects.width / 2);
            ushort center_y = (ushort)(SharedObjects.height / 2);

            double view_y, view_x, view;

            // Radians per pixel: the field of view in degrees, times π/180, divided by the pixel
            // count. view_y scales column offsets and view_x scales row offsets.
            view_y = SharedObjects.ViewAngleHorizontal / 180.0 * 3.1415926 / (double)SharedObjects.width;
            view_x = SharedObjects.ViewAngleVertical / 180.0 * 3.1415926 / (double)SharedObjects.height;
            view = 0;
            double ss = 0;
            for (ushort y = 0; y < SharedObjects.height; y++)
            {
                ss = ((double)(y - center_y) * view_x);
                for (ushort x = 0; x < SharedObjects.width; x++)
                {
                    // Only pixels below LOW_AMPLITUDE are corrected; others keep their raw value.
                    if (_depth_data[x + (y * SharedObjects.width)] < SharedObjects.LOW_AMPLITUDE)
                    {
                        view = (double)(x - center_x) * view_y;

                        if (view < 0)
                            view = -view;
                        if (ss < 0)
                            ss = -ss;
                        // New value is the mean of d·cos(horizontal angle) and d·cos(vertical
                        // angle), truncated. For example, d = 1000 on the centre column with a
                        // vertical angle of 0.1 rad gives (1000 + 995) / 2 = 997. Because cos is
                        // even, taking absolute values does not change the result.
                        _depth_data[x + (y * SharedObjects.width)] = ((ushort)(((double)_depth_data[x + (y * SharedObjects.width)] * Math.Cos(view) + (double)_depth_data[x + (y * SharedObjects.width)] * Math.Cos(ss)) / 2));
                    }
                }
            }
            return _depth_data;
        }

        /// <summary>
        /// 距离图像大小改变时，相应改变其他空间的大小。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void DistanceView_SizeChanged(object sender, EventArgs e)
        {
            // Uses the sizes recorded by controllInitializeSize during Load.
            asc.controlAutoSize(this);
        }

        /// <summary>
        /// 距离图像关闭。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void DistanceView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the flags and unsubscribing stops device callbacks reaching this form and
            // makes getInstance build a new one next time.
            MainForm.isDistanceView = false;
            isDistanceViewClose = true;
            HE201.removeObserver(this);
        }

        /// <summary>
        /// 鼠标左键点击图片时，获取在距离数组Distance中的下标。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // Scales from control pixels to the sensor grid with integer division. A click at the
            // middle of the box maps to the middle column and row.
            MouseClickX = (e.X * width) / pictureBox1.Width;
            MouseClickY = (e.Y * height) / pictureBox1.Height;
            SharedObjects.MouseClickIndx = MouseClickX + MouseClickY * width;
        }

        /// <summary>
        /// 保存图片。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void button_save_img_Click(object sender, EventArgs e)
        {
            // An open-file dialog used for saving. CheckFileExists is false so a new file name can
            // be typed.
            string path = MainForm.CUR_DIR + "Recordings\\";
            string strFilePath = "";
            OpenFileDialog saveFileDialog = new OpenFileDialog() ;
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.InitialDirectory = path;
            saveFileDialog.DefaultExt = "jpg";
            saveFileDialog.Filter = "Image files (*.jpg)|*.jpg|Image files (*.bmp)|*.bmp";
            saveFileDialog.FilterIndex = 1;

            saveFileDialog.ShowDialog();
            
            if (saveFileDialog.FileName!="")
            {
                
                strFilePath = saveFileDialog.FileName;
                // Takes the text after the last dot. With no dot, LastIndexOf returns -1 and the
                // whole path is used, which hits the default case and saves as JPEG. A name ending
                // in a dot leaves fileEx empty, so the format stays BMP.
                string fileEx = strFilePath.Substring(strFilePath.LastIndexOf(".") + 1).ToString();
                ImageFormat imgformat = ImageFormat.Bmp;
                if (fileEx != "")
                {
                    switch (fileEx)
                    {
                        case "jpg":
                            imgformat = ImageFormat.Jpeg;
                            break;
                        case "bmp":
                            imgformat = ImageFormat.Bmp;
                            break;
                        default:
                            imgformat = ImageFormat.Jpeg;
                            break;
                    }
                }
                // Existing files need a Yes before they are overwritten; only this branch catches
                // save errors.
                if (File.Exists(saveFileDialog.FileName))
                {
                    if (MessageBox.Show("Do you want to overwrite it?", "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        try
                        {
                            pictureBox1.Image.Save(strFilePath, imgformat);
                            // The overlay is saved with "_ROI" appended after the extension, for
                            // example a.jpg becomes a.jpg_ROI.
                            pictureBox_Draw.Image.Save(strFilePath + "_ROI", imgformat);
                        }
                        catch
                        {
                            MessageBox.Show("The file is in use by another application!", "File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    pictureBox1.Image.Save(strFilePath, imgformat);
                    pictureBox_Draw.Image.Save(strFilePath + "_ROI", imgformat);
                }
            }
            // Disposed after the dialog closes, whatever the user chose.
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// 回放。
        /// </summary>
        /// <param name="sender">发出事件的对象</param>
        /// <param name="e">事件参数</param>
        private void timer_replay_Tick(object sender, EventArgs e)
        {
            // Runs on every replay tick while replay is on and a record is loaded. FileType
            // decides how ReplayDataArgs is laid out.
            if (MainForm.isReplayFlag  && MainForm.ReplayDataArgs[0] != null)
            {
                switch (MainForm.FileType)
                {
                    case "DepthData Recording Data":
                        {
                            // Depth recordings keep the DepthDataTypeDef in slot 0; its distances
                            // are copied into the working frame so clicks read them.
                            HE201DeviceClass.DepthDataTypeDef depth_data = (HE201DeviceClass.DepthDataTypeDef)MainForm.ReplayDataArgs[0];
                            for (int k = 0; k < Distance.Length; k++)
                            {
                                Distance[k] = depth_data.distance[k];
                            }
                            DistanceBitmap = Utils.Util.getInstance().ToBMPmap(Distance, SharedObjects.width, SharedObjects.height);
                        }
                        break;
                    case "FullRoiData Recording Data":
                        {
                            //记录文件形式为：roi_id+roi_data+distance
                            HE201DeviceClass.ROIDataTypeDef[] FullRoiData =
                                (HE201DeviceClass.ROIDataTypeDef[])MainForm.ReplayDataArgs[1];
                            // Full-ROI recordings keep the group id in slot 0 and the frame in
                            // slot 2. Unboxing needs slot 0 to hold exactly a boxed byte,
                            // otherwise it throws InvalidCastException.
                            g_params.CurrentROIGroupID = (byte)MainForm.ReplayDataArgs[0];
                            DistanceBitmap = Utils.Util.getInstance().ToBMPmap((int[])MainForm.ReplayDataArgs[2], SharedObjects.width, SharedObjects.height);
                        }
                        break;
                }
                
            }


        }

        /// <summary>
        /// 显示报警级别。
        /// </summary>
        private void showAlarmLevel()
        {
            //在图片上绘制方框
            Bitmap bit_map_info = new Bitmap(pictureBox_Draw.Width,pictureBox_Draw.Height);

            // Redraws the overlay from RoiBuffer for the current group, walking ROI indices 0 to
            // ROInumber - 1. Sensor coordinates are scaled to the box: for example, with width 160
            // and a 480-pixel box, x 40 maps to 120.
            Graphics graph_info = Graphics.FromImage(bit_map_info);
            Color level_color = new Color();

            for (byte i = 0; i < g_params.ROInumber; i++)
            {

                
                    // An alarmed ROI is drawn in red at 5 px even when it is not marked enabled,
                    // and it also adds a 10 px red frame around the whole box.
                    if (g_params.RoiBuffer[g_params.CurrentROIGroupID,i].AlarmStat != 0)
                    {
                        level_color = Color.Red;
                        Rectangle level_rect = new Rectangle();

                        Pen p1 = new Pen(level_color, 5);
                        level_rect.X = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_x * pictureBox1.Width / width;
                        level_rect.Y = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_y * pictureBox1.Height / height;

                        int br = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_x * pictureBox1.Width / width;
                        int bb = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_y * pictureBox1.Height / height;

                        level_rect.Width = br - level_rect.X;
                        level_rect.Height = bb - level_rect.Y;
                        graph_info.DrawRectangle(p1, level_rect);
                        p1.Dispose();

                        Rectangle border = new Rectangle();
                        border.X = 1;
                        border.Y = 1;

                        // One pixel inside the box size, so the thick frame hugs the edges.
                        border.Width = pictureBox1.Width - 1;
                        border.Height = pictureBox1.Height - 1;
                        using (Pen border_pen = new Pen(Color.Red, 10))
                        {
                            graph_info.DrawRectangle(border_pen, border);
                        }

                    }
                    else
                    {
                        Rectangle level_rect = new Rectangle();
                        // Non-alarmed ROIs use their own colour at 2 px and are drawn only when
                        // enabled.
                        Pen p1 = new Pen(g_params.PenColor[i], 2);

                        if (g_params.RoiBuffer[g_params.CurrentROIGroupID,i].RoiIDEnable)
                        {
                            level_rect.X = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_x * pictureBox1.Width / width;
                            level_rect.Y = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_y * pictureBox1.Height / height;

                            int br = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_x * pictureBox1.Width / width;
                            int bb = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_y * pictureBox1.Height / height;

                            level_rect.Width = br - level_rect.X;
                            level_rect.Height = bb - level_rect.Y;

                            graph_info.DrawRectangle(p1, level_rect);
                        }
                        p1.Dispose();

                    }
            }
            // The old overlay image is disposed only after the new one is in place, so the control
            // never holds a disposed image.
            graph_info.Dispose();
            // 释放被替换的旧图层
            Image old_image = pictureBox_Draw.Image;
            pictureBox_Draw.Image = bit_map_info;
            if (old_image != null)
            {
                old_image.Dispose();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Another form sets ROI.ClearAllRoiFlag; the image is replaced once with a blank gray
            // frame and the flag is reset.
            if (ROI.ClearAllRoiFlag)
            {
                DistanceBitmap = util.ToGrayBitmap(new byte[width * height], width, height);
                ROI.ClearAllRoiFlag = false;
            }


            //显示报警等级
            showAlarmLevel();
        }

        private void pictureBox_Draw_MouseClick(object sender, MouseEventArgs e)
        {
            // Same click mapping as pictureBox1, since the overlay sits over it at the same size.
            MouseClickX = (e.X * width) / pictureBox1.Width;
            MouseClickY = (e.Y * height) / pictureBox1.Height;
            SharedObjects.MouseClickIndx = MouseClickX + MouseClickY * width;

            int x_position = 0, y_position = 0, x2_position = 0, y2_position = 0;

            // The first ROI, in index order, whose scaled rectangle contains the click wins; the
            // bounds are inclusive. With no hit MouseMoveRoiID ends at -1, and with ROInumber 0 it
            // keeps its previous value.
            for (int i = 0; i < g_params.ROInumber; i++)
            {
                x_position = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_x * pictureBox_Draw.Width / width;
                y_position = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].startPosition_y * pictureBox_Draw.Height / height;
                x2_position = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_x * pictureBox_Draw.Width / width;
                y2_position = g_params.RoiBuffer[g_params.CurrentROIGroupID,i].endPosition_y * pictureBox_Draw.Height / height;

                if (e.X >= x_position && e.X <= x2_position && e.Y >= y_position && e.Y <= y2_position)
                {
                    MouseMoveRoiID = i;
                    return;
                }
                MouseMoveRoiID = -1;
            }
        }

        private void DistanceView_Activated(object sender, EventArgs e)
        {
        }

        private void DistanceView_Deactivate(object sender, EventArgs e)
        {
        }

        private void DistanceView_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 数组中的数据进行滤波,将波动较大的数据进行平滑。
        /// </summary>
        /// <param name="distance">输入的距离二维矩阵</param>
        /// <param name="number">参与滤波的个数</param>
        /// <returns>返回滤波后的距离二维矩阵</returns>
        public static int[] DistanceAverageFilter(int[] distance, int number)
        {
            // Per-pixel mean over number frames, skipping samples that are 0 or at least
            // LOW_AMPLITUDE. A pixel with no usable sample becomes 0. For example, samples 1000, 0
            // and 1006 give (1000 + 1006) / 2 = 1003, truncated.
            int[] filtered = new int[SharedObjects.FRAMESIZE];
            int[] distance_count = new int[SharedObjects.FRAMESIZE];
            for (int k = 0; k < number; k++)
            {
                for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
                {
                    if (distance[i + k * SharedObjects.FRAMESIZE] != 0 && distance[i + k * SharedObjects.FRAMESIZE] < SharedObjects.LOW_AMPLITUDE)
                    {
                        filtered[i] += distance[i + (k * SharedObjects.FRAMESIZE)];
                        distance_count[i]++;
                    }
                }
            }
            for (int k = 0; k < SharedObjects.FRAMESIZE; k++)
            {
                if (distance_count[k] == 0)
                {
                    filtered[k] = 0;
                }
                else
                {
                    filtered[k] = filtered[k] / distance_count[k];
                }
            }
            return filtered;
        }

        /// <summary>
        /// 数组中的数据进行滤波,滤除突变噪声点。
        /// </summary>
        /// <param name="distance">输入的距离二维矩阵</param>
        /// <param name="number">参与滤波的个数</param>
        /// <returns>返回滤波后的距离二维矩阵</returns>
        public static int[] DistanceMedianFilter(int[] distance, int number)
        {
            // Per pixel, collects the sample from each of number frames, sorts them and takes
            // index (number - 1) / 2. Unlike the average filter, zeros count as samples. For
            // example, 7, 3 and 9 sort to 3, 7, 9 and give 7. With an even count such as 4, index
            // 1 is the lower middle.
            int[] filtered = new int[SharedObjects.FRAMESIZE];
            int[] samples = new int[number];
            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
            {
                for (int k = 0; k < number; k++)
                {
                    samples[k] = distance[k * SharedObjects.FRAMESIZE + i];
                }
                int swap_temp = 0;
                // An in-place bubble sort.
                for(int n=0;n<samples.Length;n++)
                {
                    for (int m = 0; m < samples.Length - 1 - n; m++)
                    {
                        if (samples[m] > samples[m+1])
                        {
                            swap_temp = samples[m];
                            samples[m] = samples[m + 1];
                            samples[m + 1] = swap_temp;
                        }
                    }
                }
                filtered[i] = samples[(number - 1) / 2];
            }
            return filtered;
        }

        /// <summary>
        /// 清理资源。
        /// </summary>
        /// <param name="disposing">表示是否卸载自己管理的资源</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container owns the three timers, so disposing it stops them as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer_update = new System.Windows.Forms.Timer(this.components);
            this.button_save_img = new System.Windows.Forms.Button();
            this.timer_replay = new System.Windows.Forms.Timer(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox_Draw = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label_XY = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Draw)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Aquamarine;
            this.pictureBox1.Location = new System.Drawing.Point(14, 33);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(480, 240);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            // 
            // timer_update
            // 
            this.timer_update.Enabled = true;
            this.timer_update.Tick += new System.EventHandler(this.timer_update_Tick);
            // 
            // button_save_img
            // 
            this.button_save_img.BackColor = System.Drawing.SystemColors.Control;
            this.button_save_img.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_save_img.Location = new System.Drawing.Point(414, 4);
            this.button_save_img.Name = "button_save_img";
            this.button_save_img.Size = new System.Drawing.Size(76, 23);
            this.button_save_img.TabIndex = 201;
            this.button_save_img.Text = "Save Image";
            this.button_save_img.UseVisualStyleBackColor = false;
            this.button_save_img.Click += new System.EventHandler(this.button_save_img_Click);
            // 
            // timer_replay
            // 
            this.timer_replay.Enabled = true;
            this.timer_replay.Interval = 1000;
            this.timer_replay.Tick += new System.EventHandler(this.timer_replay_Tick);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox_Draw
            // 
            this.pictureBox_Draw.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_Draw.Location = new System.Drawing.Point(14, 33);
            this.pictureBox_Draw.Name = "pictureBox_Draw";
            this.pictureBox_Draw.Size = new System.Drawing.Size(480, 240);
            this.pictureBox_Draw.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Draw.TabIndex = 202;
            this.pictureBox_Draw.TabStop = false;
            this.pictureBox_Draw.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox_Draw_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 203;
            this.label1.Text = "PointCloudXYZ";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(92, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(139, 21);
            this.textBox1.TabIndex = 204;
            // 
            // label_XY
            // 
            this.label_XY.AutoSize = true;
            this.label_XY.Location = new System.Drawing.Point(237, 10);
            this.label_XY.Name = "label_XY";
            this.label_XY.Size = new System.Drawing.Size(71, 12);
            this.label_XY.TabIndex = 126;
            this.label_XY.Text = "DistanceXYZ";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(307, 6);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(101, 21);
            this.textBox2.TabIndex = 205;
            // 
            // DistanceView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(503, 280);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox_Draw);
            this.Controls.Add(this.button_save_img);
            this.Controls.Add(this.label_XY);
            this.Controls.Add(this.pictureBox1);
            this.Name = "DistanceView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DistanceView";
            this.Activated += new System.EventHandler(this.DistanceView_Activated);
            this.Deactivate += new System.EventHandler(this.DistanceView_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DistanceView_FormClosing);
            this.Load += new System.EventHandler(this.DistanceView_Load);
            this.SizeChanged += new System.EventHandler(this.DistanceView_SizeChanged);
            this.Leave += new System.EventHandler(this.DistanceView_Leave);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Draw)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Shows DistanceBitmap stretched to the box; clicks on it set the readout pixel.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer_update;
        private System.Windows.Forms.Button button_save_img;
        private System.Windows.Forms.Timer timer_replay;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Transparent layer, parented to pictureBox1, that showAlarmLevel repaints with ROI
        /// rectangles.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox_Draw;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label_XY;
        private System.Windows.Forms.TextBox textBox2;
    }
}
