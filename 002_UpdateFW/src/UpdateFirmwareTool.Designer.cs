namespace UpdateFW
{
    partial class UpdateFirmwareTool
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
            this.label6 = new System.Windows.Forms.Label();
            this.button_flag = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label_process = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_write = new System.Windows.Forms.Button();
            this.groupBox_info = new System.Windows.Forms.GroupBox();
            this.lb_version = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label_dateInfo = new System.Windows.Forms.Label();
            this.label_fileSize = new System.Windows.Forms.Label();
            this.label_fileName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labe3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button_browse = new System.Windows.Forms.Button();
            this.textBox_inputFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_start_prog = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox_info.SuspendLayout();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(502, 412);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(293, 17);
            this.label6.TabIndex = 29;
            this.label6.Text = "Attention: Do not  power off during updating.";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // button_flag
            // 
            this.button_flag.Location = new System.Drawing.Point(418, 210);
            this.button_flag.Name = "button_flag";
            this.button_flag.Size = new System.Drawing.Size(75, 38);
            this.button_flag.TabIndex = 27;
            this.button_flag.Text = "flag";
            this.button_flag.UseVisualStyleBackColor = true;
            this.button_flag.Visible = false;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(572, 173);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(149, 24);
            this.button2.TabIndex = 26;
            this.button2.Text = "BootAPP1";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(417, 173);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(149, 24);
            this.button1.TabIndex = 25;
            this.button1.Text = "BootBootLoader";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // label_process
            // 
            this.label_process.AutoSize = true;
            this.label_process.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_process.Location = new System.Drawing.Point(557, 113);
            this.label_process.Name = "label_process";
            this.label_process.Size = new System.Drawing.Size(26, 17);
            this.label_process.TabIndex = 24;
            this.label_process.Text = "0%";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(40, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 17);
            this.label3.TabIndex = 23;
            this.label3.Text = "Update progress";
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.SystemColors.Window;
            this.progressBar1.ForeColor = System.Drawing.Color.Lime;
            this.progressBar1.Location = new System.Drawing.Point(154, 113);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(398, 17);
            this.progressBar1.TabIndex = 22;
            // 
            // button_write
            // 
            this.button_write.BackColor = System.Drawing.Color.Lime;
            this.button_write.Enabled = false;
            this.button_write.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_write.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button_write.Location = new System.Drawing.Point(649, 347);
            this.button_write.Name = "button_write";
            this.button_write.Size = new System.Drawing.Size(103, 37);
            this.button_write.TabIndex = 21;
            this.button_write.Text = "Update";
            this.button_write.UseVisualStyleBackColor = false;
            this.button_write.Click += new System.EventHandler(this.button_write_Click);
            // 
            // groupBox_info
            // 
            this.groupBox_info.Controls.Add(this.lb_version);
            this.groupBox_info.Controls.Add(this.label7);
            this.groupBox_info.Controls.Add(this.label_dateInfo);
            this.groupBox_info.Controls.Add(this.label_fileSize);
            this.groupBox_info.Controls.Add(this.label_fileName);
            this.groupBox_info.Controls.Add(this.label5);
            this.groupBox_info.Controls.Add(this.label4);
            this.groupBox_info.Controls.Add(this.labe3);
            this.groupBox_info.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox_info.Location = new System.Drawing.Point(33, 173);
            this.groupBox_info.Name = "groupBox_info";
            this.groupBox_info.Size = new System.Drawing.Size(327, 171);
            this.groupBox_info.TabIndex = 20;
            this.groupBox_info.TabStop = false;
            this.groupBox_info.Text = "Info";
            // 
            // lb_version
            // 
            this.lb_version.AutoSize = true;
            this.lb_version.Location = new System.Drawing.Point(118, 138);
            this.lb_version.Name = "lb_version";
            this.lb_version.Size = new System.Drawing.Size(0, 17);
            this.lb_version.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 138);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 17);
            this.label7.TabIndex = 6;
            this.label7.Text = "Bootloader";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label_dateInfo
            // 
            this.label_dateInfo.AutoSize = true;
            this.label_dateInfo.Location = new System.Drawing.Point(118, 103);
            this.label_dateInfo.Name = "label_dateInfo";
            this.label_dateInfo.Size = new System.Drawing.Size(0, 17);
            this.label_dateInfo.TabIndex = 5;
            // 
            // label_fileSize
            // 
            this.label_fileSize.AutoSize = true;
            this.label_fileSize.Location = new System.Drawing.Point(118, 70);
            this.label_fileSize.Name = "label_fileSize";
            this.label_fileSize.Size = new System.Drawing.Size(0, 17);
            this.label_fileSize.TabIndex = 4;
            // 
            // label_fileName
            // 
            this.label_fileName.AutoSize = true;
            this.label_fileName.Location = new System.Drawing.Point(118, 37);
            this.label_fileName.Name = "label_fileName";
            this.label_fileName.Size = new System.Drawing.Size(0, 17);
            this.label_fileName.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(69, 17);
            this.label5.TabIndex = 2;
            this.label5.Text = "Build Time";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 17);
            this.label4.TabIndex = 1;
            this.label4.Text = "Firmware Size";
            // 
            // labe3
            // 
            this.labe3.AutoSize = true;
            this.labe3.Location = new System.Drawing.Point(6, 37);
            this.labe3.Name = "labe3";
            this.labe3.Size = new System.Drawing.Size(62, 17);
            this.labe3.TabIndex = 0;
            this.labe3.Text = "FileName";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(267, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 21);
            this.label2.TabIndex = 19;
            this.label2.Text = "HPS3D160 Firmware Update";
            // 
            // button_browse
            // 
            this.button_browse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_browse.Location = new System.Drawing.Point(579, 65);
            this.button_browse.Name = "button_browse";
            this.button_browse.Size = new System.Drawing.Size(75, 23);
            this.button_browse.TabIndex = 18;
            this.button_browse.Text = "Select";
            this.button_browse.UseVisualStyleBackColor = true;
            this.button_browse.Click += new System.EventHandler(this.button_browse_Click);
            // 
            // textBox_inputFile
            // 
            this.textBox_inputFile.BackColor = System.Drawing.SystemColors.Control;
            this.textBox_inputFile.Location = new System.Drawing.Point(154, 67);
            this.textBox_inputFile.Name = "textBox_inputFile";
            this.textBox_inputFile.ReadOnly = true;
            this.textBox_inputFile.Size = new System.Drawing.Size(391, 21);
            this.textBox_inputFile.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(62, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 17);
            this.label1.TabIndex = 16;
            this.label1.Text = "File path";
            // 
            // btn_start_prog
            // 
            this.btn_start_prog.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btn_start_prog.Location = new System.Drawing.Point(12, 377);
            this.btn_start_prog.Name = "btn_start_prog";
            this.btn_start_prog.Size = new System.Drawing.Size(66, 25);
            this.btn_start_prog.TabIndex = 30;
            this.btn_start_prog.Text = "执行程序";
            this.btn_start_prog.UseVisualStyleBackColor = true;
            this.btn_start_prog.Visible = false;
            this.btn_start_prog.Click += new System.EventHandler(this.btn_start_prog_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(532, 222);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 38);
            this.button3.TabIndex = 31;
            this.button3.Text = "3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UpdateFirmwareTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 438);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btn_start_prog);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button_flag);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label_process);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button_write);
            this.Controls.Add(this.groupBox_info);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button_browse);
            this.Controls.Add(this.textBox_inputFile);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "UpdateFirmwareTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "UpdateFirmwareTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UpdateFirmwareTool_FormClosing);
            this.Load += new System.EventHandler(this.UpdateFirmwareTool_Load);
            this.groupBox_info.ResumeLayout(false);
            this.groupBox_info.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button_flag;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label_process;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_write;
        private System.Windows.Forms.GroupBox groupBox_info;
        private System.Windows.Forms.Label label_dateInfo;
        private System.Windows.Forms.Label label_fileSize;
        private System.Windows.Forms.Label label_fileName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labe3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_browse;
        private System.Windows.Forms.TextBox textBox_inputFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btn_start_prog;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lb_version;
    }
}
