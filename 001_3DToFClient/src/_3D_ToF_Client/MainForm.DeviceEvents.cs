/*
 * Turns device events into screen updates, recordings and a point-cloud view. newEventHandler
 * receives each event from the device subject and sorts data packets by their RID. It does the
 * heavy work on the thread that raised the event: filtering, obstacle extraction, point-cloud
 * conversion and file recording. It then packs a text tag plus up to three payloads into a
 * four-slot array and posts it to updateUI through BeginInvoke. updateUI runs on the UI thread and
 * copies statistics into form fields and g_params.RoiBuffer. timer_updateUI_Tick shows those
 * fields and recomputes fps from the FrameRateCnt counter that newEventHandler increments; the
 * menu handlers connect, disconnect and start or stop the device.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Utils;
using System.IO;
namespace _3D_ToF_Client
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form,InterfaceObserver
    {
        #region  事件相应程序
        /// <summary>
        /// Runs on the UI thread, posted by newEventHandler, so it is the one place in this code
        /// that touches controls for device events. Each data case records the packet kind in
        /// current_rid and sets isRoiEnable to match. It also copies the numbers that
        /// timer_updateUI_Tick later shows into the DistAvg, AmpAvg, AmpWhole, SatCount, DistMax
        /// and DistMin fields.
        /// </summary>
        private void updateUI(object[] args)//UI的更新，不影响使用
        {
            byte id = 0;
            // args[0] is the tag chosen in newEventHandler. A tag with no matching case, including
            // a null left when no tag was set, changes nothing.
            string arg = (string)args[0];//读取第一个参数
            switch (arg)
            {
                case "Connected"://“链接”至设备
                    {
                        系统错误ToolStripMenuItem.Visible = false;
                        // If connection setup reports false, the method returns before label_heart
                        // is hidden.
                        if (ConnectInitAndUpdataUI(args) == false)
                        {
                            return;
                        }
                        label_heart.Visible = false;
                        break;
                    }
                case "Disconnected":
                    {
                        // Clearing isStart re-enables the connect menu and disables disconnect and
                        // start, since those handlers test it. The keep-alive timer is stopped
                        // because no device is left to answer.
                        isStart = false;
                        系统错误ToolStripMenuItem.Visible = false;
                        ConnectStatusToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_DISCONNECT");
                        开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                        开始ToolStripMenuItem.BackColor = Color.Lime;
                        timer_keepAlive.Stop();
                        timer_keepAlive.Enabled = false;
                        label_heart.Visible = false;
                        break;
                    }
                case "SimpleRoiData":
                    {
                        系统错误ToolStripMenuItem.Visible = false;
                        isRoiEnable = true;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET;
                        HE201DeviceClass.SimpleROIDataTypeDef[] SimpleRoiData;//定义一个Roi数据结构体
                        SimpleRoiData = (HE201DeviceClass.SimpleROIDataTypeDef[])args[1];

                        #region 将距离数据转为伪彩色图像并显示到界面
                        // SimpleROI packets carry only per-ROI statistics, so the distance image
                        // is a gray bitmap built from a new all-zero width*height buffer.
                        DistanceBitmap = util.ToGrayBitmap(new byte[width * height], width, height);
                        #endregion
                        #region 将ROI数据存入Buffer

                        // The packet's id is used directly as the second RoiBuffer index, under
                        // the current ROI group, so ids must lie within the buffer's second
                        // dimension. An entry overwrites whatever an earlier packet left for the
                        // same group and id.
                        for (int i = 0; i < SimpleRoiData.Length; i++)
                        {
                            id = SimpleRoiData[i].id;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].RoiIDEnable = true;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].RoiId = id;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpAvg = SimpleRoiData[i].amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpValid = SimpleRoiData[i].valid_amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistAvg = SimpleRoiData[i].distance_average;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMax = SimpleRoiData[i].distance_max;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMin = SimpleRoiData[i].distance_min;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].SatCount = SimpleRoiData[i].saturation_count;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AlarmStat = SimpleRoiData[i].threshold_state;
                            // Only the ROI under the mouse in DistanceView feeds the text boxes.
                            // If no packet entry matches that id, the fields keep their previous
                            // values.
                            if (id == DistanceView.MouseMoveRoiID)
                            {
                                DistAvg = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistAvg;
                                // AmpAvg is loaded from the valid-amplitude average and AmpWhole
                                // from the ROI's overall amplitude average, the same pairing the
                                // depth cases use.
                                AmpAvg = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpValid;
                                AmpWhole = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpAvg;
                                SatCount = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].SatCount;
                                DistMax = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMax;
                                DistMin = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMin;
                            }
                        }

                        #endregion  
                        break;
                    }
                case "FullRoiData"://当接小盒设备传来的数据被确定为Roi数据时
                    {
                        isRoiEnable = true;
                        系统错误ToolStripMenuItem.Visible = false;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_ROI_PACKET;
                        ushort[] otherData;
                        HE201DeviceClass.ROIDataTypeDef[] FullRoiData;//定义一个Roi数据结构体
                        // The slot layout here must match newEventHandler: [1] is the ushort
                        // array, [2] the bitmap made by FullRoiDataToBmp, and [3] the ROI array.
                        FullRoiData = (HE201DeviceClass.ROIDataTypeDef[])args[3];
                        #region 将距离数据转为伪彩色图像并显示到界面
                        otherData = (ushort[])args[1];
                        DistanceBitmap = (Bitmap)args[2];
                        #endregion
                        #region 将ROI数据存入全局变量，以便于绘制显示ROI的相关信息和报表
                        // The whole ROI array is kept in the SharedObjects singleton, where other
                        // views can read it for drawing ROI details and reports.
                        SharedObjects.getInstance().FullRoiData = FullRoiData;
                        #region 将ROI数据存入Buffer    
                        for (int i = 0; i < FullRoiData.Length; i++)
                        {
                            id = FullRoiData[i].id; 
                            // Unlike the simple case, full packets also carry each ROI's rectangle
                            // and pixel count, and these are stored with the statistics.
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].PixelNumber = FullRoiData[i].pixel_number;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].RoiIDEnable = true;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].startPosition_x = FullRoiData[i].left_top_x;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].startPosition_y = FullRoiData[i].left_top_y;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].endPosition_x = FullRoiData[i].right_bottom_x;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].endPosition_y = FullRoiData[i].right_bottom_y;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpAvg = FullRoiData[i].amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpValid = FullRoiData[i].valid_amplitude;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistAvg = FullRoiData[i].distance_average;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMax = FullRoiData[i].distance_max;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMin = FullRoiData[i].distance_min;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].SatCount = FullRoiData[i].saturation_count;
                            g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AlarmStat = (byte)FullRoiData[i].threshold_state;


                            if (id == DistanceView.MouseMoveRoiID)
                            {
                                DistAvg = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistAvg;
                                AmpAvg = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpValid;
                                AmpWhole = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].AmpAvg;
                                SatCount = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].SatCount;
                                DistMax = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMax;
                                DistMin = g_params.RoiBuffer[g_params.CurrentROIGroupID, id].DistMin;
                            }
                        }
                        #endregion
                        #endregion
                        break;
                    }
                case "DepthData":
                    {
                        系统错误ToolStripMenuItem.Visible = false;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET;
                        #region 将“小盒”传来的数据定义后显示，详细见结构体
                        isRoiEnable = false;
                        // Depth frames do not use ROIs, so the ROI flag is cleared and obstacle_id
                        // goes back to 0.
                        obstacle_id = 0;
                        HE201DeviceClass.DepthDataTypeDef DepthData = new HE201DeviceClass.DepthDataTypeDef();
                        DepthData = (HE201DeviceClass.DepthDataTypeDef)args[1];
                        #endregion
                        SharedObjects.getInstance().DepthData = DepthData;
                        // args[2] is either the list from GetObstacleDistance or the one-element
                        // default that newEventHandler allocates when obstacle detection is off.
                        obstacleDatas = (ObstacleDataTypedef[])args[2];
                        DistAvg = DepthData.distance_average;
                        AmpAvg = DepthData.amplitude_average;
                        AmpWhole = DepthData.amplitude_average_whole;
                        SatCount = DepthData.saturation_count;
                        DistMax = DepthData.distance_max;
                        DistMin = DepthData.distance_min;
                        break;
                    }
                case "SimpleDepthData":
                    {
                        isRoiEnable = false;
                        系统错误ToolStripMenuItem.Visible = false;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET;
                        HE201DeviceClass.DepthDataTypeDef DepthData = new HE201DeviceClass.DepthDataTypeDef();
                        DepthData = (HE201DeviceClass.DepthDataTypeDef)args[1];
                        DistAvg = DepthData.distance_average;
                        AmpAvg = DepthData.amplitude_average;
                        AmpWhole = DepthData.amplitude_average_whole;
                        SatCount = DepthData.saturation_count;
                        DistMax = DepthData.distance_max;
                        DistMin = DepthData.distance_min;
                        // The bitmap in args[2] is the one newEventHandler rendered from an
                        // all-zero frame.
                        DistanceBitmap = (Bitmap)args[2];
                        break;
                    }
                case "AmplitudeData":
                    {
                        系统错误ToolStripMenuItem.Visible = false;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_AMPLITUDE;
                        isRoiEnable = false;
                        HE201DeviceClass.AmplitudeDataTypeDef AmplitudeData = new HE201DeviceClass.AmplitudeDataTypeDef();
                        AmplitudeData = (HE201DeviceClass.AmplitudeDataTypeDef)args[1];
                        DistanceBitmap = (Bitmap)args[2];
                        // The ushort array holds average, maximum and minimum amplitude, in that
                        // order. They go into the distance fields, so the distance text boxes show
                        // amplitude statistics while this mode runs.
                        ushort[] data = (ushort[])args[3];
                        DistAvg = data[0];
                        DistMax = data[1];
                        DistMin = data[2];
                        break;
                    }
                case "Grayscale":
                    {
                        系统错误ToolStripMenuItem.Visible = false;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_GRAYSCALE;
                        isRoiEnable = false;
                        DistanceBitmap = (Bitmap)args[1];
                        break;
                    }
                case "System error":
                    {
                        系统错误ToolStripMenuItem.Visible = true;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SYSTEM_ERROR;
                        // On a device error the device is put back into MinOfRunModeType and the
                        // start button is reset. The next start click then begins a new run. The
                        // error code is appended to the localized label.
                        HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType); 
                        isStartFlag = false;
                        开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                        开始ToolStripMenuItem.BackColor = Color.Lime;
                        // args[1] comes straight from e.data as an object, so the unboxing cast
                        // succeeds only if the device boxed a byte.
                        byte data = (byte)args[1];
                        系统错误ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_SYSTEM_ERROE") + data.ToString();
                        break;
                    }
                case "Init error":                    
                    {
                        系统错误ToolStripMenuItem.Visible = true;
                        current_rid = HE201DeviceClass.SpecialRIDTypeDef.RID_SYSTEM_ERROR;
                        HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                        isStartFlag = false;
                        开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                        开始ToolStripMenuItem.BackColor = Color.Lime;
                        byte data_err = (byte)args[1];
                        // Same shutdown as a system error, but the label uses fixed text and the
                        // code from args[1].
                        系统错误ToolStripMenuItem.Text = "硬件初始化失败：" + data_err.ToString();
                        break;
                    }
                case "Keep Alive":
                    {
                        // Only sets isKeepAlive; the heartbeat payload in args[1] is not read
                        // here.
                        isKeepAlive = true;
                        break;
                    }
            }
        }//负责更新UI
        #endregion
        #region fps计算
        /// <summary>
        /// Average frame rate over at least one second. FrameRateCnt counts frames since last_time,
        /// and the counter and start time reset only when the window passes 1000 ms. Called from
        /// timer_updateUI_Tick, so fps changes at most once per tick after the window closes.
        /// </summary>
        void fps_cal()//经验算 
        {
            DateTime curren_time = DateTime.Now;
            TimeSpan ts_span = curren_time.Subtract(last_time);
            if (ts_span.TotalMilliseconds > 1000)
            {
                // Example: 45 frames counted over 1500 ms gives 45 / 1.5 = 30 fps.
                fps = FrameRateCnt / (ts_span.TotalMilliseconds / 1000);
                FrameRateCnt = 0;
                last_time = curren_time;
            }

        }
        #endregion 

        #region ROI数据转伪彩色图像
        /// <summary>
        /// Builds a full width-by-height distance frame from ROI packets. distance gets the raw
        /// values. displayDistance gets the same values, except that pixels flagged by the
        /// minimum-distance test are replaced with a marker. Pixels covered by no ROI stay 0 in
        /// both. OtherData is returned as a new 10-element array.
        /// </summary>
        private Bitmap FullRoiDataToBmp(HE201DeviceClass.ROIDataTypeDef[] FullRoiData, out int[] distance, out ushort[] OtherData)
        {
            int index = 0;
            distance = new int[SharedObjects.FRAMESIZE];
            int[] displayDistance = new int[SharedObjects.FRAMESIZE];
            OtherData = new ushort[10];
            for (int i = 0; i < FullRoiData.Length; i++)
            {
                // Each ROI's distance array lists its rectangle row by row, with both corners
                // inclusive, so index restarts at 0 for every ROI. Example: an ROI from (10,20) to
                // (12,21) is 3 by 2, so its six values map to indices 0 to 5, and pixel (11,21) is
                // index 4.
                index = 0;
                for (int y = FullRoiData[i].left_top_y; y <= FullRoiData[i].right_bottom_y; y++)
                {
                    for (int x = FullRoiData[i].left_top_x; x <= FullRoiData[i].right_bottom_x; x++)
                    {
                        // A frame is row-major, so pixel (x,y) is at y*width+x. If ROIs overlap,
                        // the later ROI in the array wins.
                        distance[y * width + x] = FullRoiData[i].distance[index];
                        displayDistance[y * width + x] = FullRoiData[i].distance[index];
                        // The marker is applied only once the ROI's count of near pixels reaches
                        // its pixel-number threshold. Then every pixel of that ROI below
                        // dist_min_threshold gets the marker in the display copy only; distance
                        // keeps the real value.
                        if (FullRoiData[i].dist_min_count >= FullRoiData[i].dist_min_pix_num_threshold)
                        {
                            if (FullRoiData[i].distance[index] < FullRoiData[i].dist_min_threshold)
                            {
                                displayDistance[y * width + x] = 65531;//低于最小距离阈值的点
                            }
                        }
                        index++;
                    }
                }
            }
            // The bitmap comes from the display copy, so the markers show up in the image but not
            // in the returned distances.
            return util.ToBMPmap(displayDistance, width, height);
        }
        #endregion


        /// <summary>
        /// InterfaceObserver接口实现，属于观察者模式的观察者中的新消息处理方法
        /// BeginInvoke(new updateUIHandler(updateUI),new object[] { args }),
        /// BeginInvoke为UI的异步调用
        /// </summary>
        public void newEventHandler(ISubjectEventArgs e)//这是属于观察者模式的部分
        {
            // Slot 0 is the tag updateUI switches on, and slots 1 to 3 hold payloads that depend
            // on the tag. Slots a case does not fill stay null.
            object[] args = new object[4];
            Bitmap bitmap;
            updateUIHandler update_handler = new updateUIHandler(updateUI);//创建一个update_handler实例
            if (e.e_type == ISubjectEvent.ISubject_Event_DevDisconnect)
            {
                args[0] = "Disconnected";
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DevConnect)
            {
                args[0] = "Connected";
                args[1] = HE201.getTransportType();
                args[2] = HE201.getDeviceType();
                #region 取得小盒内的固件以及下位机的版本
                AbstractDeviceClass.version_t version;
                version = new AbstractDeviceClass.version_t();
                HE201.getDeviceVersion(ref version);
                // Version text is year-month-day, two spaces, then "V" major.minor and " Rev:"
                // with the revision number.
                args[3] = version.year + "-" + version.month + "-" + version.day
                    + "  V" + version.major + "." + version.minor + " Rev:" + version.rev;

                #endregion
            }
            else if (e.e_type == ISubjectEvent.ISubject_Event_DataRecvd)
            {
                // e.RID is cast to the packet enum. An RID with no case leaves args[0] null, and
                // updateUI then ignores the posted call.
                switch ((HE201DeviceClass.SpecialRIDTypeDef)e.RID)//RID是数据包格式种类
                {
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET:
                        {
                            args[0] = "SimpleRoiData";
                            // Distance is reallocated as an all-zero frame for each simple ROI
                            // packet, so later readers of Distance do not see the previous frame's
                            // values.
                            Distance = new int[SharedObjects.FRAMESIZE];
                            HE201DeviceClass.SimpleROIDataTypeDef[] SimpleRoiData = (HE201DeviceClass.SimpleROIDataTypeDef[])e.data;
                            args[1] = SimpleRoiData;
                            // Every packet that counts as a displayed frame increments
                            // FrameRateCnt, which fps_cal turns into a rate.
                            FrameRateCnt++;
                            #region 将ROI数据写入文件,用于后处理
                            if (isRecording)
                            {
                                #region RecoderHead
                                // util.HeaderProcessed makes sure the column header is written
                                // only once per recording. Whatever starts a new recording has to
                                // reset it to false.
                                if (util.HeaderProcessed == false)
                                {
                                    util.HeaderProcessed = true;
                                    string hdr_str = "";
                                    hdr_str = "SimpleRoiData Recording Data";
                                    hdr_str += "\nRoiGroupID,RoiID,AmplitudeAverage,ValidAmplitude,DistanceAverage,DistanceMax,DistanceMin,SaturationCount,ThresholdStat,DistanceMaxX,DistanceMaxY,DistanceMinX,DistanceMinY,FrameCount,Fps";
                                    WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);
                                }
                                #endregion
                                WriteDataToFile(SimpleRoiData, RecordingDataType.SIMPLE_ROI_DATA, null);
                            }
                            #endregion
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_ROI_PACKET://收到小盒传回的roi完整数据包载的数据
                        {
                            args[0] = "FullRoiData";
                            HE201DeviceClass.ROIDataTypeDef[] FullRoiData;//定义一个Roi数据结构体
                            FullRoiData = (HE201DeviceClass.ROIDataTypeDef[])e.data;
                            FrameRateCnt++;
                            #region 将roi的数据转为伪彩色图像并显示
                            ushort[] otherData = new ushort[10];
                            // FullRoiDataToBmp replaces the Distance field through its out
                            // parameter with the raw assembled frame. Point-cloud rendering and
                            // recording below use that frame.
                            bitmap = FullRoiDataToBmp(FullRoiData, out Distance, out otherData);
                            #endregion

                            #region 将单帧数据（160*120）组成二维数组，再转化为点云信息，并用RendingPointCloudElem类，绘制出点云
                            if (isPointCloudView)
                            {
                                // The point cloud uses the raw distances, not the display copy
                                // with markers.
                                pointClouds = util.toXYZ(Distance, width, height);
                                rendingPointCloudObj.updatePointClouds(pointClouds, width, height);
                            }
                            #endregion
                            args[1] = otherData;
                            args[2] = bitmap;
                            args[3] = FullRoiData;
                            #region 将单帧数据（160*120）组成三维数组写入txt,用于后处理
                            if (isRecording)
                            {
                                #region RecoderHead
                                if (util.HeaderProcessed == false)
                                {
                                    util.HeaderProcessed = true;
                                    string hdr_str = "";
                                    hdr_str = "FullRoiData Recording Data";
                                    hdr_str += "\nRoiGroupID,RoiID,LeftTopX,LeftTopY,RightBottomX,RightBottomY,PixelNumber,AmpAvg,ValidAmp,DistAvg,DistMax,DistMin,SatCnt,ThrStat,DistMaxX,DistMaxY,DistMinX,DistMinY,FrameCnt,Fps,DistMinThreshold,DistMinPixNumThr,DistMinCnt";

                                    WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);
                                }
                                #endregion

                                // Full ROI recording writes the ROI array plus the assembled
                                // distance frame.
                                WriteDataToFile(FullRoiData, RecordingDataType.FULL_ROI_DATA, Distance);

                            }
                            #endregion

                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_FULL_3D_PACKET:
                        {
                            HE201DeviceClass.DepthDataTypeDef DepthData;
                            DepthData = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            int[] distance = new int[SharedObjects.FRAMESIZE];
                            int distance_avg = 0;
                            ushort min = 0xFFFF;
                            int length = 0;
                            // Optical conversion is applied to the packet's distances before the
                            // optional edge-noise correction, and both run before any copy or
                            // filtering, so every later step sees the corrected values.
                            DepthData.distance = OpticalConvert(DepthData.distance);
                            // The shared average distance is taken from the packet before the
                            // moving-average step below can change distance_average.
                            SharedObjects.CurrentAverageDistance = DepthData.distance_average;
                            // Default obstacle output: one element with a full-frame pixel buffer.
                            // It is replaced only when isObstacle is set.
                            ObstacleDataTypedef[] obs = new ObstacleDataTypedef[1];
                            obs[0].PixelBuffer = new PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
                            PointCloudDataTypeDef point_cloud_data = new PointCloudDataTypeDef();
                            point_cloud_data.point_data = new PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];

                            if (g_params.EdgeDetectionEnable == true)
                            {
                                DepthData.distance = edgeNoiseCorrect(DepthData.distance, g_params.EdgeDetectionArgs);
                            }
                            // Each pixel goes into two arrays: the local distance, which later
                            // steps use for obstacles, point clouds and recording, and the
                            // Distance field, which the filters read.
                            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
                            {

                                distance[i] = DepthData.distance[i];
                                Distance[i] = DepthData.distance[i];
                                if (DepthData.distance[i] > 0 && DepthData.distance[i] < SharedObjects.LOW_AMPLITUDE) //根据有效值进行计算
                                {
                                    min = (DepthData.distance[i] < min) ? DepthData.distance[i] : min;
                                    distance_avg += DepthData.distance[i];
                                    length++;
                                }
                            }
                            length = (length == 0) ? 1 : length;
                            // With filtering on, Distance first goes through a moving average over
                            // DistanceSmoothAverageNumber frames. The smoothed frames are then
                            // collected into MedianFilterBuff, and only every
                            // DistanceMedianNumber-th packet yields a median frame and a posted
                            // update.
                            if (SharedObjects.DistanceFilterEnbale)//平均滤波和中值滤波
                            {
                                DistanceView.updateFilterDistance(MovingAverageFilterBuff, Distance);
                                DistanceView.updateFilterDistance(AverageBuff, DepthData.distance_average);
                                Distance = DistanceView.DistanceAverageFilter(MovingAverageFilterBuff, SharedObjects.DistanceSmoothAverageNumber);//读入距离信息
                                // Each smoothed frame takes slot FilterCount of MedianFilterBuff,
                                // one FRAMESIZE block per slot. For FilterCount 2 the copy starts
                                // at 2*FRAMESIZE.
                                Array.Copy(Distance, 0, MedianFilterBuff, FilterCount * SharedObjects.FRAMESIZE, SharedObjects.FRAMESIZE);
                                FilterCount++;
                                // Example with DistanceMedianNumber 3: packets one and two fill
                                // slots 0 and 1 and post nothing. Packet three fills slot 2,
                                // triggers the median, resets the count and posts "DepthData".
                                // FrameRateCnt is also counted only here, so fps shows the
                                // filtered output rate.
                                if (FilterCount == SharedObjects.DistanceMedianNumber)
                                {
                                    FilterCount = 0;
                                    Distance = DistanceView.DistanceMedianFilter(MedianFilterBuff, SharedObjects.DistanceMedianNumber);
                                    FrameRateCnt++;
                                    // The packet's distance_average is overwritten with the mean
                                    // of the first three AverageBuff entries, integer-divided and
                                    // stored as ushort.
                                    DepthData.distance_average = (ushort)((AverageBuff[0] + AverageBuff[1] + AverageBuff[2]) / 3);
                                    // The steps below take the local distance array, which holds
                                    // this packet's unfiltered frame. The filtered frame stays in
                                    // Distance and is passed only as the extra recording argument.
                                    if (isObstacle)
                                    {
                                        // GetObstacleDistance returns the frame to use from here
                                        // on and, through out, the obstacle list. Its length is
                                        // what the obstacle text box shows.
                                        distance = GetObstacleDistance(distance, out obs);
                                        obstacle_number = obs.Length;
                                    }
                                    if (isPointCloudConvert)//转点云
                                    {
                                        // Conversion fills point_cloud_data from the distance
                                        // frame. The optional rotation and translation are applied
                                        // before obstacles are mapped onto the points, so obstacle
                                        // points use the moved coordinates.
                                        DistanceToPointCloud(out point_cloud_data, distance);
                                        if (isMovePointCloudXYZ)
                                        {
                                            point_cloud_data = PointCloudRotateAndMove(point_cloud_data);
                                        }
                                        if (isObstacle)
                                        {
                                            obs = ObstacleDatasConvertPointCloud(obs, point_cloud_data);
                                        }
                                    }
                                    if (isPointCloudView)
                                    {
                                        pointClouds = util.toXYZ(distance, width, height);
                                        rendingPointCloudObj.updatePointClouds(pointClouds, width, height);
                                    }
                                    #region 从点数据到txt的转换
                                    if (isRecording)
                                    {
                                        #region RecoderHead
                                        if (util.HeaderProcessed == false)
                                        {
                                            util.HeaderProcessed = true;
                                            string hdr_str = "";
                                            if (isRecordingPlyData == true)
                                            {
                                                // PLY mode writes a fixed ASCII header once, before
                                                // the single snapshot frame below.
                                                hdr_str = "ply\nformat ascii 1.0\nelement vertex 9600\nproperty float x\nproperty float y\nproperty float z\nproperty uint8 red\nproperty uint8 green\nproperty uint8 blue\nelement face 0\nproperty list uint8 int32 vertex_index\nend_header\n";
                                                WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);

                                            }
                                            else if(isRecDepthData == true)
                                            {
                                                hdr_str = "DepthData Recording Data";
                                                
                                                hdr_str += "\nDistAvg,DistMedium,DistMin,AmpAvg,AmpAvgWhole,AmpLowCnt,SatCnt,FrameCnt,Fps,Temperature,DistMinThreshold,DistMinPixNumThr,DistMinCnt";
                                                WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);
                                            }
                                        }
                                        #endregion

                                        if (isRecordingPlyData == true)
                                        {
                                            WriteDataToFile(distance, RecordingDataType.POINT_CLOUD_DATA_PLY, Distance);
                                            // A PLY capture records exactly one frame: both flags
                                            // are cleared right after it, so the next packet
                                            // records nothing.
                                            isRecordingPlyData = false;
                                            isRecording = false;
                                        }
                                        else if (isRecDepthData == false)
                                        {                                            
                                            // Each point cloud frame goes to its own file, named
                                            // with the base path plus a timestamp to the millisecond.
                                            util.wHandle = new StreamWriter(Utils.Util.getInstance().FileNamePath + DateTime.Now.ToString("MMddHHmmssfff"));                                            
                                            WriteDataToFile(distance, RecordingDataType.POINT_CLOUD_DATA, Distance);
                                            util.wHandle.Close();
                                        }
                                        else
                                        {
                                            WriteDataToFile(DepthData, RecordingDataType.DEPTH_DATA, null);
                                        }
                                    }
                                    #endregion
                                    // args is filled only when a median frame is produced. Other
                                    // packets in the filtered path post an update whose null tag
                                    // updateUI ignores.
                                    args[0] = "DepthData";
                                    args[1] = DepthData;
                                    args[2] = obs;
                                    args[3] = point_cloud_data;
                                }
                            }
                            else
                            {
                                FrameRateCnt++;
                                if (isObstacle)
                                {
                                    distance = GetObstacleDistance(distance, out obs);
                                    obstacle_number = obs.Length;
                                }
                                if (isPointCloudConvert)//转点云
                                {
                                    DistanceToPointCloud(out point_cloud_data, distance);
                                    if (isMovePointCloudXYZ)
                                    {
                                        point_cloud_data = PointCloudRotateAndMove(point_cloud_data);
                                    }
                                    if (isObstacle)
                                    {
                                        obs = ObstacleDatasConvertPointCloud(obs, point_cloud_data);
                                    }
                                }
                                if (isPointCloudView)
                                {
                                    // When MultipleCameras.isConverFlag is set, the view is built
                                    // from the converted point cloud rather than from raw
                                    // distances. If conversion was off, point_cloud_data still
                                    // holds the default points allocated above.
                                    if (MultipleCameras.isConverFlag == false)
                                    {
                                        pointClouds = util.toXYZ(distance, width, height);
                                    }
                                    else
                                    {
                                        pointCloudDataToXYZ(pointClouds, point_cloud_data);
                                    }
                                    rendingPointCloudObj.updatePointClouds(pointClouds, width, height);
                                }
                                #region 将单帧数据（160*120）组成二维数组，再转化为点云信息，然后输出到txt文件中
                                if (isRecording)
                                {
                                    #region RecoderHead
                                    if (util.HeaderProcessed == false)
                                    {
                                        util.HeaderProcessed = true;
                                        string hdr_str = "";
                                        if (isRecordingPlyData == true)
                                        {
                                            hdr_str = "ply\nformat ascii 1.0\nelement vertex 9600\nproperty float x\nproperty float y\nproperty float z\nproperty uint8 red\nproperty uint8 green\nproperty uint8 blue\nelement face 0\nproperty list uint8 int32 vertex_index\nend_header\n";
                                            WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);

                                        }
                                        else if(isRecDepthData == true)
                                        {
                                            hdr_str = "DepthData Recording Data";
                                            
                                            hdr_str += "\nDistAvg,DistMedium,DistMin,AmpAvg,AmpAvgWhole,AmpLowCnt,SatCnt,FrameCnt,Fps,Temperature,DistMinThreshold,DistMinPixNumThr,DistMinCnt";
                                            WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);
                                        }
                                    }
                                    #endregion

                                    if (isRecordingPlyData == true)
                                    {
                                        WriteDataToFile(distance, RecordingDataType.POINT_CLOUD_DATA_PLY, Distance);
                                        isRecordingPlyData = false;
                                        isRecording = false;
                                    }
                                    else if (isRecDepthData == false)
                                    {
                                        string filepath = Utils.Util.getInstance().FileNamePath;

                                        // The timestamp goes in before the extension. For example,
                                        // "rec.txt" becomes "rec0312161530250.txt". The path must
                                        // contain a '.', because LastIndexOf returns -1 without
                                        // one and Substring then throws.
                                        string filepath_timestamp = filepath.Substring(0, filepath.LastIndexOf(".")) + DateTime.Now.ToString("MMddHHmmssfff") + System.IO.Path.GetExtension(filepath);
                                        util.wHandle = new StreamWriter(filepath_timestamp);
                                        WriteDataToFile(distance, RecordingDataType.POINT_CLOUD_DATA, Distance);
                                        util.wHandle.Close();
                                    }
                                    else
                                    {
                                        WriteDataToFile(DepthData, RecordingDataType.DEPTH_DATA, null);
                                    }
                                }
                                #endregion
                                args[0] = "DepthData";
                                args[1] = DepthData;
                                args[2] = obs;
                                args[3] = point_cloud_data;
                            }
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET:
                        {
                            args[0] = "SimpleDepthData";
                            HE201DeviceClass.DepthDataTypeDef DepthData;
                            DepthData = (HE201DeviceClass.DepthDataTypeDef)e.data;
                            FrameRateCnt++;
                            Distance = new int[width * height];
                            // This packet's bitmap is rendered from the newly allocated all-zero
                            // Distance, not from the packet's data.
                            bitmap = util.ToBMPmap(Distance, width, height);
                            args[1] = DepthData;
                            args[2] = bitmap;
                            if (isRecording)
                            {
                                #region RecoderHead
                                if (util.HeaderProcessed == false)
                                {
                                    util.HeaderProcessed = true;
                                    string hdr_str = "";
                                    hdr_str = "Simple DepthData Recording Data";
                                    hdr_str += "\nDistAvg,DistMedium,DistMin,AmpAvg,AmpAvgWhole,AmpLowCnt,SatCnt,FrameCnt,Fps,Temperature,DistMinThreshold,DistMinPixNumThr,DistMinCnt";
                                    WriteDataToFile(hdr_str, RecordingDataType.HEAD_INFO, null);
                                }
                                #endregion
                                WriteDataToFile(DepthData, RecordingDataType.SIMPLE_DEPTH_DATA, null);
                            }
                            break;
                        }
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_AMPLITUDE:
                        {
                            args[0] = "AmplitudeData";
                            ushort[] data = new ushort[3];
                            int AmpMax = 0;
                            // AmpMin starts above any ushort amplitude, so the first pixel sets it.
                            int AmpMin = ushort.MaxValue;
                            int AmpAverage = 0;
                            HE201DeviceClass.AmplitudeDataTypeDef AmplitudeData = (HE201DeviceClass.AmplitudeDataTypeDef)e.data;
                            FrameRateCnt++;
                            for (int i = 0; i < SharedObjects.FRAMESIZE; i++)
                            {
                                // Amplitudes are written into the Distance field so the same
                                // ToBMPmap call can render them as an image.
                                Distance[i] = AmplitudeData.amplitude[i];
                                AmpAverage += AmplitudeData.amplitude[i];
                                AmpMax = (AmpMax > AmplitudeData.amplitude[i]) ? AmpMax : AmplitudeData.amplitude[i];
                                AmpMin = (AmpMin < AmplitudeData.amplitude[i]) ? AmpMin : AmplitudeData.amplitude[i];
                            }
                            // The mean is an integer division of the summed amplitudes by
                            // FRAMESIZE. Example: if every pixel is 200, the mean is 200, and the
                            // maximum and minimum are both 200.
                            data[0] = (ushort)(AmpAverage / SharedObjects.FRAMESIZE);
                            data[1] = (ushort)(AmpMax);
                            data[2] = (ushort)AmpMin;
                            bitmap = util.ToBMPmap(Distance, width, height);
                            args[1] = AmplitudeData;
                            args[2] = bitmap;
                            args[3] = data;
                            break;
                        }
                    // Error and heartbeat packets pass e.data through unchanged. updateUI unboxes
                    // it as a byte for the two error cases.
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_SYSTEM_ERROR:
                        args[0] = "System error";
                        args[1] = e.data;
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_INIT_ERROR:
                        args[0] = "Init error";
                        args[1] = e.data;
                        break;
                    case HE201DeviceClass.SpecialRIDTypeDef.RID_HEART_BEAT:                        
                        args[0] = "Keep Alive";
                        args[1] = e.data;
                        break;

                }

            }

            // BeginInvoke needs a window handle, so events that arrive before the form's handle
            // exists, or after it is gone, are dropped instead of posted.
            if (this.IsHandleCreated == true)
            {
                // BeginInvoke queues updateUI on the UI thread and returns at once, so the device
                // thread never waits for drawing. args is wrapped in an outer array so it reaches
                // updateUI as a single object[] parameter.
                this.BeginInvoke(update_handler, new object[] { args });//UI的异步调用
            }
        }
        #region  距离点数据转点云数据
        /// <summary>
        /// Copies converted points into the renderer's [x, y, component] array. point_data is
        /// row-major, so index = i*width + j. x and y are divided by 15 and z is copied unscaled.
        /// </summary>
        void pointCloudDataToXYZ(float[, ,] pointClouds, MainForm.PointCloudDataTypeDef point_cloud_data)
        {
            int index = 0;
            for (int i = 0; i < SharedObjects.height; i++)
            {
                for (int j = 0; j < SharedObjects.width; j++)
                {
                    // Example: with width 160, pixel column 5 of row 2 reads point_data[2*160+5] =
                    // point_data[325] into pointClouds[5,2,*].
                    pointClouds[j, i, 0] = (float)(point_cloud_data.point_data[index].x / 15f);
                    pointClouds[j, i, 1] = (float)(point_cloud_data.point_data[index].y / 15f);
                    pointClouds[j, i, 2] = (float)point_cloud_data.point_data[index].z;
                    index += 1;
                }
            }
        }
        #endregion
        #region 时间回调函数
        /// <summary>
        /// Per-tick display refresh. It reads fields that updateUI fills, so the text boxes can lag
        /// behind the latest packet by up to one tick.
        /// </summary>
        private void timer_updateUI_Tick(object sender, EventArgs e)//50ms,UI显示辅助
        {
            if (isColorDebugEnable == true)
            {
                numericUpDown4.Value = trackBar1.Value;
                // trackBar2 is read inverted, as Maximum minus Value, so moving it toward its
                // minimum raises the number shown.
                numericUpDown5.Value = trackBar2.Maximum - trackBar2.Value;
                // The larger of the two bar readings becomes the range maximum and the smaller the
                // minimum, so the bars may cross without producing an inverted range. Example:
                // trackBar2 Maximum 5000 and Value 1000 gives 4000; with trackBar1 at 500, the max
                // is 4000 and the min is 500.
                SharedObjects.DistMaxRange = (trackBar2.Maximum - trackBar2.Value > trackBar1.Value) ? (trackBar2.Maximum - trackBar2.Value) : (trackBar1.Value);
                SharedObjects.DistMinRange = (trackBar2.Maximum - trackBar2.Value > trackBar1.Value) ? (trackBar1.Value) : (trackBar2.Maximum - trackBar2.Value);
            }
            textBox_dist.Text = DistAvg.ToString();
            textBox_Sat.Text = SatCount.ToString();
            textBox2.Text = DistMin.ToString();
            textBox_obstale.Text = obstacle_number.ToString();
            // fps is recomputed before it is shown, so the box shows the latest finished
            // one-second window.
            fps_cal();
            textBox1.Text = fps.ToString("F4");
            //实时显示fps
            if (!isPlotChartView) checkBox1.Checked = false;
            if (!isDistanceView) checkBox2.Checked = false;
            if (!isObstacle) checkBox4.Checked = false;
        }
        #endregion
        #region 连接和断开连接
        private void 连接ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The connect dialog opens only while not started. connect.getInstance returns the
            // dialog shown here, and the result of the modal call is not acted on.
            if (!isStart)
            {
                connect connectForm = connect.getInstance();
                connectForm.StartPosition = FormStartPosition.CenterParent;
                DialogResult dr = connectForm.ShowDialog();
            }//连接
        }

        private void 断开连接ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The device is switched to MinOfRunModeType before disconnect so it is no longer
            // streaming when the link drops. isStart is cleared last.
            if (isStart)
            {
                isStartFlag = false;
                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                开始ToolStripMenuItem.BackColor = Color.Lime;
                g_params.deviceObj.disconnect();
                isStart = false;
            }//断开
        }
        #endregion

        /// <summary>
        /// Toggles streaming. When not connected it only shows a message. Otherwise isStartFlag
        /// decides whether this click starts continuous mode or returns the device to
        /// MinOfRunModeType.
        /// </summary>
        private void start_Click(object sender, EventArgs e)
        {
            if (!isStart)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"),
                    g_params.getLocalizationString("KEY_MAIN_TIP"),
                    MessageBoxButtons.OKCancel);
            }//没连接相机，开始按钮失效
            else
            {
                bool Ret = true;
                if (!isStartFlag)
                {
                    开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_STOP");
                    开始ToolStripMenuItem.BackColor = Color.Red;
                    // The packet type has to be chosen before continuous mode starts, because it
                    // decides which RID packets the device sends: full packets lead to the full
                    // ROI or full 3D paths, simple ones to the simple paths.
                    if (SharedObjects.FullPacketType)
                    {//存储完整的数据包
                        HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL);
                    }
                    else
                    {//不存储完整的数据包，只储存ROI数据
                        HE201.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE);
                    }
                    Ret = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS);//按键“开始”的功能函数，功能是持续地模式工作
                    isStartFlag = true;
                }
                else
                {
                    isStartFlag = false;
                    Ret = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                    开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                    开始ToolStripMenuItem.BackColor = Color.Lime;
                }
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Passes the form to asc.controlAutoSize on every size change.
            asc.controlAutoSize(this);
        }
    }
}
