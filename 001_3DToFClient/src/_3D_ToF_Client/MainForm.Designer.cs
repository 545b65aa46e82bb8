using System.Drawing;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    partial class MainForm
    {
        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// 各控件的初始 Checked/Value 先于事件绑定设置 (此时 HE201 与 g_params 尚为 null)。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.连接ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.断开连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.开始ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单步测量ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToUserProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearUserProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.retoreFactoryProfileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveClientConfigurationFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectTheClientConfigurationFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重置波特率ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存通信配置ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.高级参数设定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.敏感区域设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.边缘滤波使能ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.心跳检测toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.距离滤波ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.langToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.固件升级ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设备信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.系统错误ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.ConnectStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SerialNumberToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FWToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.COMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_dist = new System.Windows.Forms.TextBox();
            this.label_dist = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_Sat = new System.Windows.Forms.TextBox();
            this.label_Amplitude = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label_heart = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButton_SimplePacket = new System.Windows.Forms.RadioButton();
            this.radioButton_FullPacket = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButton_2D = new System.Windows.Forms.RadioButton();
            this.radioButton_3D = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.textBox_Angle = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.textBox_hight = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox_ConvertPointCloud = new System.Windows.Forms.CheckBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.StartRecording = new System.Windows.Forms.Button();
            this.StopRecRep = new System.Windows.Forms.Button();
            this.StartReplay = new System.Windows.Forms.Button();
            this.radioButton_RecDepthData = new System.Windows.Forms.RadioButton();
            this.radioButton_RecPointData = new System.Windows.Forms.RadioButton();
            this.RecordingName = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.trackBar_fps_set = new System.Windows.Forms.TrackBar();
            this.button_zt = new System.Windows.Forms.Button();
            this.label59 = new System.Windows.Forms.Label();
            this.label_fps_tip = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.label69 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label78 = new System.Windows.Forms.Label();
            this.numericUpDown_connected_pix_num_thre = new System.Windows.Forms.NumericUpDown();
            this.label66 = new System.Windows.Forms.Label();
            this.textBox_obstale = new System.Windows.Forms.TextBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.button_CreatServer = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.ClearPointCloud = new System.Windows.Forms.Button();
            this.sceneControl1 = new SharpGL.SceneControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer_updateUI = new System.Windows.Forms.Timer(this.components);
            this.timer_replay = new System.Windows.Forms.Timer(this.components);
            this.timer_tock = new System.Windows.Forms.Timer(this.components);
            this.timer_keepAlive = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.menuStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_fps_set)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_connected_pix_num_thre)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1 (主菜单)
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.连接ToolStripMenuItem,
            this.开始ToolStripMenuItem,
            this.单步测量ToolStripMenuItem,
            this.advanceToolStripMenuItem,
            this.langToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.系统错误ToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1020, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 连接ToolStripMenuItem
            // 
            this.连接ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.连接ToolStripMenuItem1,
            this.断开连接ToolStripMenuItem});
            this.连接ToolStripMenuItem.Name = "连接ToolStripMenuItem";
            this.连接ToolStripMenuItem.Text = "连接";
            this.连接ToolStripMenuItem1.Name = "连接ToolStripMenuItem1";
            this.连接ToolStripMenuItem1.Text = "连接";
            this.连接ToolStripMenuItem1.Click += new System.EventHandler(this.连接ToolStripMenuItem1_Click);
            this.断开连接ToolStripMenuItem.Name = "断开连接ToolStripMenuItem";
            this.断开连接ToolStripMenuItem.Text = "断开连接";
            this.断开连接ToolStripMenuItem.Click += new System.EventHandler(this.断开连接ToolStripMenuItem_Click);
            // 
            // 开始ToolStripMenuItem / 单步测量ToolStripMenuItem
            // 
            this.开始ToolStripMenuItem.BackColor = System.Drawing.Color.Lime;
            this.开始ToolStripMenuItem.Name = "开始ToolStripMenuItem";
            this.开始ToolStripMenuItem.Text = "开始";
            this.开始ToolStripMenuItem.Click += new System.EventHandler(this.开始ToolStripMenuItem_Click);
            this.单步测量ToolStripMenuItem.Name = "单步测量ToolStripMenuItem";
            this.单步测量ToolStripMenuItem.Text = "单步测量";
            this.单步测量ToolStripMenuItem.Click += new System.EventHandler(this.单步测量ToolStripMenuItem_Click);
            // 
            // advanceToolStripMenuItem (高级)
            // 
            this.advanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToUserProfileToolStripMenuItem,
            this.clearUserProfileToolStripMenuItem,
            this.retoreFactoryProfileToolStripMenuItem,
            this.saveClientConfigurationFileToolStripMenuItem,
            this.selectTheClientConfigurationFileToolStripMenuItem,
            this.重置波特率ToolStripMenuItem,
            this.保存通信配置ToolStripMenuItem1,
            this.高级参数设定ToolStripMenuItem,
            this.敏感区域设置ToolStripMenuItem,
            this.边缘滤波使能ToolStripMenuItem,
            this.心跳检测toolStripMenuItem,
            this.距离滤波ToolStripMenuItem});
            this.advanceToolStripMenuItem.Name = "advanceToolStripMenuItem";
            this.advanceToolStripMenuItem.Text = "高级";
            this.advanceToolStripMenuItem.Click += new System.EventHandler(this.advanceToolStripMenuItem_Click);
            this.saveToUserProfileToolStripMenuItem.Name = "saveToUserProfileToolStripMenuItem";
            this.saveToUserProfileToolStripMenuItem.Text = "保存用户配置";
            this.saveToUserProfileToolStripMenuItem.Click += new System.EventHandler(this.saveToUserProfileToolStripMenuItem_Click);
            this.clearUserProfileToolStripMenuItem.Name = "clearUserProfileToolStripMenuItem";
            this.clearUserProfileToolStripMenuItem.Text = "清除用户配置";
            this.clearUserProfileToolStripMenuItem.Click += new System.EventHandler(this.clearUserProfileToolStripMenuItem_Click);
            this.retoreFactoryProfileToolStripMenuItem.Name = "retoreFactoryProfileToolStripMenuItem";
            this.retoreFactoryProfileToolStripMenuItem.Text = "恢复出厂配置";
            this.retoreFactoryProfileToolStripMenuItem.Click += new System.EventHandler(this.retoreFactoryProfileToolStripMenuItem_Click);
            this.saveClientConfigurationFileToolStripMenuItem.Name = "saveClientConfigurationFileToolStripMenuItem";
            this.saveClientConfigurationFileToolStripMenuItem.Text = "保存客户端配置文件";
            this.saveClientConfigurationFileToolStripMenuItem.Click += new System.EventHandler(this.saveClientConfigurationFileToolStripMenuItem_Click);
            this.selectTheClientConfigurationFileToolStripMenuItem.Name = "selectTheClientConfigurationFileToolStripMenuItem";
            this.selectTheClientConfigurationFileToolStripMenuItem.Text = "加载客户端配置文件";
            this.selectTheClientConfigurationFileToolStripMenuItem.Click += new System.EventHandler(this.selectTheClientConfigurationFileToolStripMenuItem_Click);
            this.重置波特率ToolStripMenuItem.Name = "重置波特率ToolStripMenuItem";
            this.重置波特率ToolStripMenuItem.Text = "重置波特率";
            this.重置波特率ToolStripMenuItem.Click += new System.EventHandler(this.重置波特率ToolStripMenuItem_Click);
            this.保存通信配置ToolStripMenuItem1.Name = "保存通信配置ToolStripMenuItem1";
            this.保存通信配置ToolStripMenuItem1.Text = "保存通信配置";
            this.保存通信配置ToolStripMenuItem1.Click += new System.EventHandler(this.保存通信配置ToolStripMenuItem1_Click);
            this.高级参数设定ToolStripMenuItem.Name = "高级参数设定ToolStripMenuItem";
            this.高级参数设定ToolStripMenuItem.Text = "高级参数设定";
            this.高级参数设定ToolStripMenuItem.Click += new System.EventHandler(this.高级参数设定ToolStripMenuItem_Click);
            this.敏感区域设置ToolStripMenuItem.Name = "敏感区域设置ToolStripMenuItem";
            this.敏感区域设置ToolStripMenuItem.Text = "敏感区域设置";
            this.敏感区域设置ToolStripMenuItem.Click += new System.EventHandler(this.敏感区域设置ToolStripMenuItem_Click);
            // 边缘滤波、心跳检测由事件处理自己切换 Checked，故 CheckOnClick = false
            this.边缘滤波使能ToolStripMenuItem.CheckOnClick = false;
            this.边缘滤波使能ToolStripMenuItem.Name = "边缘滤波使能ToolStripMenuItem";
            this.边缘滤波使能ToolStripMenuItem.Text = "边缘滤波使能";
            this.边缘滤波使能ToolStripMenuItem.Click += new System.EventHandler(this.边缘滤波使能ToolStripMenuItem_Click);
            this.心跳检测toolStripMenuItem.CheckOnClick = false;
            this.心跳检测toolStripMenuItem.Name = "心跳检测toolStripMenuItem";
            this.心跳检测toolStripMenuItem.Text = "心跳检测";
            this.心跳检测toolStripMenuItem.Click += new System.EventHandler(this.心跳检测toolStripMenuItem_Click);
            this.距离滤波ToolStripMenuItem.Name = "距离滤波ToolStripMenuItem";
            this.距离滤波ToolStripMenuItem.Text = "距离滤波";
            this.距离滤波ToolStripMenuItem.Click += new System.EventHandler(this.距离滤波ToolStripMenuItem_Click);
            // 
            // langToolStripMenuItem (语言)
            // 
            this.langToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chineseToolStripMenuItem,
            this.englishToolStripMenuItem});
            this.langToolStripMenuItem.Name = "langToolStripMenuItem";
            this.langToolStripMenuItem.Text = "语言/Language";
            this.chineseToolStripMenuItem.Checked = true;
            this.chineseToolStripMenuItem.Name = "chineseToolStripMenuItem";
            this.chineseToolStripMenuItem.Text = "中文";
            this.chineseToolStripMenuItem.Click += new System.EventHandler(this.chineseToolStripMenuItem_Click);
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem (帮助)
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.固件升级ToolStripMenuItem,
            this.设备信息ToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "帮助";
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "关于";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.固件升级ToolStripMenuItem.Name = "固件升级ToolStripMenuItem";
            this.固件升级ToolStripMenuItem.Text = "固件升级";
            this.固件升级ToolStripMenuItem.Click += new System.EventHandler(this.固件升级ToolStripMenuItem_Click);
            this.设备信息ToolStripMenuItem.Name = "设备信息ToolStripMenuItem";
            this.设备信息ToolStripMenuItem.Text = "设备信息";
            this.设备信息ToolStripMenuItem.Click += new System.EventHandler(this.设备信息ToolStripMenuItem_Click);
            // 
            // 系统错误ToolStripMenuItem (出错时显示)
            // 
            this.系统错误ToolStripMenuItem.BackColor = System.Drawing.Color.Red;
            this.系统错误ToolStripMenuItem.Name = "系统错误ToolStripMenuItem";
            this.系统错误ToolStripMenuItem.Text = "系统错误";
            this.系统错误ToolStripMenuItem.Visible = false;
            this.系统错误ToolStripMenuItem.Click += new System.EventHandler(this.系统错误ToolStripMenuItem_Click);
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = " ";
            // 
            // menuStrip2 (状态栏)
            // 
            this.menuStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectStatusToolStripMenuItem,
            this.SNToolStripMenuItem,
            this.SerialNumberToolStripMenuItem,
            this.FWToolStripMenuItem,
            this.VersionToolStripMenuItem,
            this.COMToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 656);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(1020, 24);
            this.menuStrip2.TabIndex = 2;
            this.menuStrip2.Text = "menuStrip2";
            this.menuStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip2_ItemClicked);
            this.ConnectStatusToolStripMenuItem.Name = "ConnectStatusToolStripMenuItem";
            this.ConnectStatusToolStripMenuItem.Text = "未连接";
            this.SNToolStripMenuItem.Name = "SNToolStripMenuItem";
            this.SNToolStripMenuItem.Text = "序列号:";
            this.SerialNumberToolStripMenuItem.Name = "SerialNumberToolStripMenuItem";
            this.SerialNumberToolStripMenuItem.Text = "-";
            this.FWToolStripMenuItem.Name = "FWToolStripMenuItem";
            this.FWToolStripMenuItem.Text = "固件版本:";
            this.VersionToolStripMenuItem.Name = "VersionToolStripMenuItem";
            this.VersionToolStripMenuItem.Text = "-";
            this.COMToolStripMenuItem.Name = "COMToolStripMenuItem";
            this.COMToolStripMenuItem.Text = "-";
            // 
            // splitContainer1: 左侧为参数页，右侧为视图
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(1020, 631);
            this.splitContainer1.SplitterDistance = 330;
            this.splitContainer1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(330, 631);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1 (测量)
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.groupBox6);
            this.tabPage1.Controls.Add(this.trackBar1);
            this.tabPage1.Controls.Add(this.numericUpDown4);
            this.tabPage1.Controls.Add(this.trackBar2);
            this.tabPage1.Controls.Add(this.numericUpDown5);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(322, 605);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "测量";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox3 (测量数据)
            // 
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.textBox_dist);
            this.groupBox3.Controls.Add(this.label_dist);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.textBox_Sat);
            this.groupBox3.Controls.Add(this.label_Amplitude);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.textBox2);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.label_heart);
            this.groupBox3.Location = new System.Drawing.Point(6, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(308, 150);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "测量数据";
            this.label4.Location = new System.Drawing.Point(10, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 20);
            this.label4.Text = "平均距离";
            this.textBox_dist.Location = new System.Drawing.Point(115, 22);
            this.textBox_dist.Name = "textBox_dist";
            this.textBox_dist.ReadOnly = true;
            this.textBox_dist.Size = new System.Drawing.Size(120, 21);
            this.textBox_dist.TabIndex = 1;
            this.label_dist.Location = new System.Drawing.Point(240, 25);
            this.label_dist.Name = "label_dist";
            this.label_dist.Size = new System.Drawing.Size(40, 20);
            this.label_dist.Text = "mm";
            this.label6.Location = new System.Drawing.Point(10, 55);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 20);
            this.label6.Text = "饱和数量";
            this.textBox_Sat.Location = new System.Drawing.Point(115, 52);
            this.textBox_Sat.Name = "textBox_Sat";
            this.textBox_Sat.ReadOnly = true;
            this.textBox_Sat.Size = new System.Drawing.Size(120, 21);
            this.textBox_Sat.TabIndex = 2;
            this.label_Amplitude.Location = new System.Drawing.Point(240, 55);
            this.label_Amplitude.Name = "label_Amplitude";
            this.label_Amplitude.Size = new System.Drawing.Size(40, 20);
            this.label_Amplitude.Text = "px";
            this.label15.Location = new System.Drawing.Point(10, 85);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 20);
            this.label15.Text = "最小距离";
            this.textBox2.Location = new System.Drawing.Point(115, 82);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(120, 21);
            this.textBox2.TabIndex = 3;
            this.label14.Location = new System.Drawing.Point(240, 85);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 20);
            this.label14.Text = "mm";
            this.label11.Location = new System.Drawing.Point(10, 115);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 20);
            this.label11.Text = "FPS";
            this.textBox1.Location = new System.Drawing.Point(115, 112);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(120, 21);
            this.textBox1.TabIndex = 4;
            this.label_heart.ForeColor = System.Drawing.Color.Red;
            this.label_heart.Location = new System.Drawing.Point(240, 115);
            this.label_heart.Name = "label_heart";
            this.label_heart.Size = new System.Drawing.Size(60, 20);
            this.label_heart.Text = "♥";
            this.label_heart.Visible = false;
            // 
            // groupBox2 (输出数据类型)
            // 
            this.groupBox2.Controls.Add(this.radioButton_SimplePacket);
            this.groupBox2.Controls.Add(this.radioButton_FullPacket);
            this.groupBox2.Location = new System.Drawing.Point(6, 162);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(308, 55);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "输出数据类型";
            this.radioButton_SimplePacket.Location = new System.Drawing.Point(10, 22);
            this.radioButton_SimplePacket.Name = "radioButton_SimplePacket";
            this.radioButton_SimplePacket.Size = new System.Drawing.Size(140, 22);
            this.radioButton_SimplePacket.TabIndex = 0;
            this.radioButton_SimplePacket.Text = "简单数据包";
            this.radioButton_FullPacket.Checked = true;
            this.radioButton_FullPacket.Location = new System.Drawing.Point(155, 22);
            this.radioButton_FullPacket.Name = "radioButton_FullPacket";
            this.radioButton_FullPacket.Size = new System.Drawing.Size(140, 22);
            this.radioButton_FullPacket.TabIndex = 1;
            this.radioButton_FullPacket.TabStop = true;
            this.radioButton_FullPacket.Text = "完整数据包";
            // 
            // groupBox4 (图像模式)
            // 
            this.groupBox4.Controls.Add(this.radioButton_2D);
            this.groupBox4.Controls.Add(this.radioButton_3D);
            this.groupBox4.Location = new System.Drawing.Point(6, 223);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(308, 55);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "图像模式";
            this.radioButton_2D.Location = new System.Drawing.Point(10, 22);
            this.radioButton_2D.Name = "radioButton_2D";
            this.radioButton_2D.Size = new System.Drawing.Size(140, 22);
            this.radioButton_2D.TabIndex = 0;
            this.radioButton_2D.Text = "灰度模式";
            this.radioButton_3D.Checked = true;
            this.radioButton_3D.Location = new System.Drawing.Point(155, 22);
            this.radioButton_3D.Name = "radioButton_3D";
            this.radioButton_3D.Size = new System.Drawing.Size(140, 22);
            this.radioButton_3D.TabIndex = 1;
            this.radioButton_3D.TabStop = true;
            this.radioButton_3D.Text = "深度模式";
            // 
            // groupBox6 (安装位置)
            // 
            this.groupBox6.Controls.Add(this.label29);
            this.groupBox6.Controls.Add(this.textBox_Angle);
            this.groupBox6.Controls.Add(this.label30);
            this.groupBox6.Controls.Add(this.textBox_hight);
            this.groupBox6.Controls.Add(this.button1);
            this.groupBox6.Controls.Add(this.checkBox_ConvertPointCloud);
            this.groupBox6.Location = new System.Drawing.Point(6, 284);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(308, 115);
            this.groupBox6.TabIndex = 3;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "安装位置";
            this.label29.Location = new System.Drawing.Point(10, 25);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(80, 20);
            this.label29.Text = "角度";
            this.textBox_Angle.Location = new System.Drawing.Point(95, 22);
            this.textBox_Angle.Name = "textBox_Angle";
            this.textBox_Angle.Size = new System.Drawing.Size(90, 21);
            this.textBox_Angle.TabIndex = 0;
            this.textBox_Angle.Text = "0";
            this.label30.Location = new System.Drawing.Point(10, 55);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(80, 20);
            this.label30.Text = "高度";
            this.textBox_hight.Location = new System.Drawing.Point(95, 52);
            this.textBox_hight.Name = "textBox_hight";
            this.textBox_hight.Size = new System.Drawing.Size(90, 21);
            this.textBox_hight.TabIndex = 1;
            this.textBox_hight.Text = "0";
            this.button1.Location = new System.Drawing.Point(200, 20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 55);
            this.button1.TabIndex = 2;
            this.button1.Text = "设置";
            this.button1.UseVisualStyleBackColor = true;
            this.checkBox_ConvertPointCloud.Location = new System.Drawing.Point(10, 84);
            this.checkBox_ConvertPointCloud.Name = "checkBox_ConvertPointCloud";
            this.checkBox_ConvertPointCloud.Size = new System.Drawing.Size(280, 22);
            this.checkBox_ConvertPointCloud.TabIndex = 3;
            this.checkBox_ConvertPointCloud.Text = "旋转使能";
            // 
            // trackBar1/numericUpDown4, trackBar2/numericUpDown5: 颜色调试 (由构造函数隐藏)
            // 
            this.trackBar1.Location = new System.Drawing.Point(6, 410);
            this.trackBar1.Maximum = 10000;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(220, 45);
            this.trackBar1.TabIndex = 4;
            this.trackBar1.TickFrequency = 1000;
            this.numericUpDown4.Location = new System.Drawing.Point(234, 414);
            this.numericUpDown4.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown4.TabIndex = 5;
            this.trackBar2.Location = new System.Drawing.Point(6, 460);
            this.trackBar2.Maximum = 10000;
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new System.Drawing.Size(220, 45);
            this.trackBar2.TabIndex = 6;
            this.trackBar2.TickFrequency = 1000;
            this.numericUpDown5.Location = new System.Drawing.Point(234, 464);
            this.numericUpDown5.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown5.TabIndex = 7;
            this.numericUpDown5.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            // 
            // tabPage2 (录制回放)
            // 
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(322, 605);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "录制回放";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5 (录制与回放)
            // 
            this.groupBox5.Controls.Add(this.StartRecording);
            this.groupBox5.Controls.Add(this.StopRecRep);
            this.groupBox5.Controls.Add(this.StartReplay);
            this.groupBox5.Controls.Add(this.radioButton_RecDepthData);
            this.groupBox5.Controls.Add(this.radioButton_RecPointData);
            this.groupBox5.Controls.Add(this.RecordingName);
            this.groupBox5.Controls.Add(this.label58);
            this.groupBox5.Controls.Add(this.trackBar_fps_set);
            this.groupBox5.Controls.Add(this.button_zt);
            this.groupBox5.Controls.Add(this.label59);
            this.groupBox5.Controls.Add(this.label_fps_tip);
            this.groupBox5.Controls.Add(this.button2);
            this.groupBox5.Controls.Add(this.button3);
            this.groupBox5.Location = new System.Drawing.Point(6, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(308, 275);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "录制与回放";
            this.StartRecording.Location = new System.Drawing.Point(10, 22);
            this.StartRecording.Name = "StartRecording";
            this.StartRecording.Size = new System.Drawing.Size(90, 30);
            this.StartRecording.TabIndex = 0;
            this.StartRecording.Text = "录制";
            this.StartRecording.UseVisualStyleBackColor = true;
            this.StopRecRep.Enabled = false;
            this.StopRecRep.Location = new System.Drawing.Point(108, 22);
            this.StopRecRep.Name = "StopRecRep";
            this.StopRecRep.Size = new System.Drawing.Size(90, 30);
            this.StopRecRep.TabIndex = 1;
            this.StopRecRep.Text = "停止";
            this.StopRecRep.UseVisualStyleBackColor = true;
            this.StartReplay.Location = new System.Drawing.Point(206, 22);
            this.StartReplay.Name = "StartReplay";
            this.StartReplay.Size = new System.Drawing.Size(90, 30);
            this.StartReplay.TabIndex = 2;
            this.StartReplay.Text = "回放";
            this.StartReplay.UseVisualStyleBackColor = true;
            this.radioButton_RecDepthData.Checked = true;
            this.radioButton_RecDepthData.Location = new System.Drawing.Point(10, 60);
            this.radioButton_RecDepthData.Name = "radioButton_RecDepthData";
            this.radioButton_RecDepthData.Size = new System.Drawing.Size(140, 22);
            this.radioButton_RecDepthData.TabIndex = 3;
            this.radioButton_RecDepthData.TabStop = true;
            this.radioButton_RecDepthData.Text = "深度数据";
            this.radioButton_RecPointData.Location = new System.Drawing.Point(155, 60);
            this.radioButton_RecPointData.Name = "radioButton_RecPointData";
            this.radioButton_RecPointData.Size = new System.Drawing.Size(140, 22);
            this.radioButton_RecPointData.TabIndex = 4;
            this.radioButton_RecPointData.Text = "点云数据";
            this.RecordingName.BackColor = System.Drawing.Color.White;
            this.RecordingName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RecordingName.Location = new System.Drawing.Point(10, 90);
            this.RecordingName.Name = "RecordingName";
            this.RecordingName.Size = new System.Drawing.Size(286, 23);
            this.RecordingName.Text = "文件名";
            this.RecordingName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label58.Location = new System.Drawing.Point(10, 122);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(200, 20);
            this.label58.Text = "回放帧率设置";
            // trackBar_fps_set: 回放周期 = 1000 / Value，最小值须为 1
            this.trackBar_fps_set.Enabled = false;
            this.trackBar_fps_set.Location = new System.Drawing.Point(10, 142);
            this.trackBar_fps_set.Maximum = 25;
            this.trackBar_fps_set.Minimum = 1;
            this.trackBar_fps_set.Name = "trackBar_fps_set";
            this.trackBar_fps_set.Size = new System.Drawing.Size(190, 45);
            this.trackBar_fps_set.TabIndex = 5;
            this.trackBar_fps_set.Value = 1;
            this.button_zt.BackColor = System.Drawing.Color.Red;
            this.button_zt.Enabled = false;
            this.button_zt.Location = new System.Drawing.Point(206, 142);
            this.button_zt.Name = "button_zt";
            this.button_zt.Size = new System.Drawing.Size(90, 30);
            this.button_zt.TabIndex = 6;
            this.button_zt.Text = "暂停";
            this.button_zt.UseVisualStyleBackColor = false;
            this.label59.Location = new System.Drawing.Point(14, 186);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(40, 18);
            this.label59.Text = "1";
            this.label_fps_tip.Location = new System.Drawing.Point(140, 186);
            this.label_fps_tip.Name = "label_fps_tip";
            this.label_fps_tip.Size = new System.Drawing.Size(60, 18);
            this.label_fps_tip.Text = "25 fps";
            this.label_fps_tip.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.button2.Location = new System.Drawing.Point(10, 222);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(140, 32);
            this.button2.TabIndex = 7;
            this.button2.Text = "保存点云";
            this.button2.UseVisualStyleBackColor = true;
            this.button3.Location = new System.Drawing.Point(156, 222);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(140, 32);
            this.button3.TabIndex = 8;
            this.button3.Text = "点数据";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // tabPage3 (障碍物)
            // 
            this.tabPage3.Controls.Add(this.checkBox4);
            this.tabPage3.Controls.Add(this.label69);
            this.tabPage3.Controls.Add(this.numericUpDown1);
            this.tabPage3.Controls.Add(this.label78);
            this.tabPage3.Controls.Add(this.numericUpDown_connected_pix_num_thre);
            this.tabPage3.Controls.Add(this.label66);
            this.tabPage3.Controls.Add(this.textBox_obstale);
            this.tabPage3.Controls.Add(this.checkBox6);
            this.tabPage3.Controls.Add(this.button_CreatServer);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(322, 605);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "障碍物";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.checkBox4.Location = new System.Drawing.Point(10, 12);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(290, 22);
            this.checkBox4.TabIndex = 0;
            this.checkBox4.Text = "障碍物信息";
            this.label69.Location = new System.Drawing.Point(10, 47);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(140, 20);
            this.label69.Text = "阈值偏移";
            this.numericUpDown1.Location = new System.Drawing.Point(160, 45);
            this.numericUpDown1.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 5000, 0, 0, -2147483648 });
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(100, 21);
            this.numericUpDown1.TabIndex = 1;
            this.label78.Location = new System.Drawing.Point(10, 77);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(140, 20);
            this.label78.Text = "连通像素数";
            this.numericUpDown_connected_pix_num_thre.Location = new System.Drawing.Point(160, 75);
            this.numericUpDown_connected_pix_num_thre.Maximum = new decimal(new int[] { 9600, 0, 0, 0 });
            this.numericUpDown_connected_pix_num_thre.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDown_connected_pix_num_thre.Name = "numericUpDown_connected_pix_num_thre";
            this.numericUpDown_connected_pix_num_thre.Size = new System.Drawing.Size(100, 21);
            this.numericUpDown_connected_pix_num_thre.TabIndex = 2;
            this.numericUpDown_connected_pix_num_thre.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.label66.Location = new System.Drawing.Point(10, 107);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(140, 20);
            this.label66.Text = "障碍物数量";
            this.textBox_obstale.Location = new System.Drawing.Point(160, 105);
            this.textBox_obstale.Name = "textBox_obstale";
            this.textBox_obstale.ReadOnly = true;
            this.textBox_obstale.Size = new System.Drawing.Size(100, 21);
            this.textBox_obstale.TabIndex = 3;
            this.checkBox6.Location = new System.Drawing.Point(10, 137);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(290, 22);
            this.checkBox6.TabIndex = 4;
            this.checkBox6.Text = "膨胀腐蚀";
            this.button_CreatServer.Location = new System.Drawing.Point(10, 175);
            this.button_CreatServer.Name = "button_CreatServer";
            this.button_CreatServer.Size = new System.Drawing.Size(140, 32);
            this.button_CreatServer.TabIndex = 5;
            this.button_CreatServer.Text = "建立服务器";
            this.button_CreatServer.UseVisualStyleBackColor = true;
            // 
            // groupBox1 (视图)
            // 
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Controls.Add(this.checkBox3);
            this.groupBox1.Controls.Add(this.ClearPointCloud);
            this.groupBox1.Controls.Add(this.sceneControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(686, 631);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "视图";
            this.checkBox1.Location = new System.Drawing.Point(12, 22);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(130, 24);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "曲线图";
            this.checkBox2.Location = new System.Drawing.Point(150, 22);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(130, 24);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "距离视图";
            this.checkBox3.Location = new System.Drawing.Point(288, 22);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(130, 24);
            this.checkBox3.TabIndex = 2;
            this.checkBox3.Text = "点云视图";
            this.ClearPointCloud.Location = new System.Drawing.Point(426, 19);
            this.ClearPointCloud.Name = "ClearPointCloud";
            this.ClearPointCloud.Size = new System.Drawing.Size(90, 28);
            this.ClearPointCloud.TabIndex = 3;
            this.ClearPointCloud.Text = "复位";
            this.ClearPointCloud.UseVisualStyleBackColor = true;
            // 
            // sceneControl1 (点云显示；MouseWheel 由构造函数绑定)
            // 
            this.sceneControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sceneControl1.Location = new System.Drawing.Point(12, 55);
            this.sceneControl1.Name = "sceneControl1";
            this.sceneControl1.Size = new System.Drawing.Size(662, 564);
            this.sceneControl1.TabIndex = 4;
            this.toolTip1.SetToolTip(this.sceneControl1, "鼠标拖动旋转，滚轮缩放");
            // 
            // 定时器
            // 
            this.timer_updateUI.Enabled = true;
            this.timer_updateUI.Interval = 50;
            this.timer_replay.Interval = 1000;
            this.timer_tock.Enabled = true;
            this.timer_tock.Interval = 500;
            this.timer_keepAlive.Interval = 950;
            // 
            // 事件绑定 (初始状态设置完成之后)
            // 
            this.radioButton_SimplePacket.CheckedChanged += new System.EventHandler(this.radioButton_SimplePacket_CheckedChanged_1);
            this.radioButton_FullPacket.CheckedChanged += new System.EventHandler(this.radioButton_FullPacket_CheckedChanged_1);
            this.radioButton_2D.CheckedChanged += new System.EventHandler(this.radioButton_2D_CheckedChanged);
            this.radioButton_3D.CheckedChanged += new System.EventHandler(this.radioButton_3D_CheckedChanged);
            this.radioButton_RecDepthData.CheckedChanged += new System.EventHandler(this.radioButton_RecDepthData_CheckedChanged);
            this.radioButton_RecPointData.CheckedChanged += new System.EventHandler(this.radioButton_RecPointData_CheckedChanged);
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            this.checkBox_ConvertPointCloud.CheckedChanged += new System.EventHandler(this.checkBox_ConvertPointCloud_CheckedChanged);
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            this.numericUpDown_connected_pix_num_thre.ValueChanged += new System.EventHandler(this.numericUpDown_connected_pix_num_thre_ValueChanged);
            this.numericUpDown4.ValueChanged += new System.EventHandler(this.numericUpDown4_ValueChanged);
            this.numericUpDown5.ValueChanged += new System.EventHandler(this.numericUpDown5_ValueChanged);
            this.trackBar_fps_set.Scroll += new System.EventHandler(this.trackBar_fps_set_Scroll);
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
            this.trackBar2.Scroll += new System.EventHandler(this.trackBar2_Scroll);
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button_CreatServer.Click += new System.EventHandler(this.button_CreatServer_Click);
            this.button_zt.Click += new System.EventHandler(this.button_zt_Click);
            this.StartRecording.Click += new System.EventHandler(this.StartRecording_Click);
            this.StopRecRep.Click += new System.EventHandler(this.StopRecRep_Click);
            this.StartReplay.Click += new System.EventHandler(this.StartReplay_Click);
            this.ClearPointCloud.Click += new System.EventHandler(this.ClearPointCloud_Click);
            this.sceneControl1.OpenGLInitialized += new System.EventHandler(this.sceneControl1_OpenGLInitialized);
            this.sceneControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sceneControl1_MouseDown);
            this.sceneControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.sceneControl1_MouseMove);
            this.sceneControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sceneControl1_MouseUp);
            this.timer_updateUI.Tick += new System.EventHandler(this.timer_updateUI_Tick);
            this.timer_replay.Tick += new System.EventHandler(this.timer_replay_Tick);
            this.timer_tock.Tick += new System.EventHandler(this.timer_tock_Tick);
            this.timer_keepAlive.Tick += new System.EventHandler(this.timer_keepAlive_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1020, 680);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip2);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "3D ToF Client";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.Leave += new System.EventHandler(this.MainForm_Leave);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar_fps_set)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_connected_pix_num_thre)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
