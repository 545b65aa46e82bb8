/*
 * Plots one live or replayed measurement from the ToF device as a scrolling chart, with one shared
 * window handed out by getInstance. The device calls newEventHandler as an observer. It decodes
 * each packet by RID, fills a frame-wide Distance map (with optional moving-average and median
 * filtering for 3D frames), packs a tag and payload into an object array and posts it with
 * BeginInvoke to updateUI. updateUI copies the packet's figures into the shared ROI table and the
 * ten ChartAllData slots, and updateChartData then shifts the slot chosen by ChartType into the
 * end of ChartDataBuffer. timer_plot redraws the chart from that buffer, timer_replay feeds
 * recorded frames from MainForm through the same slots, and closing the form unsubscribes it so
 * the next getInstance builds a new window.
 */
using System;
using System.Runtime.InteropServices;
using Utils;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO.Ports;
using Microsoft.Win32;

namespace _3D_ToF_Client
{
    public partial class PlotChart : Form,InterfaceObserver
    {
        /// <summary>
        /// Number of ChartAllData slots, one per ChartUpdateType member (0 through 9), so a type's
        /// numeric value doubles as its slot index.
        /// </summary>
        private const int CharTypeNumer = 10;


        /// <summary>
        /// The shared window returned by getInstance; it is replaced after the form closes.
        /// </summary>
        static PlotChart instance = null;
        static Object lock_obj = new Object();

        /// <summary>
        /// Set by PlotChart_FormClosing; tells getInstance that the held instance is closed and a
        /// new one must be built.
        /// </summary>
        public static bool isPlotChartClose = false;


        /// <summary>
        /// What the chart plots. Each value is the ChartAllData index that updateChartData reads
        /// for it, e.g. PIX_DISTANCE = 6 reads slot 6, the value at pixel
        /// SharedObjects.MouseClickIndx.
        /// </summary>
        public enum ChartUpdateType
        {
            AVG_DISTANCE = 0,
            MAX_DISTANCE = 1,
            MIN_DISTANCE = 2,
            VAL_AMPLITUDE = 3,
            WHO_AMOLITUDE = 4,
            SAT_NUMBER = 5,
            PIX_DISTANCE = 6,
            POINT_CLOUD_PIXEL_X = 7,
            POINT_CLOUD_PIXEL_Y = 8,
            POINT_CLOUD_PIXEL_Z = 9,
        };

        /// <summary>
        /// Length of the scrolling window, kept in step with numericUpDown1 (10 to 300 in steps of
        /// 10, default 100).
        /// </summary>
        private int SampleCount = 100;
        private SharedObjects g_params = null;
        private HE201DeviceClass HE201 = null;
        /// <summary>
        /// Sliding window of plotted values, oldest at index 0 and newest at the end; NaN marks
        /// slots not yet filled. Its starting length of 100 matches the default SampleCount, and it
        /// is later reallocated at SampleCount.
        /// </summary>
        private double[] ChartDataBuffer = new double[100];
        /// <summary>
        /// Latest figures from the newest packet, in ChartUpdateType order: 0 average, 1 maximum
        /// and 2 minimum distance, 3 valid amplitude, 4 whole amplitude, 5 saturation count, 6
        /// clicked-pixel value, 7 to 9 point-cloud X, Y and Z.
        /// </summary>
        private double[] ChartAllData = new double[CharTypeNumer];

        private factoryTools.AutoSizeFormClass asc = new factoryTools.AutoSizeFormClass();
        /// <summary>
        /// Point cloud of the last DepthData message; updateUI replaces it each time such a message
        /// arrives.
        /// </summary>
        private MainForm.PointCloudDataTypeDef point_cloud_data = new MainForm.PointCloudDataTypeDef();
        private Util util = null;
        public ChartUpdateType ChartType = ChartUpdateType.AVG_DISTANCE;

