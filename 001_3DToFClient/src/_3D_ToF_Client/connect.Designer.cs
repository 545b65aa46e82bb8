namespace _3D_ToF_Client
{
    partial class connect
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton radioButton_Uart;
        private System.Windows.Forms.Label label_Port;
        private System.Windows.Forms.ComboBox comboBox_Port;
        private System.Windows.Forms.Label label_Baud;
        private System.Windows.Forms.ComboBox comboBox_Baud;
        private System.Windows.Forms.RadioButton radioButton_Ethernet;
        private System.Windows.Forms.Label label_IP;
        private System.Windows.Forms.TextBox textBox_IP;
        private System.Windows.Forms.Label label_NetPort;
        private System.Windows.Forms.TextBox textBox_NetPort;
        private System.Windows.Forms.Button button_Connect;
        private System.Windows.Forms.Button button_Offline;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.radioButton_Uart = new System.Windows.Forms.RadioButton();
            this.label_Port = new System.Windows.Forms.Label();
            this.comboBox_Port = new System.Windows.Forms.ComboBox();
            this.label_Baud = new System.Windows.Forms.Label();
            this.comboBox_Baud = new System.Windows.Forms.ComboBox();
            this.radioButton_Ethernet = new System.Windows.Forms.RadioButton();
            this.label_IP = new System.Windows.Forms.Label();
            this.textBox_IP = new System.Windows.Forms.TextBox();
            this.label_NetPort = new System.Windows.Forms.Label();
            this.textBox_NetPort = new System.Windows.Forms.TextBox();
            this.button_Connect = new System.Windows.Forms.Button();
            this.button_Offline = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // 串口
            // 
            this.radioButton_Uart.Location = new System.Drawing.Point(15, 12);
            this.radioButton_Uart.Name = "radioButton_Uart";
            this.radioButton_Uart.Size = new System.Drawing.Size(200, 22);
            this.radioButton_Uart.TabIndex = 0;
            this.radioButton_Uart.Text = "串口 (UART)";
            this.label_Port.Location = new System.Drawing.Point(35, 42);
            this.label_Port.Name = "label_Port";
            this.label_Port.Size = new System.Drawing.Size(80, 20);
            this.label_Port.Text = "COM";
            this.comboBox_Port.Location = new System.Drawing.Point(120, 39);
            this.comboBox_Port.Name = "comboBox_Port";
            this.comboBox_Port.Size = new System.Drawing.Size(150, 20);
            this.comboBox_Port.TabIndex = 1;
            this.label_Baud.Location = new System.Drawing.Point(35, 70);
            this.label_Baud.Name = "label_Baud";
            this.label_Baud.Size = new System.Drawing.Size(80, 20);
            this.label_Baud.Text = "Baud";
            this.comboBox_Baud.Location = new System.Drawing.Point(120, 67);
            this.comboBox_Baud.Name = "comboBox_Baud";
            this.comboBox_Baud.Size = new System.Drawing.Size(150, 20);
            this.comboBox_Baud.TabIndex = 2;
            // 
            // 网口
            // 
            this.radioButton_Ethernet.Location = new System.Drawing.Point(15, 102);
            this.radioButton_Ethernet.Name = "radioButton_Ethernet";
            this.radioButton_Ethernet.Size = new System.Drawing.Size(200, 22);
            this.radioButton_Ethernet.TabIndex = 3;
            this.radioButton_Ethernet.Text = "网口 (Ethernet)";
            this.label_IP.Location = new System.Drawing.Point(35, 132);
            this.label_IP.Name = "label_IP";
            this.label_IP.Size = new System.Drawing.Size(80, 20);
            this.label_IP.Text = "IP";
            this.textBox_IP.Location = new System.Drawing.Point(120, 129);
            this.textBox_IP.Name = "textBox_IP";
            this.textBox_IP.Size = new System.Drawing.Size(150, 21);
            this.textBox_IP.TabIndex = 4;
            this.label_NetPort.Location = new System.Drawing.Point(35, 160);
            this.label_NetPort.Name = "label_NetPort";
            this.label_NetPort.Size = new System.Drawing.Size(80, 20);
            this.label_NetPort.Text = "Port";
            this.textBox_NetPort.Location = new System.Drawing.Point(120, 157);
            this.textBox_NetPort.Name = "textBox_NetPort";
            this.textBox_NetPort.Size = new System.Drawing.Size(150, 21);
            this.textBox_NetPort.TabIndex = 5;
            // 
            // 按钮
            // 
            this.button_Connect.Location = new System.Drawing.Point(35, 198);
            this.button_Connect.Name = "button_Connect";
            this.button_Connect.Size = new System.Drawing.Size(110, 30);
            this.button_Connect.TabIndex = 6;
            this.button_Connect.Text = "连接";
            this.button_Connect.UseVisualStyleBackColor = true;
            this.button_Connect.Click += new System.EventHandler(this.button_Connect_Click);
            this.button_Offline.Location = new System.Drawing.Point(160, 198);
            this.button_Offline.Name = "button_Offline";
            this.button_Offline.Size = new System.Drawing.Size(110, 30);
            this.button_Offline.TabIndex = 7;
            this.button_Offline.Text = "离线 (Offline)";
            this.button_Offline.UseVisualStyleBackColor = true;
            this.button_Offline.Click += new System.EventHandler(this.button_Offline_Click);
            // 
            // connect
            // 
            this.AcceptButton = this.button_Connect;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 245);
            this.Controls.Add(this.radioButton_Uart);
            this.Controls.Add(this.label_Port);
            this.Controls.Add(this.comboBox_Port);
            this.Controls.Add(this.label_Baud);
            this.Controls.Add(this.comboBox_Baud);
            this.Controls.Add(this.radioButton_Ethernet);
            this.Controls.Add(this.label_IP);
            this.Controls.Add(this.textBox_IP);
            this.Controls.Add(this.label_NetPort);
            this.Controls.Add(this.textBox_NetPort);
            this.Controls.Add(this.button_Connect);
            this.Controls.Add(this.button_Offline);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "connect";
            this.ShowInTaskbar = false;
            this.Text = "连接 (Connect)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
