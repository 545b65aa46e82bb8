namespace _3D_ToF_Client
{
    partial class AdvanceParamSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.textBox_AmpMin = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.multi = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox_AMRThreshold = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox_AMREN = new System.Windows.Forms.ComboBox();
            this.FilterArg = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.FilterType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.UserDevID = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.DistanceOffset = new System.Windows.Forms.NumericUpDown();
            this.OptEnable = new System.Windows.Forms.ComboBox();
            this.GetDistOffset = new System.Windows.Forms.Button();
            this.SetDistOffset = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.InterEnable = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.super_hdr_max_integration = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.simple_hdr_medium_integration = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox_qualtity_weak_serious = new System.Windows.Forms.TextBox();
            this.simple_hdr_max_integration = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox_qualtity_overexposed_serious = new System.Windows.Forms.TextBox();
            this.button_GetAutoHDR = new System.Windows.Forms.Button();
            this.textBox_super_hdr_frame_number = new System.Windows.Forms.TextBox();
            this.button_SetAutoHDR = new System.Windows.Forms.Button();
            this.comboBox_AutoHDRMode = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox_qualtity_overexposed = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.textBox_qualtity_weak = new System.Windows.Forms.TextBox();
            this.GpioSetting = new System.Windows.Forms.GroupBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.Polarity = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Enable = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.OutputType = new System.Windows.Forms.ComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.button_getKalman = new System.Windows.Forms.Button();
            this.textBox_gNumCheck = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.button_setKalman = new System.Windows.Forms.Button();
            this.textBox_KalmanK = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.textBox_KalmanThr = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.comboBox_Kalman = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer_UpDateGUI = new System.Windows.Forms.Timer(this.components);
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UserDevID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DistanceOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.GpioSetting.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.textBox_AmpMin);
            this.groupBox7.Controls.Add(this.label9);
            this.groupBox7.Controls.Add(this.multi);
            this.groupBox7.Controls.Add(this.label13);
            this.groupBox7.Controls.Add(this.textBox_AMRThreshold);
            this.groupBox7.Controls.Add(this.label11);
            this.groupBox7.Controls.Add(this.label12);
            this.groupBox7.Controls.Add(this.comboBox_AMREN);
            this.groupBox7.Controls.Add(this.FilterArg);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.label8);
            this.groupBox7.Controls.Add(this.FilterType);
            this.groupBox7.Controls.Add(this.label7);
            this.groupBox7.Controls.Add(this.UserDevID);
            this.groupBox7.Controls.Add(this.label6);
            this.groupBox7.Controls.Add(this.DistanceOffset);
            this.groupBox7.Controls.Add(this.OptEnable);
            this.groupBox7.Controls.Add(this.GetDistOffset);
            this.groupBox7.Controls.Add(this.SetDistOffset);
            this.groupBox7.Controls.Add(this.label2);
            this.groupBox7.Controls.Add(this.InterEnable);
            this.groupBox7.Controls.Add(this.label1);
            this.groupBox7.Location = new System.Drawing.Point(304, 30);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(202, 313);
            this.groupBox7.TabIndex = 170;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "其他高级参数设定";
            // 
            // textBox_AmpMin
            // 
            this.textBox_AmpMin.Location = new System.Drawing.Point(106, 160);
            this.textBox_AmpMin.Name = "textBox_AmpMin";
            this.textBox_AmpMin.Size = new System.Drawing.Size(74, 21);
            this.textBox_AmpMin.TabIndex = 229;
            this.textBox_AmpMin.Text = "0";
            this.textBox_AmpMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 162);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 228;
            this.label9.Text = "最小幅值";
            // 
            // multi
            // 
            this.multi.BackColor = System.Drawing.SystemColors.Control;
            this.multi.FormattingEnabled = true;
            this.multi.Items.AddRange(new object[] {
            "0",
            "1"});
            this.multi.Location = new System.Drawing.Point(106, 236);
            this.multi.Name = "multi";
            this.multi.Size = new System.Drawing.Size(74, 20);
            this.multi.TabIndex = 227;
            this.multi.Text = "0";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(9, 239);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 226;
            this.label13.Text = "多机编号";
            // 
            // textBox_AMRThreshold
            // 
            this.textBox_AMRThreshold.Location = new System.Drawing.Point(106, 211);
            this.textBox_AMRThreshold.Name = "textBox_AMRThreshold";
            this.textBox_AMRThreshold.Size = new System.Drawing.Size(74, 21);
            this.textBox_AMRThreshold.TabIndex = 225;
            this.textBox_AMRThreshold.Text = "0";
            this.textBox_AMRThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 214);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 224;
            this.label11.Text = "信噪比阈值";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.Location = new System.Drawing.Point(9, 188);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 223;
            this.label12.Text = "信噪比使能";
            // 
            // comboBox_AMREN
            // 
            this.comboBox_AMREN.FormattingEnabled = true;
            this.comboBox_AMREN.Items.AddRange(new object[] {
            "Enable",
            "Disable"});
            this.comboBox_AMREN.Location = new System.Drawing.Point(106, 185);
            this.comboBox_AMREN.Name = "comboBox_AMREN";
            this.comboBox_AMREN.Size = new System.Drawing.Size(74, 20);
            this.comboBox_AMREN.TabIndex = 222;
            this.comboBox_AMREN.Text = "Disable";
            this.comboBox_AMREN.SelectedIndexChanged += new System.EventHandler(this.comboBox_AMREN_SelectedIndexChanged);
            // 
            // FilterArg
            // 
            this.FilterArg.Location = new System.Drawing.Point(106, 135);
            this.FilterArg.Name = "FilterArg";
            this.FilterArg.Size = new System.Drawing.Size(74, 21);
            this.FilterArg.TabIndex = 217;
            this.FilterArg.Text = "0";
            this.FilterArg.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 137);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 216;
            this.label17.Text = "滤波参数";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(9, 115);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 215;
            this.label8.Text = "平滑滤波模式";
            // 
            // FilterType
            // 
            this.FilterType.FormattingEnabled = true;
            this.FilterType.Items.AddRange(new object[] {
            "DISABLE",
            "AVERAGE",
            "GAUSS"});
            this.FilterType.Location = new System.Drawing.Point(106, 112);
            this.FilterType.Name = "FilterType";
            this.FilterType.Size = new System.Drawing.Size(74, 20);
            this.FilterType.TabIndex = 214;
            this.FilterType.SelectedIndexChanged += new System.EventHandler(this.FilterType_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 213;
            this.label7.Text = "用户自定义ID";
            // 
            // UserDevID
            // 
            this.UserDevID.Location = new System.Drawing.Point(106, 20);
            this.UserDevID.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.UserDevID.Name = "UserDevID";
            this.UserDevID.Size = new System.Drawing.Size(74, 21);
            this.UserDevID.TabIndex = 176;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 46);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 193;
            this.label6.Text = "距离偏置";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // DistanceOffset
            // 
            this.DistanceOffset.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.DistanceOffset.Location = new System.Drawing.Point(106, 44);
            this.DistanceOffset.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.DistanceOffset.Minimum = new decimal(new int[] {
            65535,
            0,
            0,
            -2147483648});
            this.DistanceOffset.Name = "DistanceOffset";
            this.DistanceOffset.Size = new System.Drawing.Size(74, 21);
            this.DistanceOffset.TabIndex = 176;
            this.DistanceOffset.ValueChanged += new System.EventHandler(this.DistanceOffset_ValueChanged);
            // 
            // OptEnable
            // 
            this.OptEnable.BackColor = System.Drawing.SystemColors.Control;
            this.OptEnable.FormattingEnabled = true;
            this.OptEnable.Items.AddRange(new object[] {
            "Enable",
            "Disable"});
            this.OptEnable.Location = new System.Drawing.Point(106, 89);
            this.OptEnable.Name = "OptEnable";
            this.OptEnable.Size = new System.Drawing.Size(74, 20);
            this.OptEnable.TabIndex = 211;
            // 
            // GetDistOffset
            // 
            this.GetDistOffset.BackColor = System.Drawing.Color.DodgerBlue;
            this.GetDistOffset.Location = new System.Drawing.Point(122, 272);
            this.GetDistOffset.Name = "GetDistOffset";
            this.GetDistOffset.Size = new System.Drawing.Size(58, 29);
            this.GetDistOffset.TabIndex = 192;
            this.GetDistOffset.Text = "获取";
            this.GetDistOffset.UseVisualStyleBackColor = false;
            this.GetDistOffset.Click += new System.EventHandler(this.GetDistOffset_Click);
            // 
            // SetDistOffset
            // 
            this.SetDistOffset.BackColor = System.Drawing.Color.Red;
            this.SetDistOffset.Location = new System.Drawing.Point(11, 272);
            this.SetDistOffset.Name = "SetDistOffset";
            this.SetDistOffset.Size = new System.Drawing.Size(62, 29);
            this.SetDistOffset.TabIndex = 190;
            this.SetDistOffset.Text = "设置";
            this.SetDistOffset.UseVisualStyleBackColor = false;
            this.SetDistOffset.Click += new System.EventHandler(this.SetDistOffset_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 92);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "光学参数使能";
            // 
            // InterEnable
            // 
            this.InterEnable.BackColor = System.Drawing.SystemColors.Control;
            this.InterEnable.FormattingEnabled = true;
            this.InterEnable.Items.AddRange(new object[] {
            "Enable",
            "Disable"});
            this.InterEnable.Location = new System.Drawing.Point(106, 67);
            this.InterEnable.Name = "InterEnable";
            this.InterEnable.Size = new System.Drawing.Size(74, 20);
            this.InterEnable.TabIndex = 212;
            this.InterEnable.SelectedIndexChanged += new System.EventHandler(this.InterEnable_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "畸变检测";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown1.Location = new System.Drawing.Point(178, 237);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            40000,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(87, 21);
            this.numericUpDown1.TabIndex = 176;
            this.numericUpDown1.Value = new decimal(new int[] {
            700,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numericUpDown1);
            this.groupBox2.Controls.Add(this.label40);
            this.groupBox2.Controls.Add(this.super_hdr_max_integration);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.simple_hdr_medium_integration);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.textBox_qualtity_weak_serious);
            this.groupBox2.Controls.Add(this.simple_hdr_max_integration);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.textBox_qualtity_overexposed_serious);
            this.groupBox2.Controls.Add(this.button_GetAutoHDR);
            this.groupBox2.Controls.Add(this.textBox_super_hdr_frame_number);
            this.groupBox2.Controls.Add(this.button_SetAutoHDR);
            this.groupBox2.Controls.Add(this.comboBox_AutoHDRMode);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.textBox_qualtity_overexposed);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.textBox_qualtity_weak);
            this.groupBox2.Location = new System.Drawing.Point(3, 30);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(286, 307);
            this.groupBox2.TabIndex = 173;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "积分时间模式选择";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 239);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 12);
            this.label5.TabIndex = 180;
            this.label5.Text = "HDR_DISABLE手动积分时间";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(13, 172);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(137, 12);
            this.label40.TabIndex = 178;
            this.label40.Text = "SIMPLE_HDR最小积分时间";
            // 
            // super_hdr_max_integration
            // 
            this.super_hdr_max_integration.Location = new System.Drawing.Point(178, 213);
            this.super_hdr_max_integration.Name = "super_hdr_max_integration";
            this.super_hdr_max_integration.Size = new System.Drawing.Size(87, 21);
            this.super_hdr_max_integration.TabIndex = 171;
            this.super_hdr_max_integration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 216);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 12);
            this.label3.TabIndex = 170;
            this.label3.Text = "SUPER-HDR最大积分时间";
            // 
            // simple_hdr_medium_integration
            // 
            this.simple_hdr_medium_integration.Location = new System.Drawing.Point(178, 167);
            this.simple_hdr_medium_integration.Name = "simple_hdr_medium_integration";
            this.simple_hdr_medium_integration.Size = new System.Drawing.Size(87, 21);
            this.simple_hdr_medium_integration.TabIndex = 179;
            this.simple_hdr_medium_integration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(13, 148);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(137, 12);
            this.label39.TabIndex = 176;
            this.label39.Text = "SIMPLE_HDR最大积分时间";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(13, 123);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(125, 12);
            this.label22.TabIndex = 166;
            this.label22.Text = "AUTO-HDR信号极弱幅值";
            // 
            // textBox_qualtity_weak_serious
            // 
            this.textBox_qualtity_weak_serious.Location = new System.Drawing.Point(178, 120);
            this.textBox_qualtity_weak_serious.Name = "textBox_qualtity_weak_serious";
            this.textBox_qualtity_weak_serious.Size = new System.Drawing.Size(87, 21);
            this.textBox_qualtity_weak_serious.TabIndex = 167;
            this.textBox_qualtity_weak_serious.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // simple_hdr_max_integration
            // 
            this.simple_hdr_max_integration.Location = new System.Drawing.Point(178, 143);
            this.simple_hdr_max_integration.Name = "simple_hdr_max_integration";
            this.simple_hdr_max_integration.Size = new System.Drawing.Size(87, 21);
            this.simple_hdr_max_integration.TabIndex = 177;
            this.simple_hdr_max_integration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(13, 75);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(125, 12);
            this.label21.TabIndex = 164;
            this.label21.Text = "AUTO-HDR过度曝光幅值";
            // 
            // textBox_qualtity_overexposed_serious
            // 
            this.textBox_qualtity_overexposed_serious.Location = new System.Drawing.Point(178, 75);
            this.textBox_qualtity_overexposed_serious.Name = "textBox_qualtity_overexposed_serious";
            this.textBox_qualtity_overexposed_serious.Size = new System.Drawing.Size(87, 21);
            this.textBox_qualtity_overexposed_serious.TabIndex = 165;
            this.textBox_qualtity_overexposed_serious.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // button_GetAutoHDR
            // 
            this.button_GetAutoHDR.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_GetAutoHDR.Location = new System.Drawing.Point(169, 261);
            this.button_GetAutoHDR.Name = "button_GetAutoHDR";
            this.button_GetAutoHDR.Size = new System.Drawing.Size(87, 32);
            this.button_GetAutoHDR.TabIndex = 163;
            this.button_GetAutoHDR.Text = "获取";
            this.button_GetAutoHDR.UseVisualStyleBackColor = false;
            this.button_GetAutoHDR.Click += new System.EventHandler(this.button_GetAutoHDR_Click);
            // 
            // textBox_super_hdr_frame_number
            // 
            this.textBox_super_hdr_frame_number.Location = new System.Drawing.Point(178, 190);
            this.textBox_super_hdr_frame_number.Name = "textBox_super_hdr_frame_number";
            this.textBox_super_hdr_frame_number.Size = new System.Drawing.Size(87, 21);
            this.textBox_super_hdr_frame_number.TabIndex = 141;
            this.textBox_super_hdr_frame_number.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // button_SetAutoHDR
            // 
            this.button_SetAutoHDR.BackColor = System.Drawing.Color.Red;
            this.button_SetAutoHDR.Location = new System.Drawing.Point(15, 261);
            this.button_SetAutoHDR.Name = "button_SetAutoHDR";
            this.button_SetAutoHDR.Size = new System.Drawing.Size(87, 32);
            this.button_SetAutoHDR.TabIndex = 160;
            this.button_SetAutoHDR.Text = "设置";
            this.button_SetAutoHDR.UseVisualStyleBackColor = false;
            this.button_SetAutoHDR.Click += new System.EventHandler(this.button_SetAutoHDR_Click);
            // 
            // comboBox_AutoHDRMode
            // 
            this.comboBox_AutoHDRMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comboBox_AutoHDRMode.FormattingEnabled = true;
            this.comboBox_AutoHDRMode.Items.AddRange(new object[] {
            "HDR-DISABLE",
            "AUTO-HDR",
            "SUPER-HDR",
            "SIMPLE-HDR"});
            this.comboBox_AutoHDRMode.Location = new System.Drawing.Point(92, 24);
            this.comboBox_AutoHDRMode.Name = "comboBox_AutoHDRMode";
            this.comboBox_AutoHDRMode.Size = new System.Drawing.Size(153, 20);
            this.comboBox_AutoHDRMode.TabIndex = 138;
            this.comboBox_AutoHDRMode.SelectedIndexChanged += new System.EventHandler(this.comboBox_AutoHDRMode_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label19.Location = new System.Drawing.Point(11, 27);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(72, 12);
            this.label19.TabIndex = 139;
            this.label19.Text = "HDR 模式：";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(13, 193);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(107, 12);
            this.label23.TabIndex = 140;
            this.label23.Text = "SUPER-HDR合成帧数";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(13, 56);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(101, 12);
            this.label24.TabIndex = 142;
            this.label24.Text = "AUTO-HDR曝光幅值";
            // 
            // textBox_qualtity_overexposed
            // 
            this.textBox_qualtity_overexposed.Location = new System.Drawing.Point(178, 53);
            this.textBox_qualtity_overexposed.Name = "textBox_qualtity_overexposed";
            this.textBox_qualtity_overexposed.Size = new System.Drawing.Size(87, 21);
            this.textBox_qualtity_overexposed.TabIndex = 143;
            this.textBox_qualtity_overexposed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(13, 99);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(113, 12);
            this.label44.TabIndex = 144;
            this.label44.Text = "AUTO-HDR信号弱幅值";
            // 
            // textBox_qualtity_weak
            // 
            this.textBox_qualtity_weak.Location = new System.Drawing.Point(178, 97);
            this.textBox_qualtity_weak.Name = "textBox_qualtity_weak";
            this.textBox_qualtity_weak.Size = new System.Drawing.Size(87, 21);
            this.textBox_qualtity_weak.TabIndex = 145;
            this.textBox_qualtity_weak.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GpioSetting
            // 
            this.GpioSetting.Controls.Add(this.button3);
            this.GpioSetting.Controls.Add(this.button4);
            this.GpioSetting.Controls.Add(this.label18);
            this.GpioSetting.Controls.Add(this.Polarity);
            this.GpioSetting.Controls.Add(this.label4);
            this.GpioSetting.Controls.Add(this.Enable);
            this.GpioSetting.Controls.Add(this.label20);
            this.GpioSetting.Controls.Add(this.OutputType);
            this.GpioSetting.Cursor = System.Windows.Forms.Cursors.Default;
            this.GpioSetting.Location = new System.Drawing.Point(304, 349);
            this.GpioSetting.Name = "GpioSetting";
            this.GpioSetting.Size = new System.Drawing.Size(202, 121);
            this.GpioSetting.TabIndex = 239;
            this.GpioSetting.TabStop = false;
            this.GpioSetting.Text = "GPIO 输入设置";
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.DodgerBlue;
            this.button3.Location = new System.Drawing.Point(122, 84);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(62, 32);
            this.button3.TabIndex = 180;
            this.button3.Text = "获取";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.Red;
            this.button4.Location = new System.Drawing.Point(27, 84);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(62, 32);
            this.button4.TabIndex = 179;
            this.button4.Text = "设置";
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label18.Location = new System.Drawing.Point(22, 41);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 12);
            this.label18.TabIndex = 178;
            this.label18.Text = "GPIO极性";
            // 
            // Polarity
            // 
            this.Polarity.FormattingEnabled = true;
            this.Polarity.Items.AddRange(new object[] {
            "LOW",
            "HIGH"});
            this.Polarity.Location = new System.Drawing.Point(96, 38);
            this.Polarity.Name = "Polarity";
            this.Polarity.Size = new System.Drawing.Size(84, 20);
            this.Polarity.TabIndex = 177;
            this.Polarity.Text = "LOW";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(20, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 176;
            this.label4.Text = "GPIO功能";
            // 
            // Enable
            // 
            this.Enable.FormattingEnabled = true;
            this.Enable.Items.AddRange(new object[] {
            "DISABLE",
            "CAPTURE START"});
            this.Enable.Location = new System.Drawing.Point(95, 62);
            this.Enable.Name = "Enable";
            this.Enable.Size = new System.Drawing.Size(85, 20);
            this.Enable.TabIndex = 175;
            this.Enable.Text = "DISABLE";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label20.Location = new System.Drawing.Point(22, 19);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(53, 12);
            this.label20.TabIndex = 66;
            this.label20.Text = "选择GPIO";
            // 
            // OutputType
            // 
            this.OutputType.FormattingEnabled = true;
            this.OutputType.Items.AddRange(new object[] {
            "GPIN_1"});
            this.OutputType.Location = new System.Drawing.Point(96, 16);
            this.OutputType.Name = "OutputType";
            this.OutputType.Size = new System.Drawing.Size(84, 20);
            this.OutputType.TabIndex = 65;
            this.OutputType.Text = "GPIN_1";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.button_getKalman);
            this.groupBox8.Controls.Add(this.textBox_gNumCheck);
            this.groupBox8.Controls.Add(this.label55);
            this.groupBox8.Controls.Add(this.button_setKalman);
            this.groupBox8.Controls.Add(this.textBox_KalmanK);
            this.groupBox8.Controls.Add(this.label45);
            this.groupBox8.Controls.Add(this.textBox_KalmanThr);
            this.groupBox8.Controls.Add(this.label47);
            this.groupBox8.Controls.Add(this.comboBox_Kalman);
            this.groupBox8.Controls.Add(this.label46);
            this.groupBox8.Location = new System.Drawing.Point(3, 346);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(286, 124);
            this.groupBox8.TabIndex = 273;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "距离滤波器设置";
            // 
            // button_getKalman
            // 
            this.button_getKalman.BackColor = System.Drawing.Color.DodgerBlue;
            this.button_getKalman.Location = new System.Drawing.Point(203, 84);
            this.button_getKalman.Name = "button_getKalman";
            this.button_getKalman.Size = new System.Drawing.Size(62, 29);
            this.button_getKalman.TabIndex = 211;
            this.button_getKalman.Text = "获取";
            this.button_getKalman.UseVisualStyleBackColor = false;
            this.button_getKalman.Click += new System.EventHandler(this.button_getKalman_Click);
            // 
            // textBox_gNumCheck
            // 
            this.textBox_gNumCheck.Location = new System.Drawing.Point(90, 92);
            this.textBox_gNumCheck.Name = "textBox_gNumCheck";
            this.textBox_gNumCheck.Size = new System.Drawing.Size(90, 21);
            this.textBox_gNumCheck.TabIndex = 210;
            this.textBox_gNumCheck.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(9, 97);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(77, 12);
            this.label55.TabIndex = 209;
            this.label55.Text = "阈值检查帧数";
            // 
            // button_setKalman
            // 
            this.button_setKalman.BackColor = System.Drawing.Color.Red;
            this.button_setKalman.Location = new System.Drawing.Point(203, 19);
            this.button_setKalman.Name = "button_setKalman";
            this.button_setKalman.Size = new System.Drawing.Size(62, 29);
            this.button_setKalman.TabIndex = 208;
            this.button_setKalman.Text = "设置";
            this.button_setKalman.UseVisualStyleBackColor = false;
            this.button_setKalman.Click += new System.EventHandler(this.button_setKalman_Click);
            // 
            // textBox_KalmanK
            // 
            this.textBox_KalmanK.Location = new System.Drawing.Point(90, 64);
            this.textBox_KalmanK.Name = "textBox_KalmanK";
            this.textBox_KalmanK.Size = new System.Drawing.Size(90, 21);
            this.textBox_KalmanK.TabIndex = 207;
            this.textBox_KalmanK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(9, 69);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(59, 12);
            this.label45.TabIndex = 206;
            this.label45.Text = "比例系数K";
            // 
            // textBox_KalmanThr
            // 
            this.textBox_KalmanThr.Location = new System.Drawing.Point(90, 36);
            this.textBox_KalmanThr.Name = "textBox_KalmanThr";
            this.textBox_KalmanThr.Size = new System.Drawing.Size(90, 21);
            this.textBox_KalmanThr.TabIndex = 205;
            this.textBox_KalmanThr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(9, 40);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(53, 12);
            this.label47.TabIndex = 204;
            this.label47.Text = "噪声阈值";
            // 
            // comboBox_Kalman
            // 
            this.comboBox_Kalman.FormattingEnabled = true;
            this.comboBox_Kalman.Items.AddRange(new object[] {
            "DISABLE",
            "SIMPLE-KALMAN"});
            this.comboBox_Kalman.Location = new System.Drawing.Point(90, 14);
            this.comboBox_Kalman.Name = "comboBox_Kalman";
            this.comboBox_Kalman.Size = new System.Drawing.Size(90, 20);
            this.comboBox_Kalman.TabIndex = 174;
            this.comboBox_Kalman.Text = "DISABLE";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label46.Location = new System.Drawing.Point(9, 19);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(31, 12);
            this.label46.TabIndex = 171;
            this.label46.Text = "模式";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(523, 25);
            this.menuStrip1.TabIndex = 274;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关于ToolStripMenuItem});
            this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
            this.帮助ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.帮助ToolStripMenuItem.Text = "帮助";
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.关于ToolStripMenuItem.Text = "关于高级参数";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // timer_UpDateGUI
            // 
            this.timer_UpDateGUI.Enabled = true;
            this.timer_UpDateGUI.Tick += new System.EventHandler(this.timer_UpDateGUI_Tick);
            // 
            // AdvanceParamSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(523, 471);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.GpioSetting);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox7);
            this.Name = "AdvanceParamSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "高级参数设定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvanceParamSettings_FormClosing);
            this.Load += new System.EventHandler(this.AdvanceParamSettings_Load);
            this.SizeChanged += new System.EventHandler(this.AdvanceParamSettings_SizeChanged);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UserDevID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DistanceOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.GpioSetting.ResumeLayout(false);
            this.GpioSetting.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox InterEnable;
        private System.Windows.Forms.ComboBox OutputType;
        private System.Windows.Forms.ComboBox OptEnable;
        private System.Windows.Forms.ComboBox Enable;
        private System.Windows.Forms.ComboBox Polarity;
        private System.Windows.Forms.NumericUpDown DistanceOffset;
        private System.Windows.Forms.ComboBox comboBox_AutoHDRMode;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Timer timer_UpDateGUI;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox_qualtity_weak_serious;
        private System.Windows.Forms.TextBox textBox_super_hdr_frame_number;
        private System.Windows.Forms.TextBox textBox_qualtity_overexposed_serious;
        private System.Windows.Forms.TextBox textBox_qualtity_weak;
        private System.Windows.Forms.TextBox textBox_qualtity_overexposed;
        private System.Windows.Forms.TextBox super_hdr_max_integration;
        private System.Windows.Forms.TextBox simple_hdr_max_integration;
        private System.Windows.Forms.Button button_GetAutoHDR;
        private System.Windows.Forms.Button button_SetAutoHDR;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.ComboBox multi;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBox_AMRThreshold;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBox_AMREN;
        private System.Windows.Forms.TextBox simple_hdr_medium_integration;
        private System.Windows.Forms.ComboBox comboBox_Kalman;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox textBox_KalmanThr;
        private System.Windows.Forms.TextBox textBox_AmpMin;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.TextBox textBox_gNumCheck;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox textBox_KalmanK;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox FilterArg;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox GpioSetting;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button GetDistOffset;
        private System.Windows.Forms.Button SetDistOffset;
        private System.Windows.Forms.Button button_getKalman;
        private System.Windows.Forms.Button button_setKalman;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.NumericUpDown UserDevID;
        private System.Windows.Forms.ComboBox FilterType;

    }
}
