namespace _3D_ToF_Client
{
    partial class ObstacleForm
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
            this.textBox_under1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_upper1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_avg1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox_min1 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox_right1 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_left1 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox_left2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_right2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox_min2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_avg2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_upper2 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBox_under2 = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_left3 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox_right3 = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox_min3 = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.textBox_avg3 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.textBox_upper3 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox_under3 = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.textBox_left4 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.textBox_right4 = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox_min4 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.textBox_avg4 = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.textBox_upper4 = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.textBox_under4 = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.numericUpDown_vaildNum = new System.Windows.Forms.NumericUpDown();
            this.label27 = new System.Windows.Forms.Label();
            this.numericUpDown_DistMax = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_DistMin = new System.Windows.Forms.NumericUpDown();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.timer_UpdateUI = new System.Windows.Forms.Timer(this.components);
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label29 = new System.Windows.Forms.Label();
            this.numericUpDown_MountHight = new System.Windows.Forms.NumericUpDown();
            this.label35 = new System.Windows.Forms.Label();
            this.numericUpDown_DistanceMin = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.numericUpDown_height = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown_width = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button_X = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_vaildNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistMin)).BeginInit();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MountHight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistanceMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_width)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox_under1
            // 
            this.textBox_under1.Enabled = false;
            this.textBox_under1.Location = new System.Drawing.Point(72, 90);
            this.textBox_under1.Name = "textBox_under1";
            this.textBox_under1.Size = new System.Drawing.Size(107, 21);
            this.textBox_under1.TabIndex = 254;
            this.textBox_under1.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 253;
            this.label4.Text = "下端点";
            // 
            // textBox_upper1
            // 
            this.textBox_upper1.Enabled = false;
            this.textBox_upper1.Location = new System.Drawing.Point(72, 67);
            this.textBox_upper1.Name = "textBox_upper1";
            this.textBox_upper1.Size = new System.Drawing.Size(107, 21);
            this.textBox_upper1.TabIndex = 252;
            this.textBox_upper1.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 251;
            this.label6.Text = "上端点";
            // 
            // textBox_avg1
            // 
            this.textBox_avg1.Enabled = false;
            this.textBox_avg1.Location = new System.Drawing.Point(72, 136);
            this.textBox_avg1.Name = "textBox_avg1";
            this.textBox_avg1.Size = new System.Drawing.Size(107, 21);
            this.textBox_avg1.TabIndex = 250;
            this.textBox_avg1.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 139);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 249;
            this.label9.Text = "平均值";
            // 
            // textBox_min1
            // 
            this.textBox_min1.Enabled = false;
            this.textBox_min1.Location = new System.Drawing.Point(72, 113);
            this.textBox_min1.Name = "textBox_min1";
            this.textBox_min1.Size = new System.Drawing.Size(107, 21);
            this.textBox_min1.TabIndex = 248;
            this.textBox_min1.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 116);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 247;
            this.label10.Text = "最近点";
            // 
            // textBox_right1
            // 
            this.textBox_right1.Enabled = false;
            this.textBox_right1.Location = new System.Drawing.Point(72, 44);
            this.textBox_right1.Name = "textBox_right1";
            this.textBox_right1.Size = new System.Drawing.Size(107, 21);
            this.textBox_right1.TabIndex = 246;
            this.textBox_right1.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 47);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 245;
            this.label11.Text = "右端点";
            // 
            // textBox_left1
            // 
            this.textBox_left1.Enabled = false;
            this.textBox_left1.Location = new System.Drawing.Point(72, 21);
            this.textBox_left1.Name = "textBox_left1";
            this.textBox_left1.Size = new System.Drawing.Size(107, 21);
            this.textBox_left1.TabIndex = 244;
            this.textBox_left1.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 243;
            this.label12.Text = "左端点";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox_left1);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.textBox_right1);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.textBox_min1);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.textBox_avg1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBox_upper1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.textBox_under1);
            this.groupBox1.Location = new System.Drawing.Point(12, 102);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(190, 165);
            this.groupBox1.TabIndex = 279;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "No. 1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBox_left2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.textBox_right2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBox_min2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.textBox_avg2);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.textBox_upper2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.textBox_under2);
            this.groupBox2.Location = new System.Drawing.Point(208, 102);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(190, 161);
            this.groupBox2.TabIndex = 280;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "No. 2";
            // 
            // textBox_left2
            // 
            this.textBox_left2.Enabled = false;
            this.textBox_left2.Location = new System.Drawing.Point(72, 21);
            this.textBox_left2.Name = "textBox_left2";
            this.textBox_left2.Size = new System.Drawing.Size(107, 21);
            this.textBox_left2.TabIndex = 244;
            this.textBox_left2.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 243;
            this.label1.Text = "左端点";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 245;
            this.label2.Text = "右端点";
            // 
            // textBox_right2
            // 
            this.textBox_right2.Enabled = false;
            this.textBox_right2.Location = new System.Drawing.Point(72, 44);
            this.textBox_right2.Name = "textBox_right2";
            this.textBox_right2.Size = new System.Drawing.Size(107, 21);
            this.textBox_right2.TabIndex = 246;
            this.textBox_right2.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 247;
            this.label3.Text = "最近点";
            // 
            // textBox_min2
            // 
            this.textBox_min2.Enabled = false;
            this.textBox_min2.Location = new System.Drawing.Point(72, 113);
            this.textBox_min2.Name = "textBox_min2";
            this.textBox_min2.Size = new System.Drawing.Size(107, 21);
            this.textBox_min2.TabIndex = 248;
            this.textBox_min2.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 249;
            this.label5.Text = "平均值";
            // 
            // textBox_avg2
            // 
            this.textBox_avg2.Enabled = false;
            this.textBox_avg2.Location = new System.Drawing.Point(72, 136);
            this.textBox_avg2.Name = "textBox_avg2";
            this.textBox_avg2.Size = new System.Drawing.Size(107, 21);
            this.textBox_avg2.TabIndex = 250;
            this.textBox_avg2.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 70);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 251;
            this.label7.Text = "上端点";
            // 
            // textBox_upper2
            // 
            this.textBox_upper2.Enabled = false;
            this.textBox_upper2.Location = new System.Drawing.Point(72, 67);
            this.textBox_upper2.Name = "textBox_upper2";
            this.textBox_upper2.Size = new System.Drawing.Size(107, 21);
            this.textBox_upper2.TabIndex = 252;
            this.textBox_upper2.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 93);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 253;
            this.label8.Text = "下端点";
            // 
            // textBox_under2
            // 
            this.textBox_under2.Enabled = false;
            this.textBox_under2.Location = new System.Drawing.Point(72, 90);
            this.textBox_under2.Name = "textBox_under2";
            this.textBox_under2.Size = new System.Drawing.Size(107, 21);
            this.textBox_under2.TabIndex = 254;
            this.textBox_under2.Text = "0";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox_left3);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.textBox_right3);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.textBox_min3);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.textBox_avg3);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.textBox_upper3);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.textBox_under3);
            this.groupBox3.Location = new System.Drawing.Point(12, 269);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(190, 165);
            this.groupBox3.TabIndex = 280;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "No. 3";
            // 
            // textBox_left3
            // 
            this.textBox_left3.Enabled = false;
            this.textBox_left3.Location = new System.Drawing.Point(72, 21);
            this.textBox_left3.Name = "textBox_left3";
            this.textBox_left3.Size = new System.Drawing.Size(107, 21);
            this.textBox_left3.TabIndex = 244;
            this.textBox_left3.Text = "0";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 24);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 243;
            this.label13.Text = "左端点";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 47);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(41, 12);
            this.label14.TabIndex = 245;
            this.label14.Text = "右端点";
            // 
            // textBox_right3
            // 
            this.textBox_right3.Enabled = false;
            this.textBox_right3.Location = new System.Drawing.Point(72, 44);
            this.textBox_right3.Name = "textBox_right3";
            this.textBox_right3.Size = new System.Drawing.Size(107, 21);
            this.textBox_right3.TabIndex = 246;
            this.textBox_right3.Text = "0";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 116);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 247;
            this.label15.Text = "最近点";
            // 
            // textBox_min3
            // 
            this.textBox_min3.Enabled = false;
            this.textBox_min3.Location = new System.Drawing.Point(72, 113);
            this.textBox_min3.Name = "textBox_min3";
            this.textBox_min3.Size = new System.Drawing.Size(107, 21);
            this.textBox_min3.TabIndex = 248;
            this.textBox_min3.Text = "0";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 139);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 249;
            this.label16.Text = "平均值";
            // 
            // textBox_avg3
            // 
            this.textBox_avg3.Enabled = false;
            this.textBox_avg3.Location = new System.Drawing.Point(72, 136);
            this.textBox_avg3.Name = "textBox_avg3";
            this.textBox_avg3.Size = new System.Drawing.Size(107, 21);
            this.textBox_avg3.TabIndex = 250;
            this.textBox_avg3.Text = "0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 70);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(41, 12);
            this.label17.TabIndex = 251;
            this.label17.Text = "上端点";
            // 
            // textBox_upper3
            // 
            this.textBox_upper3.Enabled = false;
            this.textBox_upper3.Location = new System.Drawing.Point(72, 67);
            this.textBox_upper3.Name = "textBox_upper3";
            this.textBox_upper3.Size = new System.Drawing.Size(107, 21);
            this.textBox_upper3.TabIndex = 252;
            this.textBox_upper3.Text = "0";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 93);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 12);
            this.label18.TabIndex = 253;
            this.label18.Text = "下端点";
            // 
            // textBox_under3
            // 
            this.textBox_under3.Enabled = false;
            this.textBox_under3.Location = new System.Drawing.Point(72, 90);
            this.textBox_under3.Name = "textBox_under3";
            this.textBox_under3.Size = new System.Drawing.Size(107, 21);
            this.textBox_under3.TabIndex = 254;
            this.textBox_under3.Text = "0";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBox_left4);
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.textBox_right4);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.textBox_min4);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.textBox_avg4);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.textBox_upper4);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.textBox_under4);
            this.groupBox4.Location = new System.Drawing.Point(208, 269);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(190, 165);
            this.groupBox4.TabIndex = 280;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "No. 4";
            // 
            // textBox_left4
            // 
            this.textBox_left4.Enabled = false;
            this.textBox_left4.Location = new System.Drawing.Point(72, 21);
            this.textBox_left4.Name = "textBox_left4";
            this.textBox_left4.Size = new System.Drawing.Size(107, 21);
            this.textBox_left4.TabIndex = 244;
            this.textBox_left4.Text = "0";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(41, 12);
            this.label19.TabIndex = 243;
            this.label19.Text = "左端点";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 47);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(41, 12);
            this.label20.TabIndex = 245;
            this.label20.Text = "右端点";
            // 
            // textBox_right4
            // 
            this.textBox_right4.Enabled = false;
            this.textBox_right4.Location = new System.Drawing.Point(72, 44);
            this.textBox_right4.Name = "textBox_right4";
            this.textBox_right4.Size = new System.Drawing.Size(107, 21);
            this.textBox_right4.TabIndex = 246;
            this.textBox_right4.Text = "0";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 116);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(41, 12);
            this.label21.TabIndex = 247;
            this.label21.Text = "最近点";
            // 
            // textBox_min4
            // 
            this.textBox_min4.Enabled = false;
            this.textBox_min4.Location = new System.Drawing.Point(72, 113);
            this.textBox_min4.Name = "textBox_min4";
            this.textBox_min4.Size = new System.Drawing.Size(107, 21);
            this.textBox_min4.TabIndex = 248;
            this.textBox_min4.Text = "0";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 139);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(41, 12);
            this.label22.TabIndex = 249;
            this.label22.Text = "平均值";
            // 
            // textBox_avg4
            // 
            this.textBox_avg4.Enabled = false;
            this.textBox_avg4.Location = new System.Drawing.Point(72, 136);
            this.textBox_avg4.Name = "textBox_avg4";
            this.textBox_avg4.Size = new System.Drawing.Size(107, 21);
            this.textBox_avg4.TabIndex = 250;
            this.textBox_avg4.Text = "0";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 70);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(41, 12);
            this.label23.TabIndex = 251;
            this.label23.Text = "上端点";
            // 
            // textBox_upper4
            // 
            this.textBox_upper4.Enabled = false;
            this.textBox_upper4.Location = new System.Drawing.Point(72, 67);
            this.textBox_upper4.Name = "textBox_upper4";
            this.textBox_upper4.Size = new System.Drawing.Size(107, 21);
            this.textBox_upper4.TabIndex = 252;
            this.textBox_upper4.Text = "0";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 93);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(41, 12);
            this.label24.TabIndex = 253;
            this.label24.Text = "下端点";
            // 
            // textBox_under4
            // 
            this.textBox_under4.Enabled = false;
            this.textBox_under4.Location = new System.Drawing.Point(72, 90);
            this.textBox_under4.Name = "textBox_under4";
            this.textBox_under4.Size = new System.Drawing.Size(107, 21);
            this.textBox_under4.TabIndex = 254;
            this.textBox_under4.Text = "0";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.numericUpDown_vaildNum);
            this.groupBox5.Controls.Add(this.label27);
            this.groupBox5.Controls.Add(this.numericUpDown_DistMax);
            this.groupBox5.Controls.Add(this.numericUpDown_DistMin);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.label26);
            this.groupBox5.Location = new System.Drawing.Point(12, 12);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(386, 84);
            this.groupBox5.TabIndex = 255;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "有效范围设定";
            // 
            // numericUpDown_vaildNum
            // 
            this.numericUpDown_vaildNum.Location = new System.Drawing.Point(268, 47);
            this.numericUpDown_vaildNum.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown_vaildNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_vaildNum.Name = "numericUpDown_vaildNum";
            this.numericUpDown_vaildNum.Size = new System.Drawing.Size(87, 21);
            this.numericUpDown_vaildNum.TabIndex = 285;
            this.numericUpDown_vaildNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown_vaildNum.ValueChanged += new System.EventHandler(this.numericUpDown_vaildNum_ValueChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(266, 33);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 281;
            this.label27.Text = "有效数量";
            // 
            // numericUpDown_DistMax
            // 
            this.numericUpDown_DistMax.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_DistMax.Location = new System.Drawing.Point(137, 47);
            this.numericUpDown_DistMax.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numericUpDown_DistMax.Name = "numericUpDown_DistMax";
            this.numericUpDown_DistMax.Size = new System.Drawing.Size(87, 21);
            this.numericUpDown_DistMax.TabIndex = 287;
            this.numericUpDown_DistMax.Value = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.numericUpDown_DistMax.ValueChanged += new System.EventHandler(this.numericUpDown_DistMax_ValueChanged);
            // 
            // numericUpDown_DistMin
            // 
            this.numericUpDown_DistMin.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown_DistMin.Location = new System.Drawing.Point(14, 47);
            this.numericUpDown_DistMin.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.numericUpDown_DistMin.Name = "numericUpDown_DistMin";
            this.numericUpDown_DistMin.Size = new System.Drawing.Size(87, 21);
            this.numericUpDown_DistMin.TabIndex = 286;
            this.numericUpDown_DistMin.ValueChanged += new System.EventHandler(this.numericUpDown_DistMin_ValueChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 33);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(53, 12);
            this.label25.TabIndex = 247;
            this.label25.Text = "最小距离";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(135, 32);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(53, 12);
            this.label26.TabIndex = 249;
            this.label26.Text = "最大距离";
            // 
            // timer_UpdateUI
            // 
            this.timer_UpdateUI.Enabled = true;
            this.timer_UpdateUI.Tick += new System.EventHandler(this.timer_UpdateUI_Tick);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.numericUpDown1);
            this.groupBox7.Controls.Add(this.label29);
            this.groupBox7.Controls.Add(this.numericUpDown_MountHight);
            this.groupBox7.Controls.Add(this.label35);
            this.groupBox7.Controls.Add(this.numericUpDown_DistanceMin);
            this.groupBox7.Controls.Add(this.label34);
            this.groupBox7.Controls.Add(this.numericUpDown_height);
            this.groupBox7.Controls.Add(this.numericUpDown_width);
            this.groupBox7.Controls.Add(this.label31);
            this.groupBox7.Controls.Add(this.label32);
            this.groupBox7.Location = new System.Drawing.Point(407, 90);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(247, 139);
            this.groupBox7.TabIndex = 291;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "钻货架方案测试";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(74, 111);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            9600,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(99, 21);
            this.numericUpDown1.TabIndex = 307;
            this.numericUpDown1.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(3, 114);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(65, 12);
            this.label29.TabIndex = 306;
            this.label29.Text = "像素点阈值";
            // 
            // numericUpDown_MountHight
            // 
            this.numericUpDown_MountHight.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown_MountHight.Location = new System.Drawing.Point(66, 87);
            this.numericUpDown_MountHight.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.numericUpDown_MountHight.Name = "numericUpDown_MountHight";
            this.numericUpDown_MountHight.Size = new System.Drawing.Size(107, 21);
            this.numericUpDown_MountHight.TabIndex = 303;
            this.numericUpDown_MountHight.Value = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.numericUpDown_MountHight.ValueChanged += new System.EventHandler(this.numericUpDown_MountHight_ValueChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(7, 89);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(53, 12);
            this.label35.TabIndex = 302;
            this.label35.Text = "安装高度";
            // 
            // numericUpDown_DistanceMin
            // 
            this.numericUpDown_DistanceMin.Increment = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.numericUpDown_DistanceMin.Location = new System.Drawing.Point(66, 63);
            this.numericUpDown_DistanceMin.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.numericUpDown_DistanceMin.Name = "numericUpDown_DistanceMin";
            this.numericUpDown_DistanceMin.Size = new System.Drawing.Size(107, 21);
            this.numericUpDown_DistanceMin.TabIndex = 299;
            this.numericUpDown_DistanceMin.Value = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.numericUpDown_DistanceMin.ValueChanged += new System.EventHandler(this.numericUpDown_DistanceMin_ValueChanged);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(7, 65);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(53, 12);
            this.label34.TabIndex = 298;
            this.label34.Text = "安全距离";
            // 
            // numericUpDown_height
            // 
            this.numericUpDown_height.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_height.Location = new System.Drawing.Point(66, 40);
            this.numericUpDown_height.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.numericUpDown_height.Minimum = new decimal(new int[] {
            3000,
            0,
            0,
            -2147483648});
            this.numericUpDown_height.Name = "numericUpDown_height";
            this.numericUpDown_height.Size = new System.Drawing.Size(107, 21);
            this.numericUpDown_height.TabIndex = 293;
            this.numericUpDown_height.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_height.ValueChanged += new System.EventHandler(this.numericUpDown_height_ValueChanged);
            // 
            // numericUpDown_width
            // 
            this.numericUpDown_width.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.numericUpDown_width.Location = new System.Drawing.Point(66, 16);
            this.numericUpDown_width.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.numericUpDown_width.Name = "numericUpDown_width";
            this.numericUpDown_width.Size = new System.Drawing.Size(107, 21);
            this.numericUpDown_width.TabIndex = 292;
            this.numericUpDown_width.Value = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.numericUpDown_width.ValueChanged += new System.EventHandler(this.numericUpDown_width_ValueChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 19);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(53, 12);
            this.label31.TabIndex = 288;
            this.label31.Text = "避障宽度";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 43);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(53, 12);
            this.label32.TabIndex = 289;
            this.label32.Text = "避障高度";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(407, 23);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(132, 16);
            this.checkBox1.TabIndex = 304;
            this.checkBox1.Text = "钻货架方案避障使能";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button_X
            // 
            this.button_X.BackColor = System.Drawing.Color.Lime;
            this.button_X.Location = new System.Drawing.Point(545, 15);
            this.button_X.Name = "button_X";
            this.button_X.Size = new System.Drawing.Size(109, 23);
            this.button_X.TabIndex = 295;
            this.button_X.UseVisualStyleBackColor = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(405, 45);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(53, 12);
            this.label33.TabIndex = 294;
            this.label33.Text = "避障范围";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(404, 237);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(250, 197);
            this.richTextBox1.TabIndex = 292;
            this.richTextBox1.Text = "";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(407, 68);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(108, 16);
            this.checkBox2.TabIndex = 305;
            this.checkBox2.Text = "报警像素点显示";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(464, 42);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(190, 21);
            this.textBox1.TabIndex = 306;
            this.textBox1.Text = "0";
            // 
            // ObstacleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 442);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button_X);
            this.Controls.Add(this.label33);
            this.Name = "ObstacleForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ObstacleFrom";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ObstacleForm_FormClosing);
            this.Load += new System.EventHandler(this.ObstacleForm_Load);
            this.SizeChanged += new System.EventHandler(this.ObstacleForm_SizeChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_vaildNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistMin)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_MountHight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_DistanceMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_width)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox textBox_under1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_upper1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_avg1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox_min1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox_right1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_left1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBox_left2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_right2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox_min2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_avg2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_upper2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBox_under2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox_left3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox_right3;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBox_min3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBox_avg3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBox_upper3;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBox_under3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox textBox_left4;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBox_right4;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox_min4;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox textBox_avg4;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBox_upper4;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox textBox_under4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown numericUpDown_vaildNum;
        private System.Windows.Forms.Timer timer_UpdateUI;
        private System.Windows.Forms.NumericUpDown numericUpDown_DistMax;
        private System.Windows.Forms.NumericUpDown numericUpDown_DistMin;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.NumericUpDown numericUpDown_height;
        private System.Windows.Forms.NumericUpDown numericUpDown_width;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button button_X;
        private System.Windows.Forms.NumericUpDown numericUpDown_DistanceMin;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.NumericUpDown numericUpDown_MountHight;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox textBox1;
    }
}
