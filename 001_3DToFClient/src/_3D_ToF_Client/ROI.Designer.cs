namespace _3D_ToF_Client
{
    partial class ROI
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_GroupID = new System.Windows.Forms.Label();
            this.comboBox_GroupID = new System.Windows.Forms.ComboBox();
            this.label_RoiID = new System.Windows.Forms.Label();
            this.comboBox_RoiID = new System.Windows.Forms.ComboBox();
            this.checkBox_RoiEnable = new System.Windows.Forms.CheckBox();
            this.label_Start = new System.Windows.Forms.Label();
            this.numericUpDown_StartX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_StartY = new System.Windows.Forms.NumericUpDown();
            this.label_End = new System.Windows.Forms.Label();
            this.numericUpDown_EndX = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_EndY = new System.Windows.Forms.NumericUpDown();
            this.label_ThresholdID = new System.Windows.Forms.Label();
            this.comboBox_ThresholdID = new System.Windows.Forms.ComboBox();
            this.checkBox_ThrEnable = new System.Windows.Forms.CheckBox();
            this.label_Threshold = new System.Windows.Forms.Label();
            this.numericUpDown_Threshold = new System.Windows.Forms.NumericUpDown();
            this.label_Hysteresis = new System.Windows.Forms.Label();
            this.numericUpDown_Hysteresis = new System.Windows.Forms.NumericUpDown();
            this.label_RefType = new System.Windows.Forms.Label();
            this.comboBox_RefType = new System.Windows.Forms.ComboBox();
            this.label_PixelNum = new System.Windows.Forms.Label();
            this.numericUpDown_PixelNum = new System.Windows.Forms.NumericUpDown();
            this.label_AlarmType = new System.Windows.Forms.Label();
            this.comboBox_AlarmType = new System.Windows.Forms.ComboBox();
            this.label_Direction = new System.Windows.Forms.Label();
            this.comboBox_Direction = new System.Windows.Forms.ComboBox();
            this.label_GpioOut = new System.Windows.Forms.Label();
            this.comboBox_GpioOut = new System.Windows.Forms.ComboBox();
            this.label_GpioFunc = new System.Windows.Forms.Label();
            this.comboBox_GpioFunc = new System.Windows.Forms.ComboBox();
            this.label_Polarity = new System.Windows.Forms.Label();
            this.comboBox_Polarity = new System.Windows.Forms.ComboBox();
            this.label_DistAvg = new System.Windows.Forms.Label();
            this.textBox_DistAvg = new System.Windows.Forms.TextBox();
            this.label_DistMax = new System.Windows.Forms.Label();
            this.textBox_DistMax = new System.Windows.Forms.TextBox();
            this.label_DistMin = new System.Windows.Forms.Label();
            this.textBox_DistMin = new System.Windows.Forms.TextBox();
            this.label_SatCount = new System.Windows.Forms.Label();
            this.textBox_SatCount = new System.Windows.Forms.TextBox();
            this.label_AmpAvg = new System.Windows.Forms.Label();
            this.textBox_AmpAvg = new System.Windows.Forms.TextBox();
            this.label_AmpValid = new System.Windows.Forms.Label();
            this.textBox_AmpValid = new System.Windows.Forms.TextBox();
            this.label_PixelNumber = new System.Windows.Forms.Label();
            this.textBox_PixelNumber = new System.Windows.Forms.TextBox();
            this.label_Alarm = new System.Windows.Forms.Label();
            this.textBox_Alarm = new System.Windows.Forms.TextBox();
            this.button_Set = new System.Windows.Forms.Button();
            this.button_Get = new System.Windows.Forms.Button();
            this.groupBox_Select = new System.Windows.Forms.GroupBox();
            this.groupBox_Region = new System.Windows.Forms.GroupBox();
            this.groupBox_Threshold = new System.Windows.Forms.GroupBox();
            this.groupBox_Gpio = new System.Windows.Forms.GroupBox();
            this.groupBox_Stat = new System.Windows.Forms.GroupBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_UpDateGUI = new System.Windows.Forms.Timer(this.components);
            this.groupBox_Select.SuspendLayout();
            this.groupBox_Region.SuspendLayout();
            this.groupBox_Threshold.SuspendLayout();
            this.groupBox_Gpio.SuspendLayout();
            this.groupBox_Stat.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_GroupID
            // 
            this.label_GroupID.AutoSize = true;
            this.label_GroupID.Location = new System.Drawing.Point(12, 27);
            this.label_GroupID.Name = "label_GroupID";
            this.label_GroupID.Text = "组ID";
            // 
            // comboBox_GroupID
            // 
            this.comboBox_GroupID.Location = new System.Drawing.Point(100, 24);
            this.comboBox_GroupID.Name = "comboBox_GroupID";
            this.comboBox_GroupID.Size = new System.Drawing.Size(80, 21);
            this.comboBox_GroupID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GroupID.SelectedIndexChanged += new System.EventHandler(this.comboBox_Selection_Changed);
            // 
            // label_RoiID
            // 
            this.label_RoiID.AutoSize = true;
            this.label_RoiID.Location = new System.Drawing.Point(12, 57);
            this.label_RoiID.Name = "label_RoiID";
            this.label_RoiID.Text = "区域ID";
            // 
            // comboBox_RoiID
            // 
            this.comboBox_RoiID.Location = new System.Drawing.Point(100, 54);
            this.comboBox_RoiID.Name = "comboBox_RoiID";
            this.comboBox_RoiID.Size = new System.Drawing.Size(80, 21);
            this.comboBox_RoiID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_RoiID.SelectedIndexChanged += new System.EventHandler(this.comboBox_Selection_Changed);
            // 
            // checkBox_RoiEnable
            // 
            this.checkBox_RoiEnable.AutoSize = true;
            this.checkBox_RoiEnable.Location = new System.Drawing.Point(12, 24);
            this.checkBox_RoiEnable.Name = "checkBox_RoiEnable";
            this.checkBox_RoiEnable.Text = "区域使能";
            // 
            // label_Start
            // 
            this.label_Start.AutoSize = true;
            this.label_Start.Location = new System.Drawing.Point(12, 54);
            this.label_Start.Name = "label_Start";
            this.label_Start.Text = "起点 X / Y";
            // 
            // numericUpDown_StartX
            // 
            this.numericUpDown_StartX.Location = new System.Drawing.Point(100, 52);
            this.numericUpDown_StartX.Name = "numericUpDown_StartX";
            this.numericUpDown_StartX.Size = new System.Drawing.Size(60, 21);
            this.numericUpDown_StartX.Maximum = new decimal(new int[] {159, 0, 0, 0});
            this.numericUpDown_StartX.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // numericUpDown_StartY
            // 
            this.numericUpDown_StartY.Location = new System.Drawing.Point(170, 52);
            this.numericUpDown_StartY.Name = "numericUpDown_StartY";
            this.numericUpDown_StartY.Size = new System.Drawing.Size(60, 21);
            this.numericUpDown_StartY.Maximum = new decimal(new int[] {59, 0, 0, 0});
            this.numericUpDown_StartY.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label_End
            // 
            this.label_End.AutoSize = true;
            this.label_End.Location = new System.Drawing.Point(12, 84);
            this.label_End.Name = "label_End";
            this.label_End.Text = "终点 X / Y";
            // 
            // numericUpDown_EndX
            // 
            this.numericUpDown_EndX.Location = new System.Drawing.Point(100, 82);
            this.numericUpDown_EndX.Name = "numericUpDown_EndX";
            this.numericUpDown_EndX.Size = new System.Drawing.Size(60, 21);
            this.numericUpDown_EndX.Maximum = new decimal(new int[] {159, 0, 0, 0});
            this.numericUpDown_EndX.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // numericUpDown_EndY
            // 
            this.numericUpDown_EndY.Location = new System.Drawing.Point(170, 82);
            this.numericUpDown_EndY.Name = "numericUpDown_EndY";
            this.numericUpDown_EndY.Size = new System.Drawing.Size(60, 21);
            this.numericUpDown_EndY.Maximum = new decimal(new int[] {59, 0, 0, 0});
            this.numericUpDown_EndY.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label_ThresholdID
            // 
            this.label_ThresholdID.AutoSize = true;
            this.label_ThresholdID.Location = new System.Drawing.Point(12, 27);
            this.label_ThresholdID.Name = "label_ThresholdID";
            this.label_ThresholdID.Text = "阈值ID";
            // 
            // comboBox_ThresholdID
            // 
            this.comboBox_ThresholdID.Location = new System.Drawing.Point(120, 24);
            this.comboBox_ThresholdID.Name = "comboBox_ThresholdID";
            this.comboBox_ThresholdID.Size = new System.Drawing.Size(120, 21);
            this.comboBox_ThresholdID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_ThresholdID.SelectedIndexChanged += new System.EventHandler(this.comboBox_Selection_Changed);
            // 
            // checkBox_ThrEnable
            // 
            this.checkBox_ThrEnable.AutoSize = true;
            this.checkBox_ThrEnable.Location = new System.Drawing.Point(12, 54);
            this.checkBox_ThrEnable.Name = "checkBox_ThrEnable";
            this.checkBox_ThrEnable.Text = "阈值使能";
            // 
            // label_Threshold
            // 
            this.label_Threshold.AutoSize = true;
            this.label_Threshold.Location = new System.Drawing.Point(12, 84);
            this.label_Threshold.Name = "label_Threshold";
            this.label_Threshold.Text = "阈值";
            // 
            // numericUpDown_Threshold
            // 
            this.numericUpDown_Threshold.Location = new System.Drawing.Point(120, 82);
            this.numericUpDown_Threshold.Name = "numericUpDown_Threshold";
            this.numericUpDown_Threshold.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_Threshold.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numericUpDown_Threshold.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label_Hysteresis
            // 
            this.label_Hysteresis.AutoSize = true;
            this.label_Hysteresis.Location = new System.Drawing.Point(12, 114);
            this.label_Hysteresis.Name = "label_Hysteresis";
            this.label_Hysteresis.Text = "迟滞范围";
            // 
            // numericUpDown_Hysteresis
            // 
            this.numericUpDown_Hysteresis.Location = new System.Drawing.Point(120, 112);
            this.numericUpDown_Hysteresis.Name = "numericUpDown_Hysteresis";
            this.numericUpDown_Hysteresis.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_Hysteresis.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numericUpDown_Hysteresis.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label_RefType
            // 
            this.label_RefType.AutoSize = true;
            this.label_RefType.Location = new System.Drawing.Point(12, 144);
            this.label_RefType.Name = "label_RefType";
            this.label_RefType.Text = "阈值参考类型";
            // 
            // comboBox_RefType
            // 
            this.comboBox_RefType.Location = new System.Drawing.Point(120, 141);
            this.comboBox_RefType.Name = "comboBox_RefType";
            this.comboBox_RefType.Size = new System.Drawing.Size(120, 21);
            this.comboBox_RefType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label_PixelNum
            // 
            this.label_PixelNum.AutoSize = true;
            this.label_PixelNum.Location = new System.Drawing.Point(12, 174);
            this.label_PixelNum.Name = "label_PixelNum";
            this.label_PixelNum.Text = "像素点数";
            // 
            // numericUpDown_PixelNum
            // 
            this.numericUpDown_PixelNum.Location = new System.Drawing.Point(120, 172);
            this.numericUpDown_PixelNum.Name = "numericUpDown_PixelNum";
            this.numericUpDown_PixelNum.Size = new System.Drawing.Size(120, 21);
            this.numericUpDown_PixelNum.Maximum = new decimal(new int[] {65535, 0, 0, 0});
            this.numericUpDown_PixelNum.Minimum = new decimal(new int[] {0, 0, 0, 0});
            // 
            // label_AlarmType
            // 
            this.label_AlarmType.AutoSize = true;
            this.label_AlarmType.Location = new System.Drawing.Point(12, 204);
            this.label_AlarmType.Name = "label_AlarmType";
            this.label_AlarmType.Text = "报警类型";
            // 
            // comboBox_AlarmType
            // 
            this.comboBox_AlarmType.Location = new System.Drawing.Point(120, 201);
            this.comboBox_AlarmType.Name = "comboBox_AlarmType";
            this.comboBox_AlarmType.Size = new System.Drawing.Size(120, 21);
            this.comboBox_AlarmType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label_Direction
            // 
            this.label_Direction.AutoSize = true;
            this.label_Direction.Location = new System.Drawing.Point(12, 234);
            this.label_Direction.Name = "label_Direction";
            this.label_Direction.Text = "比较方向";
            // 
            // comboBox_Direction
            // 
            this.comboBox_Direction.Location = new System.Drawing.Point(120, 231);
            this.comboBox_Direction.Name = "comboBox_Direction";
            this.comboBox_Direction.Size = new System.Drawing.Size(120, 21);
            this.comboBox_Direction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Direction.Items.AddRange(new object[] {"正向", "反向"});
            // 
            // label_GpioOut
            // 
            this.label_GpioOut.AutoSize = true;
            this.label_GpioOut.Location = new System.Drawing.Point(12, 27);
            this.label_GpioOut.Name = "label_GpioOut";
            this.label_GpioOut.Text = "选择GPIO";
            // 
            // comboBox_GpioOut
            // 
            this.comboBox_GpioOut.Location = new System.Drawing.Point(100, 24);
            this.comboBox_GpioOut.Name = "comboBox_GpioOut";
            this.comboBox_GpioOut.Size = new System.Drawing.Size(110, 21);
            this.comboBox_GpioOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_GpioOut.Items.AddRange(new object[] {"GPOUT_1", "GPOUT_2", "GPOUT_3"});
            // 
            // label_GpioFunc
            // 
            this.label_GpioFunc.AutoSize = true;
            this.label_GpioFunc.Location = new System.Drawing.Point(12, 57);
            this.label_GpioFunc.Name = "label_GpioFunc";
            this.label_GpioFunc.Text = "GPIO功能";
            // 
            // comboBox_GpioFunc
            // 
            this.comboBox_GpioFunc.Location = new System.Drawing.Point(100, 54);
            this.comboBox_GpioFunc.Name = "comboBox_GpioFunc";
            this.comboBox_GpioFunc.Size = new System.Drawing.Size(110, 21);
            this.comboBox_GpioFunc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // label_Polarity
            // 
            this.label_Polarity.AutoSize = true;
            this.label_Polarity.Location = new System.Drawing.Point(12, 87);
            this.label_Polarity.Name = "label_Polarity";
            this.label_Polarity.Text = "GPIO极性";
            // 
            // comboBox_Polarity
            // 
            this.comboBox_Polarity.Location = new System.Drawing.Point(100, 84);
            this.comboBox_Polarity.Name = "comboBox_Polarity";
            this.comboBox_Polarity.Size = new System.Drawing.Size(110, 21);
            this.comboBox_Polarity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Polarity.Items.AddRange(new object[] {"LOW", "HIGH"});
            // 
            // label_DistAvg
            // 
            this.label_DistAvg.AutoSize = true;
            this.label_DistAvg.Location = new System.Drawing.Point(12, 27);
            this.label_DistAvg.Name = "label_DistAvg";
            this.label_DistAvg.Text = "平均距离";
            // 
            // textBox_DistAvg
            // 
            this.textBox_DistAvg.Location = new System.Drawing.Point(100, 24);
            this.textBox_DistAvg.Name = "textBox_DistAvg";
            this.textBox_DistAvg.Size = new System.Drawing.Size(80, 21);
            this.textBox_DistAvg.ReadOnly = true;
            // 
            // label_DistMax
            // 
            this.label_DistMax.AutoSize = true;
            this.label_DistMax.Location = new System.Drawing.Point(12, 57);
            this.label_DistMax.Name = "label_DistMax";
            this.label_DistMax.Text = "最大距离";
            // 
            // textBox_DistMax
            // 
            this.textBox_DistMax.Location = new System.Drawing.Point(100, 54);
            this.textBox_DistMax.Name = "textBox_DistMax";
            this.textBox_DistMax.Size = new System.Drawing.Size(80, 21);
            this.textBox_DistMax.ReadOnly = true;
            // 
            // label_DistMin
            // 
            this.label_DistMin.AutoSize = true;
            this.label_DistMin.Location = new System.Drawing.Point(12, 87);
            this.label_DistMin.Name = "label_DistMin";
            this.label_DistMin.Text = "最小距离";
            // 
            // textBox_DistMin
            // 
            this.textBox_DistMin.Location = new System.Drawing.Point(100, 84);
            this.textBox_DistMin.Name = "textBox_DistMin";
            this.textBox_DistMin.Size = new System.Drawing.Size(80, 21);
            this.textBox_DistMin.ReadOnly = true;
            // 
            // label_SatCount
            // 
            this.label_SatCount.AutoSize = true;
            this.label_SatCount.Location = new System.Drawing.Point(12, 117);
            this.label_SatCount.Name = "label_SatCount";
            this.label_SatCount.Text = "饱和数量";
            // 
            // textBox_SatCount
            // 
            this.textBox_SatCount.Location = new System.Drawing.Point(100, 114);
            this.textBox_SatCount.Name = "textBox_SatCount";
            this.textBox_SatCount.Size = new System.Drawing.Size(80, 21);
            this.textBox_SatCount.ReadOnly = true;
            // 
            // label_AmpAvg
            // 
            this.label_AmpAvg.AutoSize = true;
            this.label_AmpAvg.Location = new System.Drawing.Point(12, 147);
            this.label_AmpAvg.Name = "label_AmpAvg";
            this.label_AmpAvg.Text = "平均幅值";
            // 
            // textBox_AmpAvg
            // 
            this.textBox_AmpAvg.Location = new System.Drawing.Point(100, 144);
            this.textBox_AmpAvg.Name = "textBox_AmpAvg";
            this.textBox_AmpAvg.Size = new System.Drawing.Size(80, 21);
            this.textBox_AmpAvg.ReadOnly = true;
            // 
            // label_AmpValid
            // 
            this.label_AmpValid.AutoSize = true;
            this.label_AmpValid.Location = new System.Drawing.Point(12, 177);
            this.label_AmpValid.Name = "label_AmpValid";
            this.label_AmpValid.Text = "有效幅值";
            // 
            // textBox_AmpValid
            // 
            this.textBox_AmpValid.Location = new System.Drawing.Point(100, 174);
            this.textBox_AmpValid.Name = "textBox_AmpValid";
            this.textBox_AmpValid.Size = new System.Drawing.Size(80, 21);
            this.textBox_AmpValid.ReadOnly = true;
            // 
            // label_PixelNumber
            // 
            this.label_PixelNumber.AutoSize = true;
            this.label_PixelNumber.Location = new System.Drawing.Point(12, 207);
            this.label_PixelNumber.Name = "label_PixelNumber";
            this.label_PixelNumber.Text = "像素点数";
            // 
            // textBox_PixelNumber
            // 
            this.textBox_PixelNumber.Location = new System.Drawing.Point(100, 204);
            this.textBox_PixelNumber.Name = "textBox_PixelNumber";
            this.textBox_PixelNumber.Size = new System.Drawing.Size(80, 21);
            this.textBox_PixelNumber.ReadOnly = true;
            // 
            // label_Alarm
            // 
            this.label_Alarm.AutoSize = true;
            this.label_Alarm.Location = new System.Drawing.Point(12, 237);
            this.label_Alarm.Name = "label_Alarm";
            this.label_Alarm.Text = "报警状态";
            // 
            // textBox_Alarm
            // 
            this.textBox_Alarm.Location = new System.Drawing.Point(100, 234);
            this.textBox_Alarm.Name = "textBox_Alarm";
            this.textBox_Alarm.Size = new System.Drawing.Size(80, 21);
            this.textBox_Alarm.ReadOnly = true;
            // 
            // button_Set
            // 
            this.button_Set.Location = new System.Drawing.Point(300, 440);
            this.button_Set.Name = "button_Set";
            this.button_Set.Size = new System.Drawing.Size(90, 28);
            this.button_Set.Text = "设置";
            this.button_Set.Click += new System.EventHandler(this.button_Set_Click);
            // 
            // button_Get
            // 
            this.button_Get.Location = new System.Drawing.Point(400, 440);
            this.button_Get.Name = "button_Get";
            this.button_Get.Size = new System.Drawing.Size(90, 28);
            this.button_Get.Text = "获取";
            this.button_Get.Click += new System.EventHandler(this.button_Get_Click);
            // 
            // groupBox_Select
            // 
            this.groupBox_Select.Controls.Add(this.label_GroupID);
            this.groupBox_Select.Controls.Add(this.comboBox_GroupID);
            this.groupBox_Select.Controls.Add(this.label_RoiID);
            this.groupBox_Select.Controls.Add(this.comboBox_RoiID);
            this.groupBox_Select.Location = new System.Drawing.Point(12, 35);
            this.groupBox_Select.Name = "groupBox_Select";
            this.groupBox_Select.Size = new System.Drawing.Size(260, 90);
            this.groupBox_Select.TabStop = false;
            this.groupBox_Select.Text = "敏感区域选择";
            // 
            // groupBox_Region
            // 
            this.groupBox_Region.Controls.Add(this.checkBox_RoiEnable);
            this.groupBox_Region.Controls.Add(this.label_Start);
            this.groupBox_Region.Controls.Add(this.numericUpDown_StartX);
            this.groupBox_Region.Controls.Add(this.numericUpDown_StartY);
            this.groupBox_Region.Controls.Add(this.label_End);
            this.groupBox_Region.Controls.Add(this.numericUpDown_EndX);
            this.groupBox_Region.Controls.Add(this.numericUpDown_EndY);
            this.groupBox_Region.Location = new System.Drawing.Point(12, 135);
            this.groupBox_Region.Name = "groupBox_Region";
            this.groupBox_Region.Size = new System.Drawing.Size(260, 120);
            this.groupBox_Region.TabStop = false;
            this.groupBox_Region.Text = "区域设置";
            // 
            // groupBox_Threshold
            // 
            this.groupBox_Threshold.Controls.Add(this.label_ThresholdID);
            this.groupBox_Threshold.Controls.Add(this.comboBox_ThresholdID);
            this.groupBox_Threshold.Controls.Add(this.checkBox_ThrEnable);
            this.groupBox_Threshold.Controls.Add(this.label_Threshold);
            this.groupBox_Threshold.Controls.Add(this.numericUpDown_Threshold);
            this.groupBox_Threshold.Controls.Add(this.label_Hysteresis);
            this.groupBox_Threshold.Controls.Add(this.numericUpDown_Hysteresis);
            this.groupBox_Threshold.Controls.Add(this.label_RefType);
            this.groupBox_Threshold.Controls.Add(this.comboBox_RefType);
            this.groupBox_Threshold.Controls.Add(this.label_PixelNum);
            this.groupBox_Threshold.Controls.Add(this.numericUpDown_PixelNum);
            this.groupBox_Threshold.Controls.Add(this.label_AlarmType);
            this.groupBox_Threshold.Controls.Add(this.comboBox_AlarmType);
            this.groupBox_Threshold.Controls.Add(this.label_Direction);
            this.groupBox_Threshold.Controls.Add(this.comboBox_Direction);
            this.groupBox_Threshold.Location = new System.Drawing.Point(12, 265);
            this.groupBox_Threshold.Name = "groupBox_Threshold";
            this.groupBox_Threshold.Size = new System.Drawing.Size(260, 270);
            this.groupBox_Threshold.TabStop = false;
            this.groupBox_Threshold.Text = "报警参数";
            // 
            // groupBox_Gpio
            // 
            this.groupBox_Gpio.Controls.Add(this.label_GpioOut);
            this.groupBox_Gpio.Controls.Add(this.comboBox_GpioOut);
            this.groupBox_Gpio.Controls.Add(this.label_GpioFunc);
            this.groupBox_Gpio.Controls.Add(this.comboBox_GpioFunc);
            this.groupBox_Gpio.Controls.Add(this.label_Polarity);
            this.groupBox_Gpio.Controls.Add(this.comboBox_Polarity);
            this.groupBox_Gpio.Location = new System.Drawing.Point(290, 35);
            this.groupBox_Gpio.Name = "groupBox_Gpio";
            this.groupBox_Gpio.Size = new System.Drawing.Size(240, 120);
            this.groupBox_Gpio.TabStop = false;
            this.groupBox_Gpio.Text = "GPIO 输出设置";
            // 
            // groupBox_Stat
            // 
            this.groupBox_Stat.Controls.Add(this.label_DistAvg);
            this.groupBox_Stat.Controls.Add(this.textBox_DistAvg);
            this.groupBox_Stat.Controls.Add(this.label_DistMax);
            this.groupBox_Stat.Controls.Add(this.textBox_DistMax);
            this.groupBox_Stat.Controls.Add(this.label_DistMin);
            this.groupBox_Stat.Controls.Add(this.textBox_DistMin);
            this.groupBox_Stat.Controls.Add(this.label_SatCount);
            this.groupBox_Stat.Controls.Add(this.textBox_SatCount);
            this.groupBox_Stat.Controls.Add(this.label_AmpAvg);
            this.groupBox_Stat.Controls.Add(this.textBox_AmpAvg);
            this.groupBox_Stat.Controls.Add(this.label_AmpValid);
            this.groupBox_Stat.Controls.Add(this.textBox_AmpValid);
            this.groupBox_Stat.Controls.Add(this.label_PixelNumber);
            this.groupBox_Stat.Controls.Add(this.textBox_PixelNumber);
            this.groupBox_Stat.Controls.Add(this.label_Alarm);
            this.groupBox_Stat.Controls.Add(this.textBox_Alarm);
            this.groupBox_Stat.Location = new System.Drawing.Point(290, 165);
            this.groupBox_Stat.Name = "groupBox_Stat";
            this.groupBox_Stat.Size = new System.Drawing.Size(240, 265);
            this.groupBox_Stat.TabStop = false;
            this.groupBox_Stat.Text = "显示参数";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(545, 25);
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关于ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Text = "帮助";
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Text = "关于敏感区域";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // timer_UpDateGUI
            // 
            this.timer_UpDateGUI.Enabled = true;
            this.timer_UpDateGUI.Interval = 200;
            this.timer_UpDateGUI.Tick += new System.EventHandler(this.timer_UpDateGUI_Tick);
            // 
            // ROI
            // 
            this.ClientSize = new System.Drawing.Size(545, 545);
            this.Controls.Add(this.groupBox_Select);
            this.Controls.Add(this.groupBox_Region);
            this.Controls.Add(this.groupBox_Threshold);
            this.Controls.Add(this.groupBox_Gpio);
            this.Controls.Add(this.groupBox_Stat);
            this.Controls.Add(this.button_Set);
            this.Controls.Add(this.button_Get);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ROI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "敏感区域设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ROI_FormClosing);
            this.groupBox_Select.ResumeLayout(false);
            this.groupBox_Select.PerformLayout();
            this.groupBox_Region.ResumeLayout(false);
            this.groupBox_Region.PerformLayout();
            this.groupBox_Threshold.ResumeLayout(false);
            this.groupBox_Threshold.PerformLayout();
            this.groupBox_Gpio.ResumeLayout(false);
            this.groupBox_Gpio.PerformLayout();
            this.groupBox_Stat.ResumeLayout(false);
            this.groupBox_Stat.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_GroupID;
        private System.Windows.Forms.ComboBox comboBox_GroupID;
        private System.Windows.Forms.Label label_RoiID;
        private System.Windows.Forms.ComboBox comboBox_RoiID;
        private System.Windows.Forms.CheckBox checkBox_RoiEnable;
        private System.Windows.Forms.Label label_Start;
        private System.Windows.Forms.NumericUpDown numericUpDown_StartX;
        private System.Windows.Forms.NumericUpDown numericUpDown_StartY;
        private System.Windows.Forms.Label label_End;
        private System.Windows.Forms.NumericUpDown numericUpDown_EndX;
        private System.Windows.Forms.NumericUpDown numericUpDown_EndY;
        private System.Windows.Forms.Label label_ThresholdID;
        private System.Windows.Forms.ComboBox comboBox_ThresholdID;
        private System.Windows.Forms.CheckBox checkBox_ThrEnable;
        private System.Windows.Forms.Label label_Threshold;
        private System.Windows.Forms.NumericUpDown numericUpDown_Threshold;
        private System.Windows.Forms.Label label_Hysteresis;
        private System.Windows.Forms.NumericUpDown numericUpDown_Hysteresis;
        private System.Windows.Forms.Label label_RefType;
        private System.Windows.Forms.ComboBox comboBox_RefType;
        private System.Windows.Forms.Label label_PixelNum;
        private System.Windows.Forms.NumericUpDown numericUpDown_PixelNum;
        private System.Windows.Forms.Label label_AlarmType;
        private System.Windows.Forms.ComboBox comboBox_AlarmType;
        private System.Windows.Forms.Label label_Direction;
        private System.Windows.Forms.ComboBox comboBox_Direction;
        private System.Windows.Forms.Label label_GpioOut;
        private System.Windows.Forms.ComboBox comboBox_GpioOut;
        private System.Windows.Forms.Label label_GpioFunc;
        private System.Windows.Forms.ComboBox comboBox_GpioFunc;
        private System.Windows.Forms.Label label_Polarity;
        private System.Windows.Forms.ComboBox comboBox_Polarity;
        private System.Windows.Forms.Label label_DistAvg;
        private System.Windows.Forms.TextBox textBox_DistAvg;
        private System.Windows.Forms.Label label_DistMax;
        private System.Windows.Forms.TextBox textBox_DistMax;
        private System.Windows.Forms.Label label_DistMin;
        private System.Windows.Forms.TextBox textBox_DistMin;
        private System.Windows.Forms.Label label_SatCount;
        private System.Windows.Forms.TextBox textBox_SatCount;
        private System.Windows.Forms.Label label_AmpAvg;
        private System.Windows.Forms.TextBox textBox_AmpAvg;
        private System.Windows.Forms.Label label_AmpValid;
        private System.Windows.Forms.TextBox textBox_AmpValid;
        private System.Windows.Forms.Label label_PixelNumber;
        private System.Windows.Forms.TextBox textBox_PixelNumber;
        private System.Windows.Forms.Label label_Alarm;
        private System.Windows.Forms.TextBox textBox_Alarm;
        private System.Windows.Forms.Button button_Set;
        private System.Windows.Forms.Button button_Get;
        private System.Windows.Forms.GroupBox groupBox_Select;
        private System.Windows.Forms.GroupBox groupBox_Region;
        private System.Windows.Forms.GroupBox groupBox_Threshold;
        private System.Windows.Forms.GroupBox groupBox_Gpio;
        private System.Windows.Forms.GroupBox groupBox_Stat;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.Timer timer_UpDateGUI;
    }
}