        /// <summary>
        /// Per-pixel distance map of the current frame, indexed y * SharedObjects.width + x. It is
        /// static, so every instance built by getInstance shares it; newEventHandler and the replay
        /// tick write it, and updateUI reads it at MouseClickIndx.
        /// </summary>
        private static int[] Distance = new int[SharedObjects.FRAMESIZE];
        /// <summary>
        /// History frames for the moving average: DistanceView.updateFilterDistance pushes each new
        /// frame in, and DistanceAverageFilter averages over DistanceSmoothAverageNumber of them.
        /// </summary>
        private static int[] MovingAverageFilterBuff = new int[SharedObjects.DistanceSmoothAverageNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// Frames collected for the median filter; slot FilterCount receives each smoothed frame.
        /// </summary>
        private static int[] MedianFilterBuff = new int[SharedObjects.DistanceMedianNumber * SharedObjects.FRAMESIZE];
        static int[] AverageFilterBuff = new int[SharedObjects.DistanceAverageNumber * SharedObjects.FRAMESIZE];
        /// <summary>
        /// Recent per-frame average distances pushed by updateFilterDistance; the first three are
        /// averaged when a filtered frame is published.
        /// </summary>
        static int[] AverageBuff = new int[SharedObjects.DistanceAverageNumber];
        /// <summary>
        /// MedianFilterBuff slot for the next smoothed frame; wraps to 0 when it reaches
        /// DistanceAverageNumber.
        /// </summary>
        private int FilterCount = 0;


        /// <summary>
        /// Hooks the form to the shared device. The device gets a command object whose Pack is
        /// built with capacity 1024 * 400 = 409600 and a CRC object, plus an unpacker with its own
        /// CRC object. The form then registers for events and turns notification on, so
        /// newEventHandler starts receiving packets. PlotInit runs last because it needs the chart
        /// built by InitializeComponent.
        /// </summary>
        public PlotChart()
        {
            InitializeComponent();
            g_params = SharedObjects.getInstance();
            util = Util.getInstance();
            // The cast throws InvalidCastException if deviceObj holds some other type.
            HE201 = (HE201DeviceClass)g_params.deviceObj;

            HE201CommandClass h = HE201CommandClass.getInstance();
            Pack pk = new Pack(1024 * 400);
            pk.setCRCObj(new CRCClass());
            h.setPackObject(pk);
            HE201.setCommandObject(h);
            Unpack unpack = new Unpack();
            unpack.setCRCObject(new CRCClass());
            HE201.setUnpackObj(unpack);
            // The full mask subscribes to every event type; newEventHandler picks out the ones it
            // handles.
            HE201.addObserver(this, ISubjectEvent.ISubject_Event_Full_Mask);
            HE201.setEnableNotify(true);

            PlotInit();
        }

        private void PlotChart_Load(object sender, EventArgs e)
        {
            // Records the controls' initial sizes, which PlotChart_SizeChanged scales from through
            // asc.controlAutoSize.
            asc.controllInitializeSize(this);
        }

        /// <summary>
        /// The first call creates the window under lock_obj, with a second null check so two
        /// threads cannot both build one. Once the form has closed (isPlotChartClose), the next
        /// call clears the flag and builds a fresh form instead of returning the closed one.
        /// </summary>
        public static PlotChart getInstance()
        {
            if (instance == null)
            {
                lock (lock_obj)
                {
                    if (instance == null)
                        instance = new PlotChart();
                }
            }
            else if (isPlotChartClose)
            {
                isPlotChartClose = false;
                instance = new PlotChart();
            }
            return instance;
        }

        [DllImport("kernel32.dll", EntryPoint = "GetTickCount")]
        static extern int GetTickCount();
        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        static extern int FindWindow(IntPtr handle, string title);
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        static extern int LoadLibrary(string lpAppName);
        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary")]
        static extern int FreeLibrary(int libHandle);
        [DllImport("User32.dll", EntryPoint = "MessageBeep")]
        private static extern bool MessageBeepWin32(uint beepType);
        // User32 is missing under Mono: no beep then.
        private static bool MessageBeep(uint beepType)
        {
            try { return MessageBeepWin32(beepType); }
            catch (EntryPointNotFoundException) { return false; }
            catch (DllNotFoundException) { return false; }
        }

        /// <summary>
        /// Makes the Y axis zoomable and lets the user drag a Y selection, seeds the series with
        /// SampleCount points at Y = 5, then blanks the data buffer to NaN. The seed points last
        /// only until the first timer_plot tick rebinds the series from ChartDataBuffer.
        /// </summary>
        private void PlotInit()
        {
            DistanceChart.ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            DistanceChart.ChartAreas[0].CursorY.IsUserEnabled = true;
            DistanceChart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            DistanceChart.ChartAreas[0].AxisY.ScaleView.Zoomable = true;

            DistanceChart.Series["Series1"].Points.Clear();
            for (int i = 1; i <= SampleCount; i++)
            {
                DistanceChart.Series["Series1"].Points.AddXY(i, 5);
            }

            InitDistanceData();
            MessageBeep(0);
        }

        /// <summary>
        /// Setting an axis Minimum or Maximum to NaN returns that bound to automatic scaling, so
        /// after a reset the axes fit whatever data is bound next.
        /// </summary>
        private void resetChartAxis()
        {
            DistanceChart.ChartAreas[0].AxisY.Minimum = Double.NaN;
            DistanceChart.ChartAreas[0].AxisY.Maximum = Double.NaN;
            DistanceChart.ChartAreas[0].AxisX.Minimum = Double.NaN;
            DistanceChart.ChartAreas[0].AxisX.Maximum = Double.NaN;
        }

        /// <summary>
        /// Fills the first SampleCount slots with NaN so the chart draws no line there. Callers
        /// that reallocate the buffer set SampleCount first, so the loop covers the whole new
        /// array.
        /// </summary>
        private void InitDistanceData()
        {
            for (int i = 0; i < SampleCount; i++)
            {
                ChartDataBuffer[i] = Double.NaN;
            }
        }

        private void DistanceChart_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clear button: undoes zoom, returns the axes to auto scale and blanks the window; the
        /// chart empties on the next timer_plot tick. The chosen ChartType is kept.
        /// </summary>
        private void ClearPolt_Click_1(object sender, System.EventArgs e)
        {
            DistanceChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            DistanceChart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            resetChartAxis();
            InitDistanceData();
        }


        //处理消息返回的主线程更新UI
        private void updateUI(object[] args)
        {
            // Layout built by newEventHandler: [0] is the tag, [1] to [3] hold the payload that
            // goes with that tag.
            String Msg_type = (String)args[0];

            #region
            // A message with a null tag matches no case and is ignored; newEventHandler leaves the
            // tag null for packets it does not handle or does not publish yet.
            switch (Msg_type)
            {
                case "Connected":
                    break;
                case "Disconnected":
                    break;
                // Writes each reported ROI into the current group of the shared ROI table and
                // marks it enabled. Only the ROI whose id equals DistanceView.MouseMoveRoiID feeds
                // the chart, and slot 6 is set to 0 because this packet carries no per-pixel
                // distances.
                case "SimpleRoiData":
                    {
                        HE201DeviceClass.SimpleROIDataTypeDef[] roi_buffer = (HE201DeviceClass.SimpleROIDataTypeDef[])args[1];
                        Byte roiid = 0;
                        for (int i = 0; i < roi_buffer.Length; i++)
                        {
                            roiid = roi_buffer[i].id;
                            // roiid indexes RoiBuffer directly, so every id must lie within the
                            // table's second dimension.
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].RoiIDEnable = true;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].RoiId = roiid;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpAvg = roi_buffer[i].amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpValid = roi_buffer[i].valid_amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistAvg = roi_buffer[i].distance_average;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMax = roi_buffer[i].distance_max;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMin = roi_buffer[i].distance_min;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].SatCount = roi_buffer[i].saturation_count;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AlarmStat = roi_buffer[i].threshold_state;

                            if (roiid == DistanceView.MouseMoveRoiID)
                            {
                                ChartAllData[0] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistAvg;
                                ChartAllData[1] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMax;
                                ChartAllData[2] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMin;
                                ChartAllData[3] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpValid;
                                ChartAllData[4] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpAvg;
                                ChartAllData[5] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].SatCount;
                                ChartAllData[6] = 0;
                                updateChartData(ChartType);
                            }
                        }
                    }
                    break;

