/*
 * Shows up to four obstacles reported by the depth sensor and runs a simple box-shaped intrusion
 * check on them. The form registers itself as an observer of the shared device, and
 * newEventHandler turns each device event into a command array. That array is posted to the UI
 * thread, where updateUI filters the obstacle list into FilterObstacleData and optionally runs
 * ObstacleAvoidanceProcess. Two timers then read that shared static state: one refreshes the text
 * boxes and alarm colour, and the other prints the alarm range and the recorded alarm pixels.
 * Every setting lives in static fields written by the numeric controls, so all instances of the
 * form share one configuration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using factoryTools;
using Microsoft.VisualBasic.Devices;
using Utils;

using static Utils.ISubjectEvent;

namespace _3D_ToF_Client
{
    using static SharedObjects;
    using static MainForm;
    using static HE201DeviceClass;

    public partial class ObstacleForm : Form,InterfaceObserver
    {
        /// <summary>
        /// Set by FormClosing so that getInstance builds a new form on its next call instead of
        /// returning the closed one.
        /// </summary>
        public static bool isObstacleFromClose = false;
        private static ObstacleForm instance = null;
        private static object lock_obj = new object();

        /// <summary>
        /// Shared singleton from SharedObjects; it supplies the device object and the localization
        /// strings.
        /// </summary>
        private static SharedObjects g_params;
        private delegate void updateUIHandler(object[] args);
        private void updateUI(object[] args)
        {
            // Slot 0 always holds the command string; for event kinds newEventHandler does not
            // map, it is null and the switch falls to default.
            String cmd = (String)args[0];
            byte queueindex = 0;
            switch (cmd)
            {
                    
                    case "Connected":
                    {

                    }break;
                    case "Disconnected":
                    {
                        
                    }break;
                    case "SimpleRoiData":
                    {

                    }break;
                    case "FullRoiData":
                    {

                    }break;
                    case "DepthData":
                    {

                    // Slot 1 is MainForm.obstacleDatas, not data decoded from the event itself.
                    ObstacleDataTypedef[] obstacleDatas = (ObstacleDataTypedef[])args[1];
                        // 障碍物滤波
                        ObstacleFilter(obstacleDatas, out FilterObstacleData );
                    
                        /* 钻货架方案避障 */
                        if(obstacle_avoidance_flag)
                        {
                            // Runs on the freshly filtered array, so the alarm state reflects only
                            // the obstacles kept by ObstacleFilter for this frame.
                            ObstacleAvoidanceProcess(FilterObstacleData);
                        }
                        
                    }break;
                    case "SimpleDepthData":
                    {
                        
                    }break;
                    case "AmplitudeData":
                    {
                        
                    }break;
                default:break;
            }
        }

        private HE201DeviceClass HE201 = null;

        /// <summary>
        /// Called by the device for connect, disconnect and data events, possibly off the UI
        /// thread. It only packs a four-slot array and defers all control work to updateUI through
        /// BeginInvoke.
        /// </summary>
        public void newEventHandler(Utils.ISubjectEventArgs e)
        {
            object[] args = new object[4];
            Bitmap bitmap = null;
            Byte[] image_bytes = null;
            int x = 0, y = 0;

            updateUIHandler uihandler = new updateUIHandler(updateUI);
            if (e.e_type == ISubject_Event_DevDisconnect)
            {
                args[0] = "Disconnected";
            }
            else if (e.e_type == ISubject_Event_DevConnect)
            {
                args[0] = "Connected";
            }
            else if (e.e_type == ISubject_Event_DataRecvd)
            {
                /* 根据rid判断数据类型 */
                switch ((SpecialRIDTypeDef)e.RID)
                {
                    case SpecialRIDTypeDef.RID_SIMPLE_ROI_PACKET:
                        {
                            args[0] = "SimpleRoiData";
                            SimpleROIDataTypeDef[] simpleRoiDatas = (SimpleROIDataTypeDef[])(e.data);
                            args[1] = simpleRoiDatas;
                            break;
                        }
                    case SpecialRIDTypeDef.RID_FULL_ROI_PACKET:
                        {
                            args[0] = "FullRoiData";
                            ROIDataTypeDef[] roiDatas = (ROIDataTypeDef[])(e.data);
                            ushort[] dis = new ushort[10];
                            int dataIdx = 0;
                            // A new full-frame buffer is allocated on every full ROI packet, so
                            // values from an earlier packet never carry over.
                            Distance = new int[SharedObjects.FRAMESIZE];
                            for (int k = 0; k < roiDatas.Length; k++)
                            {
                                dataIdx = 0;
                                // Each ROI's distance array is laid out row by row: for an ROI
                                // from (2,1) to (3,2), entries 0..3 land at width+2, width+3,
                                // 2*width+2 and 2*width+3.
                                for (int i = roiDatas[k].left_top_y; i <= roiDatas[k].right_bottom_y; i++)
                                {
                                    for (int j = roiDatas[k].left_top_x; j <= roiDatas[k].right_bottom_x; j++)
                                    {
                                        Distance[i * SharedObjects.width + j] = roiDatas[k].distance[dataIdx];
                                        ++dataIdx;
                                    }
                                }
                            }
                            args[1] = dis;
                            args[3] = roiDatas;
                            break;
                        }
                    case SpecialRIDTypeDef.RID_FULL_3D_PACKET:
                        {
                            args[0] = "DepthData";
                            DepthDataTypeDef dataIn = (DepthDataTypeDef)(e.data);

                            args[1] = MainForm.obstacleDatas;
                            break;
                        }
                    case SpecialRIDTypeDef.RID_SIMPLE_3D_PACKET:
                        {
                            break;
                        }
                    case SpecialRIDTypeDef.RID_AMPLITUDE:
                        {
                            break;
                        }
                    default: break;
                }
            }
            // Events that arrive before the window handle exists are dropped, because BeginInvoke
            // needs a handle to post to the UI thread.
            if (this.IsHandleCreated)
                this.BeginInvoke(uihandler, new object[] { args });
        }




        /// <summary>
        /// Wires new pack and unpack objects, each with its own CRC object, into the shared device
        /// before subscribing. Notifications are enabled last, so data can only arrive once the
        /// form is registered as an observer.
        /// </summary>
        public ObstacleForm()
        {
            InitializeComponent();
            g_params = SharedObjects.getInstance();
          
            HE201 = (HE201DeviceClass)g_params.deviceObj;
            HE201CommandClass cmdObject = HE201CommandClass.getInstance();
            Pack packObject = new Pack(4096 * 100);
            packObject.setCRCObj(new CRCClass());
            cmdObject.setPackObject(packObject);
            HE201.setCommandObject(cmdObject);
            Unpack unpackObject = new Unpack();
            unpackObject.setCRCObject(new CRCClass());
            HE201.setUnpackObj(unpackObject);
            HE201.addObserver(this, ISubject_Event_DevConnect |
                ISubject_Event_DataRecvd |
                ISubject_Event_DevDisconnect);

            SimpleTransportFactoryClass aa = new SimpleTransportFactoryClass();
            HE201.setEnableNotify(true);

            ObstacleFromInit();

        }

        /* ObstacleForm界面初始化 */
        private void ObstacleFromInit()
        {
            // These defaults must lie inside the Designer ranges of the controls (0–2000, 0–10000,
            // 1–4); assigning Value outside that range throws.
            ObstacleParamConfig.ValidNumber = 1;
            ObstacleParamConfig.ValidRangeMax = 6000;
            ObstacleParamConfig.ValidRangeMin = 0;

            // Setting Value raises the ValueChanged handlers, which write the same numbers back
            // into ObstacleParamConfig.
            numericUpDown_DistMin.Value = ObstacleParamConfig.ValidRangeMin;
            numericUpDown_DistMax.Value = ObstacleParamConfig.ValidRangeMax;
            numericUpDown_vaildNum.Value = ObstacleParamConfig.ValidNumber;

        }


        /// <summary>
        /// Double-checked lock on first creation. After a close, the instance is replaced without
        /// taking the lock.
        /// </summary>
        public static ObstacleForm getInstance()
        {
            if (instance == null)
            {
                lock (lock_obj)
                {
                    if (instance == null)
                        instance = new ObstacleForm();
                }
            }
            else
            {
                if (isObstacleFromClose)
                {
                    isObstacleFromClose = false;
                    instance = new ObstacleForm();
                }
            }
            return instance;
        }

        /* 初始化障碍物界面语言 */
        private void InitObstacleFormLangue()
        {
            // The language is switched first so that every getLocalizationString call below
            // resolves in the current language.
            g_params.changeLanguage(SharedObjects.Language);

            groupBox5.Text = g_params.getLocalizationString("KEY_VAILD_OBS_SETTINGS");
            label25.Text = g_params.getLocalizationString("KEY_MAIN_DIST_MIN");
            label26.Text = g_params.getLocalizationString("KEY_MAIN_DIST_MAX");
            label27.Text = g_params.getLocalizationString("KEY_VALID_NUMBER");

          


            // The four obstacle group boxes share the same six keys, so each block below repeats
            // them for its own labels.
            label12.Text = g_params.getLocalizationString("KEY_MAIN_LEFT_POINT");
            label11.Text = g_params.getLocalizationString("KEY_MAIN_RIGHT_POINT");
            label6.Text = g_params.getLocalizationString("KEY_MAIN_UPPER_POINT");
            label4.Text = g_params.getLocalizationString("KEY_MAIN_DOWN_POINT");
            label10.Text = g_params.getLocalizationString("KEY_MAIN_MIN_POINT");
            label9.Text = g_params.getLocalizationString("KEY_MAIN_AVG_VALUE");

            label1.Text = g_params.getLocalizationString("KEY_MAIN_LEFT_POINT");
            label2.Text = g_params.getLocalizationString("KEY_MAIN_RIGHT_POINT");
            label7.Text = g_params.getLocalizationString("KEY_MAIN_UPPER_POINT");
            label8.Text = g_params.getLocalizationString("KEY_MAIN_DOWN_POINT");
            label3.Text = g_params.getLocalizationString("KEY_MAIN_MIN_POINT");
            label5.Text = g_params.getLocalizationString("KEY_MAIN_AVG_VALUE");

            label13.Text = g_params.getLocalizationString("KEY_MAIN_LEFT_POINT");
            label14.Text = g_params.getLocalizationString("KEY_MAIN_RIGHT_POINT");
            label17.Text = g_params.getLocalizationString("KEY_MAIN_UPPER_POINT");
            label18.Text = g_params.getLocalizationString("KEY_MAIN_DOWN_POINT");
            label15.Text = g_params.getLocalizationString("KEY_MAIN_MIN_POINT");
            label16.Text = g_params.getLocalizationString("KEY_MAIN_AVG_VALUE");

            label19.Text = g_params.getLocalizationString("KEY_MAIN_LEFT_POINT");
            label20.Text = g_params.getLocalizationString("KEY_MAIN_RIGHT_POINT");
            label23.Text = g_params.getLocalizationString("KEY_MAIN_UPPER_POINT");
            label24.Text = g_params.getLocalizationString("KEY_MAIN_DOWN_POINT");
            label21.Text = g_params.getLocalizationString("KEY_MAIN_MIN_POINT");
            label22.Text = g_params.getLocalizationString("KEY_MAIN_AVG_VALUE");
        }

        private void ObstacleForm_Load(object sender, EventArgs e)
        {
            // The language is recorded here so that timer_UpdateUI_Tick reloads the labels only
            // after SharedObjects.Language changes.
            ObstacleLangue = SharedObjects.Language;
            // Initial control sizes are captured before any resize, so ObstacleForm_SizeChanged
            // has a baseline for controlAutoSize.
            asc.controllInitializeSize(this);
            
            /* 初始化障碍物界面语言 */
            InitObstacleFormLangue();
        }

        /* 滤波中间值 */
        private static Int32[] Distance = new Int32[FRAMESIZE];

        /* 障碍物滤波数据 */
        private static ObstacleDataTypedef[] FilterObstacleData = new ObstacleDataTypedef[5];

        /* 障碍物参数结构体 */
        public struct ObstacleParamType
        {
            public int ValidRangeMin;            // 设定有效距离的最小距离
            public int ValidRangeMax;            // 设定有效距离的最大距离
            public byte ValidNumber;             // 设定有效障碍物的个数
        }
        /// <summary>
        /// Static and shared by the filter and the three range controls; ValidNumber is limited to
        /// 1–4 by its control.
        /// </summary>
        public static ObstacleParamType ObstacleParamConfig;

        /* 无效数据计数器 */
        public static int inValidData = 0;

        /* 障碍物滤波: 按平均距离排序, 取有效范围内的前若干个障碍物 */
        private void ObstacleFilter(ObstacleDataTypedef[] obstacleDatas, out ObstacleDataTypedef[] filteredData)
        {
            // Always returns five slots, each with a fresh full-frame PixelBuffer, even when
            // nothing passes the filter.
            filteredData = new ObstacleDataTypedef[5];
            ObstacleDataTypedef temp;
            for (int i = 0; i < 5; i++)
            {
                filteredData[i].PixelBuffer = new PerPointCloudDataTypeDef[SharedObjects.FRAMESIZE];
            }

            // With an empty list, or with MainForm.isObstacle false, all five slots stay at their
            // defaults, and the boxes show zeros.
            if (obstacleDatas.Length != 0 && MainForm.isObstacle)
            {
                int validIdx;

                /* 按平均距离由近到远排序 */
                for (int i = 0; i < obstacleDatas.Length - 1; i++)
                {
                    for (int j = 0; j < obstacleDatas.Length - 1 - i; j++)
                    {
                        // Bubble sort in place on the caller's array: averages [2500, 800, 7000]
                        // become [800, 2500, 7000], and MainForm.obstacleDatas stays reordered
                        // afterwards.
                        if (obstacleDatas[j].DistanceAverage > obstacleDatas[j + 1].DistanceAverage)
                        {
                            temp = obstacleDatas[j];
                            obstacleDatas[j] = obstacleDatas[j + 1];
                            obstacleDatas[j + 1] = temp;
                        }
                    }
                }

                validIdx = 0;
                // Only the first ValidNumber sorted entries are examined, and a rejected one still
                // uses up a turn. For example, with sorted averages [300, 900], a minimum of 500
                // and ValidNumber 1, nothing is kept.
                for (int i = 0; i < ObstacleParamConfig.ValidNumber; i++)
                {
                    if (i < obstacleDatas.Length)
                    {
                        // Both bounds are strict, so an average exactly equal to ValidRangeMin or
                        // ValidRangeMax is rejected. With the default minimum of 0, a zero average
                        // is also rejected.
                        if (obstacleDatas[i].DistanceAverage > ObstacleParamConfig.ValidRangeMin
                            && obstacleDatas[i].DistanceAverage < ObstacleParamConfig.ValidRangeMax)
                        {
                            // Kept entries are packed from slot 0 onward, so the gaps left by
                            // rejected entries never appear between shown obstacles.
                            filteredData[validIdx++] = obstacleDatas[i];
                        }
                    }
                }
            }
        }

        /* 显示障碍物信息 */
        private void ShowObstacleInfo()
        {
            TextBox[] leftBoxes = { textBox_left1, textBox_left2, textBox_left3, textBox_left4 };
            TextBox[] rightBoxes = { textBox_right1, textBox_right2, textBox_right3, textBox_right4 };
            TextBox[] upperBoxes = { textBox_upper1, textBox_upper2, textBox_upper3, textBox_upper4 };
            TextBox[] underBoxes = { textBox_under1, textBox_under2, textBox_under3, textBox_under4 };
            TextBox[] avgBoxes = { textBox_avg1, textBox_avg2, textBox_avg3, textBox_avg4 };
            TextBox[] minBoxes = { textBox_min1, textBox_min2, textBox_min3, textBox_min4 };

            // Only slots 0–3 are displayed; the fifth slot that ObstacleFilter allocates is never
            // shown.
            for (int i = 0; i < 4; i++)
            {
                ObstacleDataTypedef obstacle = FilterObstacleData[i];
                leftBoxes[i].Text = "(" + (int)obstacle.LeftPoint.x + "," + (int)obstacle.LeftPoint.y + "," + (int)obstacle.LeftPoint.z + ")";
                rightBoxes[i].Text = "(" + (int)obstacle.RightPoint.x + "," + (int)obstacle.RightPoint.y + "," + (int)obstacle.RightPoint.z + ")";
                upperBoxes[i].Text = "(" + (int)obstacle.UpperPoint.x + "," + (int)obstacle.UpperPoint.y + "," + (int)obstacle.UpperPoint.z + ")";
                underBoxes[i].Text = "(" + (int)obstacle.DownPoint.x + "," + (int)obstacle.DownPoint.y + "," + (int)obstacle.DownPoint.z + ")";
                avgBoxes[i].Text = obstacle.DistanceAverage.ToString();
                minBoxes[i].Text = "(" + (int)obstacle.MinPoint.x + "," + (int)obstacle.MinPoint.y + "," + (int)obstacle.MinPoint.z + ")";
            }
        }

        /// <summary>
        /// Runs on the UI thread like updateUI, so it never reads FilterObstacleData while the
        /// filter is replacing it.
        /// </summary>
        private void timer_UpdateUI_Tick(object sender, EventArgs e)
        {
            ShowObstacleInfo();
            
            if(obstacle_avoidance_flag)
            {
                // Red while the last processed frame raised the alarm; the button is always green
                // when the check is disabled.
                button_X.BackColor = obstacle_avoidance_alarm_statues == 1 ? Color.Red:Color.Lime;
            }
            else
            {
                button_X.BackColor = Color.Lime;
            }

            isAlarmPixelView = checkBox2.Checked;

            /* 系统语言改变 */
            if (ObstacleLangue != SharedObjects.Language)
            {
                InitObstacleFormLangue();
                ObstacleLangue = SharedObjects.Language;
            }
               
        }

        private void numericUpDown_DistMin_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The decimal-to-int cast cannot fail within the control's 0–2000 range; any
                // exception is swallowed and the previous setting is kept.
                ObstacleParamConfig.ValidRangeMin = (int)numericUpDown_DistMin.Value;
            }
            catch (Exception)
            {
                
            }
            
        }

        private void numericUpDown_DistMax_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ObstacleParamConfig.ValidRangeMax = (int)numericUpDown_DistMax.Value;

            }

            catch (Exception)
            {
                
            }
            
        }

        private void numericUpDown_vaildNum_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The control's 1–4 range fits in a byte, and this value sets how many sorted
                // obstacles ObstacleFilter examines.
                ObstacleParamConfig.ValidNumber = (byte)numericUpDown_vaildNum.Value;
            }

            catch (Exception)
            {
                
            }
            
        }



        private AutoSizeFormClass asc = new AutoSizeFormClass();
        private SharedObjects.language_enum_t ObstacleLangue = SharedObjects.Language;

        private void ObstacleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the filter in later frames by making ObstacleFilter return empty slots.
            MainForm.isObstacle = false;
            isObstacleFromClose = true;
            // Unregistering stops newEventHandler from being called for a closed form.
            HE201.removeObserver(this);

            // The static flag would otherwise keep the intrusion check running for the next
            // instance, whose checkbox starts unchecked.
            obstacle_avoidance_flag = false;

        }

        private void ObstacleForm_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }







        /* 钻货架方案避障 */
        private static int obstacle_avoidance_width = 800;
        /// <summary>
        /// May be negative (its control allows −3000 to 3000); the check box's vertical limit is
        /// this value minus the mount height.
        /// </summary>
        private static int obstacle_avoidance_height = 50;
        private static int obstacle_avoidance_minDist = 3000;
        private static int obstacle_avoidance_MountHight = 150;
        /// <summary>
        /// Becomes 1 once a frame has more than obstacle_avoidance_pixelNumber intruding points; it
        /// is read by both timers.
        /// </summary>
        private static byte obstacle_avoidance_alarm_statues = 0;
        /// <summary>
        /// The alarm threshold, which also sets the capacity of pixelXYZ.
        /// </summary>
        private static int obstacle_avoidance_pixelNumber = 15;
        private static bool obstacle_avoidance_flag = false;
        /// <summary>
        /// Text of the intruding points from the latest processed frame; slot 0 is null when that
        /// frame had no intrusions.
        /// </summary>
        private static string[] pixelXYZ = new string[obstacle_avoidance_pixelNumber];

        /* 钻货架避障处理过程 */
        private void ObstacleAvoidanceProcess(ObstacleDataTypedef[] obstacleData)
        {
            // With the defaults, the alarm box is −400 < x < 400, y < 50 − 150 = −100 and z <
            // 3000; all bounds are strict.
            int xValueMin = -obstacle_avoidance_width / 2 ;
            int xValueMax = obstacle_avoidance_width / 2 ;
            int yValueMax = obstacle_avoidance_height - obstacle_avoidance_MountHight;
            int zValueMin = obstacle_avoidance_minDist;

           
            obstacle_avoidance_alarm_statues = 0;
            int alarmPixelNum = 0;
            // Reallocated on every frame, so timer1 never shows points left over from an earlier
            // frame.
            pixelXYZ = new string[obstacle_avoidance_pixelNumber];
            string string_XYZ = "" ;
            

            for (int i = 0; i < obstacleData.Length; i++)
            {
                // Obstacles that report no pixels are skipped without touching their buffers.
                if (obstacleData[i].PixelNumber == 0)
                {
                    continue;
                }
                for (int j = 0; j < obstacleData[i].PixelBuffer.Length; j++)
                {
                    PerPointCloudDataTypeDef point = obstacleData[i].PixelBuffer[j];
                    // A zero depth marks an empty point in the full-frame buffer, and such points
                    // are skipped.
                    if (point.z == 0)      /* 障碍物数据点为0时不进行处理 */
                    {
                        continue;
                    }

                    /* 简单避障方案 */
                    if ( point.x>xValueMin && point.x<xValueMax && point.y<yValueMax && point.z < zValueMin)
                    {
                        // Each line gives the point's coordinates followed by its image position,
                        // column j % width and row j / width. For example, j = 2*width + 5 gives
                        // (5,2,z).
                        string_XYZ = alarmPixelNum + ": " + "(" + (int)point.x + "," + (int)point.y + "," + (int)point.z + ")==>"
                              + "(" + j % width + "," + j / width + "," + (int)point.z + ")" + "\n";
                        // Only the first pixelXYZ.Length hits are stored, but every hit is counted
                        // toward the threshold.
                        if (alarmPixelNum < pixelXYZ.Length)
                        {
                            pixelXYZ[alarmPixelNum] = string_XYZ;
                        }
                           
                        alarmPixelNum++;
                       
                    }

                    // The alarm needs threshold + 1 hits: with 15, the 16th hit sets it and stops
                    // the scan, so later obstacles in the frame are not examined.
                    if(alarmPixelNum > obstacle_avoidance_pixelNumber)
                    {
                        obstacle_avoidance_alarm_statues = 1;
                        return;
                    }
                    else
                    {
                        // Cleared after every point that does not trip the alarm, so a frame that
                        // never passes the threshold ends with the alarm at 0.
                        obstacle_avoidance_alarm_statues = 0;
                    }
                }
            }
        }



        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Only gates whether updateUI calls ObstacleAvoidanceProcess; filtering and display
            // continue either way.
            obstacle_avoidance_flag = checkBox1.Checked;
        }

      
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            obstacle_avoidance_pixelNumber = (int)numericUpDown1.Value;
            // Resized right away so the array matches the new threshold; this also clears any hits
            // shown from the last frame.
            pixelXYZ = new string[obstacle_avoidance_pixelNumber];
        }

        private void numericUpDown_width_ValueChanged(object sender, EventArgs e)
        {
            obstacle_avoidance_width = (int)numericUpDown_width.Value;
        }

        private void numericUpDown_height_ValueChanged(object sender, EventArgs e)
        {
            obstacle_avoidance_height = (int)numericUpDown_height.Value;
        }

        private void numericUpDown_DistanceMin_ValueChanged(object sender, EventArgs e)
        {
            obstacle_avoidance_minDist = (int)numericUpDown_DistanceMin.Value;
        }

        private void numericUpDown_MountHight_ValueChanged(object sender, EventArgs e)
        {
            obstacle_avoidance_MountHight = (int)numericUpDown_MountHight.Value;

        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the box here means turning the view off and back on starts from an empty
            // list.
            isAlarmPixelView = checkBox2.Checked;
            richTextBox1.Clear();
        }

        private static bool isAlarmPixelView = false;
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Shows the alarm box limits in the same form that ObstacleAvoidanceProcess uses, e.g.
            // "( ±400,-100,3000)" with the defaults.
            textBox1.Text = "( ±" + obstacle_avoidance_width / 2 + ","
                                  + (obstacle_avoidance_height - obstacle_avoidance_MountHight)  + ","
                                  + obstacle_avoidance_minDist + ")";

            // The list is redrawn only while the alarm is set; once it clears, the last alarm's
            // points stay on screen until the next alarm or a toggle of checkBox2.
            if (isAlarmPixelView)
            {
                if (pixelXYZ[0] != null)
                {
                    if (obstacle_avoidance_alarm_statues == 1)
                    {
                        richTextBox1.Clear();
                        richTextBox1.AppendText("======" + DateTime.Now.ToString() + "======\n");
                        for (int i = 0; i < pixelXYZ.Length; i++)
                        {
                            richTextBox1.AppendText(pixelXYZ[i]);
                        }

                    }
                }

                }
        }
    }
}
