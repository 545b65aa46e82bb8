/*
 * Implements the ROI settings window and the data types kept in the shared ROI buffers. A single
 * form lets the user pick a group, a ROI and a threshold and shows their values from
 * SharedObjects.RoiBuffer[group, roi] and AlarmGpio[group]. Set writes the form's entries into
 * those buffers and sends them to the device; Get reads them from the device into the buffers.
 * Each device exchange starts with setRunMode(MinOfRunModeType) and SelectROIGroup before any
 * per-ROI call, and stops at the first call that returns false. CurrentROIGroupID links the
 * buffers to the statistics that the timer shows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 敏感区域设置（ROI settings）: 选择组ID和区域ID，设置区域、使能、三段阈值和本组GPIO输出，
    /// 读回设备中的配置，并显示当前区域的统计数据和报警状态。
    /// </summary>
    public partial class ROI : Form
    {
        /// <summary>单个ROI的配置和统计数据（one ROI: its configuration and the statistics of the last frame）</summary>
        public struct ROIStructBuff
        {
            public byte RoiId;
            public bool RoiIDEnable;
            public bool ExternValid;
            public ushort startPosition_x;
            public ushort startPosition_y;
            public ushort endPosition_x;
            public ushort endPosition_y;
            public uint PixelNumber;//区域像素数
            public ushort AmpAvg;//平均幅值
            public ushort AmpValid;//有效幅值
            public ushort DistAvg;//平均距离
            public ushort DistMax;//最大距离
            public ushort DistMin;//最小距离
            public ushort SatCount;//饱和数量
            /// <summary>
            /// Bit k stands for threshold k. For example, 5 (binary 101) is shown by the timer as
            /// "0,2".
            /// </summary>
            public byte AlarmStat;//报警状态, 每段阈值一位
            /// <summary>
            /// Indexed by threshold id. clearRoiBuffer leaves this array alone, and the Show, Set
            /// and Read paths index it directly, so it must already hold at least ThresholdNumber
            /// entries.
            /// </summary>
            public ThrsholdStruct[] threshold;
        }
        /// <summary>一段阈值（one threshold of a ROI）</summary>
        public struct ThrsholdStruct
        {
            public byte Id;
            public bool ThrsholdEnable;
            public uint Threshold;//阈值
            public uint hysteresis;//迟滞范围
            public bool Positive;//比较方向
            /// <summary>
            /// Holds the display text from Setting.ROIReferenceTypeToString, not the enum value.
            /// ShowRoiParam finds it by text among the combo items and shows the first item when it
            /// is absent.
            /// </summary>
            public string ReferenceType;//阈值参考类型（显示文本）
            /// <summary>
            /// Either "DISABLE" or the localized KEY_ROI_ALARM text. ShowRoiParam maps the latter
            /// to index 1 and anything else to 0.
            /// </summary>
            public string AlarmType;//报警类型
            public ushort pixel_number_threshold;//像素点数
        }
        /// <summary>一组ROI的GPIO报警输出（the alarm output of a ROI group）</summary>
        public struct ThresholdGpioStruct
        {
            /// <summary>
            /// Must be a GPIOTypeDef name, because Set and Get pass comboBox_GpioOut.Text to
            /// Enum.Parse.
            /// </summary>
            public string GpioOut;//输出引脚 GPOUT_1..3
            /// <summary>
            /// Text of a comboBox_GpioFunc item. That item's index is the GPOutFunctionTypeDef
            /// value sent to the device.
            /// </summary>
            public string GpioEnable;//GPIO功能
            public bool Polarity;//反相
        }

        static ROI instance = null;
        static object lock_obj = new object();
        /// <summary>
        /// FormClosing sets this flag, so the next getInstance builds a new form instead of
        /// returning the closed one.
        /// </summary>
        public static bool isRoiClose = false;
        /// <summary>DistanceView清除所有ROI绘制的标志</summary>
        public static bool ClearAllRoiFlag = false;

        /// <summary>
        /// The null/closed test is repeated inside the lock, so two callers that both see no usable
        /// form create only one new form.
        /// </summary>
        public static ROI getInstance()
        {
            if (instance == null || isRoiClose)
            {
                lock (lock_obj)
                {
                    if (instance == null || isRoiClose)
                    {
                        isRoiClose = false;
                        instance = new ROI();
                    }
                }
            }
            return instance;
        }

        /// <summary>当前组中有已使能的ROI处于报警状态（a ROI of the current group is alarmed）</summary>
        public static bool ROIAlarmStatus
        {
            get
            {
                SharedObjects g = SharedObjects.getInstance();
                if (g.RoiBuffer == null)
                    return false;
                // Dimension 1 is the number of ROIs per group. Only the current group's row is
                // scanned, and a ROI with alarm bits set but with its enable cleared does not
                // count.
                for (int i = 0; i < g.RoiBuffer.GetLength(1); i++)
                {
                    if (g.RoiBuffer[g.CurrentROIGroupID, i].RoiIDEnable && g.RoiBuffer[g.CurrentROIGroupID, i].AlarmStat != 0)
                        return true;
                }
                return false;
            }
        }

        /// <summary>区域缓存清除: 区域、使能和统计数据归零, 阈值保留（clears a ROI's region, enable and statistics）</summary>
        public static void clearRoiBuffer(ROIStructBuff[,] RoiBuffer, byte group, byte roi)
        {
            // RoiId and the threshold array are not touched, so thresholds survive a clear. group
            // and roi must lie within the array bounds.
            RoiBuffer[group, roi].RoiIDEnable = false;
            RoiBuffer[group, roi].ExternValid = false;
            RoiBuffer[group, roi].startPosition_x = 0;
            RoiBuffer[group, roi].startPosition_y = 0;
            RoiBuffer[group, roi].endPosition_x = 0;
            RoiBuffer[group, roi].endPosition_y = 0;
            RoiBuffer[group, roi].PixelNumber = 0;
            RoiBuffer[group, roi].AmpAvg = 0;
            RoiBuffer[group, roi].AmpValid = 0;
            RoiBuffer[group, roi].DistAvg = 0;
            RoiBuffer[group, roi].DistMax = 0;
            RoiBuffer[group, roi].DistMin = 0;
            RoiBuffer[group, roi].SatCount = 0;
            RoiBuffer[group, roi].AlarmStat = 0;
        }

        private SharedObjects g_params = SharedObjects.getInstance();
        /// <summary>
        /// Cast from the shared deviceObj in the constructor. The cast throws InvalidCastException
        /// if the current device is of another type.
        /// </summary>
        private HE201DeviceClass HE201;

        public ROI()
        {
            // Items and Maximum values are set before the SelectedIndex assignments at the end,
            // because those assignments need the items to exist. ShowRoiParam does nothing until
            // all three selections are set.
            InitializeComponent();
            HE201 = (HE201DeviceClass)g_params.deviceObj;
            for (int i = 0; i < g_params.ROIGroupNumber; i++)
                comboBox_GroupID.Items.Add(i.ToString());
            for (int i = 0; i < g_params.ROInumber; i++)
                comboBox_RoiID.Items.Add(i.ToString());
            for (int i = 0; i < g_params.ThresholdNumber; i++)
                comboBox_ThresholdID.Items.Add(i.ToString());
            // 参考类型按 ROIReferenceTypeDef 的顺序列出, 下标+1即枚举值
            foreach (HE201DeviceClass.ROIReferenceTypeDef t in Enum.GetValues(typeof(HE201DeviceClass.ROIReferenceTypeDef)))
                comboBox_RefType.Items.Add(Setting.ROIReferenceTypeToString(t.ToString()));
            // The list position equals the ROIAlarmTypeDef value that Set sends: 0 is DISABLE and
            // 1 is the alarm.
            comboBox_AlarmType.Items.AddRange(new object[] { "DISABLE", g_params.getLocalizationString("KEY_ROI_ALARM") });
            // The index is cast to GPOutFunctionTypeDef when sending. ReadRoiParam indexes this
            // list by the function read back, so the device value must be 0 to 3.
            comboBox_GpioFunc.Items.AddRange(new object[] { "DISABLE", g_params.getLocalizationString("KEY_ROI_THR0"),
                g_params.getLocalizationString("KEY_ROI_THR1"), g_params.getLocalizationString("KEY_ROI_THR2") });
            // Maximum values follow the frame size: 160 columns give 0..159 and 60 rows give
            // 0..59.
            numericUpDown_StartX.Maximum = numericUpDown_EndX.Maximum = SharedObjects.width - 1;
            numericUpDown_StartY.Maximum = numericUpDown_EndY.Maximum = SharedObjects.height - 1;
            button_Set.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            button_Get.Text = g_params.getLocalizationString("KEY_MAIN_GET");
            帮助ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_HELP");
            Text = g_params.getLocalizationString("KEY_MAIN_ROISETTINGS");

            comboBox_GroupID.SelectedIndex = g_params.CurrentROIGroupID;
            comboBox_RoiID.SelectedIndex = 0;
            comboBox_ThresholdID.SelectedIndex = 0;
        }

        /// <summary>
        /// A SelectedIndex of -1 (no selection) would cast to 255, which is why ShowRoiParam tests
        /// SelectedIndex &lt; 0 before using these properties.
        /// </summary>
        byte GroupID { get { return (byte)comboBox_GroupID.SelectedIndex; } }
        byte RoiID { get { return (byte)comboBox_RoiID.SelectedIndex; } }
        byte ThresholdID { get { return (byte)comboBox_ThresholdID.SelectedIndex; } }

        /// <summary>显示缓存中所选组、区域和阈值的配置（shows the buffered settings of the selection）</summary>
        internal void ShowRoiParam()
        {
            if (comboBox_GroupID.SelectedIndex < 0 || comboBox_RoiID.SelectedIndex < 0 || comboBox_ThresholdID.SelectedIndex < 0)
                return;
            ROIStructBuff roi = g_params.RoiBuffer[GroupID, RoiID];
            checkBox_RoiEnable.Checked = roi.RoiIDEnable;
            // A NumericUpDown throws when Value exceeds Maximum, so buffered values are clamped.
            // For example, a stored x of 200 is shown as 159.
            numericUpDown_StartX.Value = Math.Min(roi.startPosition_x, numericUpDown_StartX.Maximum);
            numericUpDown_StartY.Value = Math.Min(roi.startPosition_y, numericUpDown_StartY.Maximum);
            numericUpDown_EndX.Value = Math.Min(roi.endPosition_x, numericUpDown_EndX.Maximum);
            numericUpDown_EndY.Value = Math.Min(roi.endPosition_y, numericUpDown_EndY.Maximum);

            ThrsholdStruct thr = roi.threshold[ThresholdID];
            checkBox_ThrEnable.Checked = thr.ThrsholdEnable;
            numericUpDown_Threshold.Value = Math.Min(thr.Threshold, numericUpDown_Threshold.Maximum);
            numericUpDown_Hysteresis.Value = Math.Min(thr.hysteresis, numericUpDown_Hysteresis.Maximum);
            numericUpDown_PixelNum.Value = thr.pixel_number_threshold;
            // Index 0 means positive direction, matching the test in button_Set_Click.
            comboBox_Direction.SelectedIndex = thr.Positive ? 0 : 1;
            // IndexOf returns -1 for text that is not in the list. Math.Max turns that into 0, and
            // ?? "" covers a null text, so both select the first reference type.
            comboBox_RefType.SelectedIndex = Math.Max(0, comboBox_RefType.Items.IndexOf(thr.ReferenceType ?? ""));
            comboBox_AlarmType.SelectedIndex = thr.AlarmType == g_params.getLocalizationString("KEY_ROI_ALARM") ? 1 : 0;

            ThresholdGpioStruct gpio = g_params.AlarmGpio[GroupID];
            comboBox_GpioOut.Text = gpio.GpioOut;
            // 读回时 THRESHOLD2 记为 KEY_ROI_THR（MainForm.LoadRoiParam）
            int func = comboBox_GpioFunc.Items.IndexOf(gpio.GpioEnable ?? "");
            // An exact item match selects that item. Otherwise the KEY_ROI_THR text selects index
            // 3, and any other text selects DISABLE (0).
            comboBox_GpioFunc.SelectedIndex = func >= 0 ? func : (gpio.GpioEnable == g_params.getLocalizationString("KEY_ROI_THR") ? 3 : 0);
            comboBox_Polarity.SelectedIndex = gpio.Polarity ? 1 : 0;
        }

        private void comboBox_Selection_Changed(object sender, EventArgs e)
        {
            // Only redisplays the buffered values and never queries the device.
            ShowRoiParam();
        }

        /// <summary>
        /// 设置: 把界面参数存入缓存并发送到设备（区域、使能、所选阈值、本组GPIO输出）, 所选组成为当前组
        /// (stores the entries and sends them: region, enable, the chosen threshold, the group's GPIO output)
        /// </summary>
        private void button_Set_Click(object sender, EventArgs e)
        {
            byte group = GroupID, id = RoiID, thrid = ThresholdID;
            // The buffer is written before anything is sent, so the edits stay buffered even if a
            // device call fails.
            g_params.RoiBuffer[group, id].RoiId = id;
            g_params.RoiBuffer[group, id].RoiIDEnable = checkBox_RoiEnable.Checked;
            g_params.RoiBuffer[group, id].startPosition_x = (ushort)numericUpDown_StartX.Value;
            g_params.RoiBuffer[group, id].startPosition_y = (ushort)numericUpDown_StartY.Value;
            g_params.RoiBuffer[group, id].endPosition_x = (ushort)numericUpDown_EndX.Value;
            g_params.RoiBuffer[group, id].endPosition_y = (ushort)numericUpDown_EndY.Value;
            g_params.RoiBuffer[group, id].threshold[thrid].Id = thrid;
            g_params.RoiBuffer[group, id].threshold[thrid].ThrsholdEnable = checkBox_ThrEnable.Checked;
            g_params.RoiBuffer[group, id].threshold[thrid].Threshold = (uint)numericUpDown_Threshold.Value;
            g_params.RoiBuffer[group, id].threshold[thrid].hysteresis = (uint)numericUpDown_Hysteresis.Value;
            g_params.RoiBuffer[group, id].threshold[thrid].pixel_number_threshold = (ushort)numericUpDown_PixelNum.Value;
            g_params.RoiBuffer[group, id].threshold[thrid].Positive = comboBox_Direction.SelectedIndex == 0;
            g_params.RoiBuffer[group, id].threshold[thrid].ReferenceType = comboBox_RefType.Text;
            g_params.RoiBuffer[group, id].threshold[thrid].AlarmType = comboBox_AlarmType.Text;
            g_params.AlarmGpio[group].GpioOut = comboBox_GpioOut.Text;
            g_params.AlarmGpio[group].GpioEnable = comboBox_GpioFunc.Text;
            g_params.AlarmGpio[group].Polarity = comboBox_Polarity.SelectedIndex == 1;

            // For example, the first list entry sends enum value 1.
            HE201DeviceClass.ROIReferenceTypeDef refType = (HE201DeviceClass.ROIReferenceTypeDef)(comboBox_RefType.SelectedIndex + 1);
            HE201DeviceClass.ROIAlarmTypeDef alarmType = (HE201DeviceClass.ROIAlarmTypeDef)comboBox_AlarmType.SelectedIndex;
            // Parsed before any device call. Text that is not a GPIOTypeDef name throws
            // ArgumentException before the device is touched.
            HE201DeviceClass.GPIOTypeDef gpioOut = (HE201DeviceClass.GPIOTypeDef)Enum.Parse(typeof(HE201DeviceClass.GPIOTypeDef), comboBox_GpioOut.Text);
            // A copy taken after the writes above, so the values sent are exactly the buffered
            // ones.
            ROIStructBuff roi = g_params.RoiBuffer[group, id];
            ThrsholdStruct thr = roi.threshold[thrid];
            // 先停止测量, 再按 组 → 使能 → 区域 → 阈值 → GPIO 的顺序发送, 任一步失败即停止
            bool ok = HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType)
                && HE201.SelectROIGroup(group)
                && HE201.SetROIEnable(id, roi.RoiIDEnable)
                && HE201.SetROIRegion(id, roi.startPosition_x, roi.startPosition_y, roi.endPosition_x, roi.endPosition_y)
                && HE201.SetROIThresholdEnable(id, thrid, thr.ThrsholdEnable)
                && HE201.SetROIThresholdConf(id, thrid, thr.Threshold, thr.hysteresis, thr.Positive, thr.pixel_number_threshold)
                && HE201.SetROIReferenceType(id, thrid, refType)
                && HE201.SetROIAlarmType(id, thrid, alarmType)
                && HE201.SetGPIOOut(gpioOut, (HE201DeviceClass.GPOutFunctionTypeDef)comboBox_GpioFunc.SelectedIndex,
                    comboBox_Polarity.SelectedIndex == 1 ? HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH : HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_LOW);
            // The current group changes only when every call succeeds. The timer and
            // ROIAlarmStatus follow CurrentROIGroupID.
            if (ok)
                g_params.CurrentROIGroupID = group;
            MessageBox.Show(g_params.getLocalizationString(ok ? "KEY_MAIN_SUCCEED" : "KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"));
        }

        /// <summary>获取: 从设备读回所选组的所选区域和本组GPIO输出（reads the chosen ROI and the group's GPIO output back）</summary>
        private void button_Get_Click(object sender, EventArgs e)
        {
            // On failure the buffer keeps its previous values, because ReadRoiParam writes nothing
            // until all reads succeed. The form is redisplayed either way.
            if (!ReadRoiParam(GroupID, RoiID))
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"));
            ShowRoiParam();
        }

        /// <summary>
        /// Reads the whole ROI configuration, including every threshold. The GPIO read is the one
        /// named in comboBox_GpioOut, not the one stored for the group.
        /// </summary>
        private bool ReadRoiParam(byte group, byte id)
        {
            HE201DeviceClass.ROIConfTypeDef conf;
            HE201DeviceClass.GPIOOutConfTypeDef gpio;
            HE201DeviceClass.GPIOTypeDef gpioOut = (HE201DeviceClass.GPIOTypeDef)Enum.Parse(typeof(HE201DeviceClass.GPIOTypeDef), comboBox_GpioOut.Text);
            // The || chain stops at the first failure, so later device calls are skipped and the
            // method returns false.
            if (!HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType) || !HE201.SelectROIGroup(group)
                || !HE201.GetROIConfById(id, out conf) || !HE201.GetGPIOOutConf(gpioOut, out gpio))
                return false;
            // Like a successful Set, a successful read makes the selected group current.
            g_params.CurrentROIGroupID = group;
            g_params.RoiBuffer[group, id].RoiId = conf.id;
            g_params.RoiBuffer[group, id].RoiIDEnable = conf.enable;
            g_params.RoiBuffer[group, id].startPosition_x = conf.left_top_x;
            g_params.RoiBuffer[group, id].startPosition_y = conf.left_top_y;
            g_params.RoiBuffer[group, id].endPosition_x = conf.right_bottom_x;
            g_params.RoiBuffer[group, id].endPosition_y = conf.right_bottom_y;
            // Assumes the device's threshold arrays have at least ThresholdNumber entries.
            for (int k = 0; k < g_params.ThresholdNumber; k++)
            {
                g_params.RoiBuffer[group, id].threshold[k].Id = (byte)k;
                g_params.RoiBuffer[group, id].threshold[k].Threshold = conf.hysteresis_conf[k].threshold;
                g_params.RoiBuffer[group, id].threshold[k].hysteresis = conf.hysteresis_conf[k].hysteresis;
                g_params.RoiBuffer[group, id].threshold[k].ThrsholdEnable = conf.hysteresis_conf[k].enable;
                g_params.RoiBuffer[group, id].threshold[k].Positive = conf.hysteresis_conf[k].positive;
                // Converted to display text so that ShowRoiParam can find it among the combo
                // items.
                g_params.RoiBuffer[group, id].threshold[k].ReferenceType = Setting.ROIReferenceTypeToString(conf.ref_type[k].ToString());
                // Only ROI_ALARM_GPIO maps to the alarm text; every other type becomes "DISABLE".
                g_params.RoiBuffer[group, id].threshold[k].AlarmType = conf.alarm_type[k] == HE201DeviceClass.ROIAlarmTypeDef.ROI_ALARM_GPIO ? g_params.getLocalizationString("KEY_ROI_ALARM") : "DISABLE";
                g_params.RoiBuffer[group, id].threshold[k].pixel_number_threshold = conf.pixel_number_threshold[k];
            }
            g_params.AlarmGpio[group].GpioOut = gpio.gpio.ToString();
            g_params.AlarmGpio[group].GpioEnable = comboBox_GpioFunc.Items[(int)gpio.function].ToString();
            g_params.AlarmGpio[group].Polarity = gpio.polarity == HE201DeviceClass.GPIOPolarityTypeDef.GPIO_POLARITY_HIGH;
            return true;
        }

        /// <summary>显示所选区域最近一帧的统计数据和报警状态（the statistics and alarm of the chosen ROI in the last frame）</summary>
        private void timer_UpDateGUI_Tick(object sender, EventArgs e)
        {
            if (comboBox_RoiID.SelectedIndex < 0)
                return;
            // MainForm 只把收到的ROI数据存入当前组
            ROIStructBuff roi = g_params.RoiBuffer[g_params.CurrentROIGroupID, RoiID];
            // When the selected group is not current, the statistics fields are left empty.
            bool current = GroupID == g_params.CurrentROIGroupID;
            textBox_DistAvg.Text = current ? roi.DistAvg.ToString() : "";
            textBox_DistMax.Text = current ? roi.DistMax.ToString() : "";
            textBox_DistMin.Text = current ? roi.DistMin.ToString() : "";
            textBox_SatCount.Text = current ? roi.SatCount.ToString() : "";
            textBox_AmpAvg.Text = current ? roi.AmpAvg.ToString() : "";
            textBox_AmpValid.Text = current ? roi.AmpValid.ToString() : "";
            textBox_PixelNumber.Text = current ? roi.PixelNumber.ToString() : "";
            // 报警状态每段阈值一位
            string alarm = "";
            // With AlarmStat 5 and three thresholds, bits 0 and 2 produce "0,2" and a red box.
            // With 0, or when the group is not current, the text is empty and the box is lime.
            for (int k = 0; current && k < g_params.ThresholdNumber; k++)
                if ((roi.AlarmStat & (1 << k)) != 0)
                    alarm += (alarm == "" ? "" : ",") + k;
            textBox_Alarm.Text = alarm;
            textBox_Alarm.BackColor = alarm == "" ? Color.Lime : Color.Red;
        }

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ROIAbout.getInstance().Show();
        }

        private void ROI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer ends updates to the closing form. The flag makes getInstance
            // build a fresh window next time.
            timer_UpDateGUI.Enabled = false;
            isRoiClose = true;
        }
    }
}