                // Full ROI packets also carry the ROI rectangles and pixel counts, which are
                // stored with the figures. Slot 6 reads the Distance map that newEventHandler
                // rebuilt from these ROIs before posting, so a clicked pixel outside every ROI
                // reads 0.
                case "FullRoiData":
                    {
                        HE201DeviceClass.ROIDataTypeDef[] roi_data = (HE201DeviceClass.ROIDataTypeDef[])args[3];
                        // The whole array is also kept in SharedObjects for other views to read.
                        SharedObjects.getInstance().FullRoiData = roi_data;
                        Byte roiid = 0;
                        for (int i = 0; i < roi_data.Length; i++)
                        {
                            roiid = roi_data[i].id;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].PixelNumber = roi_data[i].pixel_number;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].RoiIDEnable = true;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].startPosition_x = roi_data[i].left_top_x;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].startPosition_y = roi_data[i].left_top_y;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].endPosition_x =  roi_data[i].right_bottom_x;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].endPosition_y =  roi_data[i].right_bottom_y;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpAvg = roi_data[i].amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpValid = roi_data[i].valid_amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistAvg = roi_data[i].distance_average;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMax = roi_data[i].distance_max;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMin = roi_data[i].distance_min;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].SatCount = roi_data[i].saturation_count;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AlarmStat = (byte)roi_data[i].threshold_state;

                            if (roiid == DistanceView.MouseMoveRoiID)
                            {
                                ChartAllData[0] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistAvg;
                                ChartAllData[1] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMax;
                                ChartAllData[2] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].DistMin;
                                ChartAllData[3] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpValid;
                                ChartAllData[4] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].AmpAvg;
                                ChartAllData[5] = g_params.RoiBuffer[g_params.CurrentROIGroupID, roiid].SatCount;
                                ChartAllData[6] = Distance[SharedObjects.MouseClickIndx];
                                updateChartData(ChartType);
                            }
                        }
                    }
                    break;
                // Full 3D frame: slots 0 to 5 come from the frame summary, slot 6 from the
                // Distance map (filtered if filtering is on) at the clicked pixel, and slots 7 to
                // 9 from the point cloud at that same pixel index.
                case "DepthData":
                    {
                        HE201DeviceClass.DepthDataTypeDef depth_data = (HE201DeviceClass.DepthDataTypeDef)args[1];
                        point_cloud_data = (MainForm.PointCloudDataTypeDef)args[2];
                        SharedObjects.getInstance().DepthData = depth_data;
                        ChartAllData[0] = depth_data.distance_average;
                        ChartAllData[1] = depth_data.distance_max;
                        ChartAllData[2] = depth_data.distance_min;
                        ChartAllData[3] = depth_data.amplitude_average;
                        ChartAllData[4] = depth_data.amplitude_average_whole;
                        ChartAllData[5] = depth_data.saturation_count;
                        ChartAllData[6] = Distance[SharedObjects.MouseClickIndx];
                        ChartAllData[7] = point_cloud_data.point_data[SharedObjects.MouseClickIndx].x;
                        ChartAllData[8] = point_cloud_data.point_data[SharedObjects.MouseClickIndx].y;
                        ChartAllData[9] = point_cloud_data.point_data[SharedObjects.MouseClickIndx].z;
                        updateChartData(ChartType);
                    }
                    break;
                // Simple 3D frame: the summary slots are filled the same way, but slot 6 reads the
                // packet's own distance array, and slots 7 to 9 keep their previous values.
                case "SimpleDepthData":
                    {
                        HE201DeviceClass.DepthDataTypeDef depth_data = (HE201DeviceClass.DepthDataTypeDef)args[1];
                        SharedObjects.getInstance().DepthData = depth_data;
                        ChartAllData[0] = depth_data.distance_average;
                        ChartAllData[1] = depth_data.distance_max;
                        ChartAllData[2] = depth_data.distance_min;
                        ChartAllData[3] = depth_data.amplitude_average;
                        ChartAllData[4] = depth_data.amplitude_average_whole;
                        ChartAllData[5] = depth_data.saturation_count;
                        ChartAllData[6] = depth_data.distance[SharedObjects.MouseClickIndx];
                        updateChartData(ChartType);
                    }
                    break;
                // Amplitude frame: slots 0 to 2 receive the frame's mean, maximum and minimum
                // amplitude computed in newEventHandler, and slot 6 the amplitude at the clicked
                // pixel. The distance chart types therefore plot amplitude figures for these
                // frames, divided by 1000 as distances are.
                case "AmplitudeData":
                    {
                        HE201DeviceClass.AmplitudeDataTypeDef amplitude_data = (HE201DeviceClass.AmplitudeDataTypeDef)args[1];
                        ushort[] buffer_ampdata = (ushort[])args[3];
                        ChartAllData[0] = buffer_ampdata[0];
                        ChartAllData[1] = buffer_ampdata[1];
                        ChartAllData[2] = buffer_ampdata[2];
                        ChartAllData[6] = amplitude_data.amplitude[SharedObjects.MouseClickIndx];
                        updateChartData(ChartType);
                    }
                    break;
            }
            #endregion

        }

        /// <summary>
        /// Matches updateUI's signature so updateUI can be posted to the UI thread with
        /// BeginInvoke.
        /// </summary>
        delegate void updateUIHandler(object[] args);

        /// <summary>
        /// Observer callback from the device, running on whatever thread the device raises events
        /// on. The per-pixel work is done here, off the UI thread, and only a small array is
        /// posted: ms[0] tag, ms[1] main payload, ms[2] point cloud, ms[3] extra payload. Connect
        /// and disconnect events set only the tag.
        /// </summary>
        public void newEventHandler(ISubjectEventArgs e)
        {
            object[] ms = new object[4];
            updateUIHandler uiDelegate = new updateUIHandler(updateUI);

            #region
            if (e.e_type == ISubjectEvent.ISubject_Event_DevDisconnect)
            {
                ms[0] = "Disconnected";
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DevConnect)
            {
                ms[0] = "Connected";
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd)
            {
                // The RID is cast to SpecialRIDTypeDef; RIDs not listed below leave ms[0] null.
                switch (((HE201DeviceClass.SpecialRIDTypeDef)e.RID))
                {
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET:
                        {
                            ms[0] = "SimpleRoiData";
                            HE201DeviceClass.SimpleROIDataTypeDef[] roi_data = (HE201DeviceClass.SimpleROIDataTypeDef[])e.data;
                            ms[1] = roi_data;
                        }
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_ROI_PACKET:
                        {
                            ms[0] = "FullRoiData";
                            HE201DeviceClass.ROIDataTypeDef[] roi_data = (HE201DeviceClass.ROIDataTypeDef[])e.data;
                            ushort[] roi_ampdata = new ushort[CharTypeNumer];
                            int DistanceIndex = 0;
                            // A fresh map for each packet, so pixels outside every ROI are 0
                            // instead of keeping values from the previous frame; this also
                            // replaces the shared static array.
                            Distance = new int[SharedObjects.FRAMESIZE];
                            for (int i = 0; i < roi_data.Length; i++)
                            {
                                DistanceIndex = 0;
                                // Each ROI's distances arrive row by row over its inclusive
                                // rectangle. With a frame width W, an ROI from (2,1) to (3,2)
                                // writes distance[0..3] to indices W+2, W+3, 2W+2 and 2W+3. Where
                                // ROIs overlap, the later ROI's values remain.
                                for (int y = roi_data[i].left_top_y; y <= roi_data[i].right_bottom_y; y++)
                                {
                                    for (int x = roi_data[i].left_top_x; x <= roi_data[i].right_bottom_x; x++)
                                    {
                                        Distance[y * SharedObjects.width + x] = roi_data[i].distance[DistanceIndex];
                                        DistanceIndex++;
                                    }
                                }
                            }

                            ms[1] = roi_ampdata;
                            ms[3] = roi_data;
                        }
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET:
                        {
                            MainForm.PointCloudDataTypeDef point_cloud_data = new MainForm.PointCloudDataTypeDef();
                            HE201DeviceClass.DepthDataTypeDef buffer_depthdata = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            // The raw frame is copied into the static map first; filtering may
                            // then replace it.
                            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
                            {
                                Distance[i] = buffer_depthdata.distance[i];
                            }
                            // Filtered path: each frame is smoothed by the moving average and
                            // stored in MedianFilterBuff, but a message is posted only when
                            // FilterCount reaches DistanceAverageNumber, and the median of the
                            // collected frames becomes the published map. If DistanceAverageNumber
                            // were 3, frames 1 and 2 would post nothing and frame 3 would post one
                            // DepthData message.
                            if (SharedObjects.DistanceFilterEnbale)
                            {
                                DistanceView.updateFilterDistance(MovingAverageFilterBuff, Distance);
                                DistanceView.updateFilterDistance(AverageBuff, buffer_depthdata.distance_average);
                                Distance = DistanceView.DistanceAverageFilter(MovingAverageFilterBuff, SharedObjects.DistanceSmoothAverageNumber);
                                Array.Copy(Distance, 0, MedianFilterBuff, FilterCount * SharedObjects.FRAMESIZE, SharedObjects.FRAMESIZE);
                                FilterCount++;
                                if (FilterCount == SharedObjects.DistanceAverageNumber)
                                {
                                    FilterCount = 0;
                                    Distance = DistanceView.DistanceMedianFilter(MedianFilterBuff, SharedObjects.DistanceMedianNumber);
                                    // The published average distance is the integer mean of the
                                    // first three recent frame averages; for example 1000, 1003
                                    // and 1008 give 3011 / 3 = 1003.
                                    buffer_depthdata.distance_average = (ushort)((AverageBuff[0] + AverageBuff[1] + AverageBuff[2]) / 3);
                                    // The point cloud is built from the filtered map only when
                                    // conversion is on, then optionally rotated and moved;
                                    // otherwise the default-constructed value is sent.
                                    if (MainForm.isPointCloudConvert)
                                    {
                                        MainForm.DistanceToPointCloud(out point_cloud_data, Distance);
                                        if(MainForm.isMovePointCloudXYZ)
                                        {point_cloud_data = MainForm.PointCloudRotateAndMove(point_cloud_data);}

                                    }
                                    ms[0] = "DepthData";
                                    ms[1] = buffer_depthdata;
                                    ms[2] = point_cloud_data;
                                }
                            }
                            else
                            {
                                // Unfiltered path: every frame is posted, with the point cloud
                                // built from the raw map when conversion is on.
                                if (MainForm.isPointCloudConvert)
                                {

                                    MainForm.DistanceToPointCloud(out point_cloud_data, Distance);
                                    if (MainForm.isMovePointCloudXYZ)
                                    {point_cloud_data = MainForm.PointCloudRotateAndMove(point_cloud_data);}

                                }
                                ms[0] = "DepthData";
                                ms[1] = buffer_depthdata;
                                ms[2] = point_cloud_data;
                            }
                        }
                        break;
                    // The simple 3D packet is passed through unchanged.
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET:
                        ms[0] = "SimpleDepthData";
                        HE201DeviceClass.DepthDataTypeDef simple_depthdata = (HE201DeviceClass.DepthDataTypeDef)e.data;
                        ms[1] = simple_depthdata;
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_AMPLITUDE:
                        ms[0] = "AmplitudeData";
                        ushort[] buffer_ampdata = new ushort[3];
                        // Running figures for the frame. ampmin starts at 2000, so a frame whose
                        // amplitudes are all above 2000 reports 2000. For a three-pixel frame of
                        // 5, 9 and 3: total 17, max 9, min 3, mean 17 / 3 = 5 by integer division.
                        int ampmax = 0, ampmin = 2000, amptotal = 0;
                        HE201DeviceClass.AmplitudeDataTypeDef amplitude_data = (HE201DeviceClass.AmplitudeDataTypeDef)e.data;
                        for (int i = 0; i < SharedObjects.FRAMESIZE;i++)
                        {
                            amptotal += amplitude_data.amplitude[i];
                            ampmax = ampmax > amplitude_data.amplitude[i] ? ampmax : amplitude_data.amplitude[i];
                            ampmin = ampmin < amplitude_data.amplitude[i] ? ampmin : amplitude_data.amplitude[i];
                        }
                        // amptotal is an int; casting to ushort keeps only its low 16 bits.
                        buffer_ampdata[0] = (ushort)(amptotal / SharedObjects.FRAMESIZE);
                        buffer_ampdata[1] = (ushort)ampmax;
                        buffer_ampdata[2] = (ushort)ampmin;
                        ms[1] = amplitude_data;
                        ms[3] = buffer_ampdata;
                        break;
                }
            }
            #endregion

            // BeginInvoke needs a window handle, so events that arrive before the form's handle
            // exists are dropped.
            if (this.IsHandleCreated)
            {
                // ms is wrapped in an outer array so BeginInvoke passes it as updateUI's single
                // argument, instead of spreading its four items as separate arguments. The call
                // returns at once, and updateUI runs later on the UI thread.
                BeginInvoke(uiDelegate, new object[] { ms });
            }
        }

        /// <summary>
        /// Appends one sample for the given type: shifts the window left one place, dropping the
        /// oldest value, and writes the newest at the end. Distances and point-cloud coordinates
        /// are divided by 1000 (1523 becomes 1.523); amplitudes and the saturation count are stored
        /// unscaled. Only the slot for this type is read.
        /// </summary>
        private void updateChartData(ChartUpdateType type)
        {

            switch (type)
            {
                case ChartUpdateType.AVG_DISTANCE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    // A reading above g_params.DistOverRange repeats the previous sample, so the
                    // line stays flat. For example, a window ending 1.20, 1.25 followed by an
                    // over-range value ends 1.25, 1.25. The window always has at least 10 slots,
                    // so Length - 2 is a valid index.
                    if (ChartAllData[0] > g_params.DistOverRange)
                    {
                        ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartDataBuffer[ChartDataBuffer.Length - 2];
                    }
                    else
                    {
                        ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[0] / 1000;
                    }
                    break;
                case ChartUpdateType.MAX_DISTANCE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[1] / 1000;
                    break;
                case ChartUpdateType.MIN_DISTANCE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[2] / 1000;
                    break;
                case ChartUpdateType.VAL_AMPLITUDE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[3];
                    break;
                case ChartUpdateType.WHO_AMOLITUDE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[4];
                    break;
                case ChartUpdateType.SAT_NUMBER:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[5];
                    break;
                case ChartUpdateType.PIX_DISTANCE:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    // The same over-range hold applies to the clicked pixel's distance.
                    if (ChartAllData[6] > g_params.DistOverRange)
                    {
                        ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartDataBuffer[ChartDataBuffer.Length - 2];
                    }
                    else
                    {
                        ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[6] / 1000;
                    }
                    break;
                case ChartUpdateType.POINT_CLOUD_PIXEL_X:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[7] / 1000;
                    break;
                case ChartUpdateType.POINT_CLOUD_PIXEL_Y:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[8] / 1000;
                    break;
                case ChartUpdateType.POINT_CLOUD_PIXEL_Z:
                    Array.Copy(ChartDataBuffer, 1, ChartDataBuffer, 0, ChartDataBuffer.Length - 1);
                    ChartDataBuffer[ChartDataBuffer.Length - 1] = ChartAllData[9] / 1000;
                    break;

            }

        }

        /// <summary>
        /// Redraws from the current window on each tick (the interval is left at the default 100
        /// ms), re-reading the shared objects and device each time. DataBindY replaces all points
        /// with the buffer's values, and MainForm.period is copied into the replay timer so replay
        /// speed follows it.
        /// </summary>
        private void timer_plot_Tick(object sender, EventArgs e)
        {
            g_params = SharedObjects.getInstance();
            HE201 = (HE201DeviceClass)g_params.deviceObj;
            DistanceChart.Series["Series1"].Points.DataBindY(ChartDataBuffer);
            timer_replay.Interval = MainForm.period;
            // The standard deviation covers the samples in the window (slots not yet filled are
            // NaN and left out), and is shown to three decimals.
            textBox_Standard.Text = util.GetStandardDeviation(ChartDataBuffer).ToString("F3");
        }

        /// <summary>
        /// Clears MainForm's view flag, marks the instance closed for getInstance, and unsubscribes
        /// so the device stops calling newEventHandler on this form.
        /// </summary>
        private void PlotChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            MainForm.isPlotChartView = false;
            isPlotChartClose = true;
            HE201.removeObserver(this);
        }

        private void PlotChart_SizeChanged(object sender, EventArgs e)
        {
            // Rescales the controls relative to the sizes recorded in PlotChart_Load.
            asc.controlAutoSize(this);
        }

        /// <summary>
        /// During replay, takes the frame MainForm currently holds in ReplayDataArgs and pushes one
        /// sample per tick, at the interval timer_plot copies from MainForm.period. FileType
        /// decides how ReplayDataArgs is laid out.
        /// </summary>
        private void timer_replay_Tick(object sender, EventArgs e)
        {
            if (MainForm.isReplayFlag && MainForm.ReplayDataArgs[0] != null)
            {
                HE201DeviceClass.DepthDataTypeDef depth_data;
                HE201DeviceClass.ROIDataTypeDef[] roi_data;
                HE201DeviceClass.SimpleROIDataTypeDef[] simple_roi_data;
                switch (MainForm.FileType)
                {
                    case "DepthData Recording Data":
                        depth_data = (HE201DeviceClass.DepthDataTypeDef)MainForm.ReplayDataArgs[0];
                        ChartAllData[0] = depth_data.distance_average;
                        ChartAllData[1] = depth_data.distance_max;
                        ChartAllData[2] = depth_data.distance_min;
                        ChartAllData[3] = depth_data.amplitude_average;
                        ChartAllData[4] = depth_data.amplitude_average_whole;
                        ChartAllData[5] = depth_data.saturation_count;
                        ChartAllData[6] = depth_data.distance[SharedObjects.MouseClickIndx];
                        updateChartData(ChartType);
                        break;
                    case "FullRoiData Recording Data":
                        // Full ROI recordings: [0] is the ROI group id, [1] the ROI array, [2] the
                        // distance map, which replaces Distance.
                        roi_data = (HE201DeviceClass.ROIDataTypeDef[])MainForm.ReplayDataArgs[1];
                        g_params.CurrentROIGroupID = (byte)MainForm.ReplayDataArgs[0];
                        Distance = (int[])MainForm.ReplayDataArgs[2];
                        for (int i = 0; i < roi_data.Length; i++)
                        {
                            // Here the ROI is matched by its array position rather than by its id
                            // as in the live path. If none matches, the slots keep their earlier
                            // values and the sample is pushed anyway.
                            if (DistanceView.MouseMoveRoiID == i)
                            {
                                ChartAllData[0] = roi_data[i].distance_average;
                                ChartAllData[1] = roi_data[i].distance_max;
                                ChartAllData[2] = roi_data[i].distance_min;
                                ChartAllData[3] = roi_data[i].valid_amplitude;
                                ChartAllData[4] = roi_data[i].amplitude;
                                ChartAllData[5] = roi_data[i].saturation_count;
                                ChartAllData[6] = Distance[SharedObjects.MouseClickIndx];
                            }
                        }
                        updateChartData(ChartType);
                        break;
                    case "SimpleRoiData Recording Data":
                        simple_roi_data = (HE201DeviceClass.SimpleROIDataTypeDef[])MainForm.ReplayDataArgs[1];
                        // Simple ROI recordings always plot the first ROI, with slot 6 set to 0.
                        ChartAllData[0] = simple_roi_data[0].distance_average;
                        ChartAllData[1] = simple_roi_data[0].distance_max;
                        ChartAllData[2] = simple_roi_data[0].distance_min;
                        ChartAllData[3] = simple_roi_data[0].valid_amplitude;
                        ChartAllData[4] = simple_roi_data[0].amplitude;
                        ChartAllData[5] = simple_roi_data[0].saturation_count;
                        ChartAllData[6] = 0;
                        updateChartData(ChartType);
                        break;
                    case "Simple DepthData Recording Data":
                        depth_data = (HE201DeviceClass.DepthDataTypeDef)MainForm.ReplayDataArgs[0];
                        ChartAllData[0] = depth_data.distance_average;
                        ChartAllData[1] = depth_data.distance_max;
                        ChartAllData[2] = depth_data.distance_min;
                        ChartAllData[3] = depth_data.amplitude_average;
                        ChartAllData[4] = depth_data.amplitude_average_whole;
                        ChartAllData[5] = depth_data.saturation_count;
                        ChartAllData[6] = depth_data.distance[SharedObjects.MouseClickIndx];
                        updateChartData(ChartType);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Changing the type discards history: resets zoom and axes, builds a NaN window of
        /// SampleCount slots and zeroes ChartAllData before mapping the text to a type.
        /// Unrecognised text falls back to AVG_DISTANCE.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DistanceChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            DistanceChart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            resetChartAxis();
            ChartDataBuffer = new double[SampleCount];
            InitDistanceData();
            ChartAllData = new double[CharTypeNumer];

            switch (comboBox2.Text.ToString()){
                case "Average":
                    ChartType = ChartUpdateType.AVG_DISTANCE;
                    break;
                case "Minimum":
                    ChartType = ChartUpdateType.MIN_DISTANCE;
                    break;
                case "PixelValue":
                    ChartType = ChartUpdateType.PIX_DISTANCE;
                    break;
                case "PointCloud_X":
                    ChartType = ChartUpdateType.POINT_CLOUD_PIXEL_X;
                    break;
                case "PointCloud_Y":
                    ChartType = ChartUpdateType.POINT_CLOUD_PIXEL_Y;
                    break;
                case "PointCloud_Z":
                    ChartType = ChartUpdateType.POINT_CLOUD_PIXEL_Z;
                    break;
                default:
                    ChartType = ChartUpdateType.AVG_DISTANCE;
                    break;

            }
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // SampleCount must be set before InitDistanceData, which loops to SampleCount over the
            // new array. The chart shows the new length on the next timer_plot tick.
            SampleCount =(int) numericUpDown1.Value;
            ChartDataBuffer = new double[SampleCount];
            DistanceChart.ChartAreas[0].AxisX.ScaleView.ZoomReset();
            DistanceChart.ChartAreas[0].AxisY.ScaleView.ZoomReset();
            resetChartAxis();
            InitDistanceData();
        }
    }
}
