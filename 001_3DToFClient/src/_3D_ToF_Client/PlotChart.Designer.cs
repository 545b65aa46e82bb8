namespace _3D_ToF_Client
{
    partial class PlotChart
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.DistanceChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.ClearPolt = new System.Windows.Forms.Button();
            this.timer_plot = new System.Windows.Forms.Timer(this.components);
            this.timer_replay = new System.Windows.Forms.Timer(this.components);
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.textBox_Standard = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.DistanceChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // DistanceChart
            // 
            this.DistanceChart.BackColor = System.Drawing.Color.CornflowerBlue;
            this.DistanceChart.BorderlineColor = System.Drawing.Color.Black;
            this.DistanceChart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            this.DistanceChart.BorderlineWidth = 2;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.BackColor = System.Drawing.Color.Gray;
            chartArea1.Name = "ChartArea1";
            this.DistanceChart.ChartAreas.Add(chartArea1);
            this.DistanceChart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DistanceChart.Location = new System.Drawing.Point(12, 41);
            this.DistanceChart.Name = "DistanceChart";
            this.DistanceChart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series1.Color = System.Drawing.Color.Red;
            series1.Name = "Series1";
            this.DistanceChart.Series.Add(series1);
            this.DistanceChart.Size = new System.Drawing.Size(480, 240);
            this.DistanceChart.TabIndex = 151;
            this.DistanceChart.Text = "chart1";
            this.DistanceChart.TextAntiAliasingQuality = System.Windows.Forms.DataVisualization.Charting.TextAntiAliasingQuality.Normal;
            title1.Name = "Distance";
            title1.Text = "Distance chart (M)";
            this.DistanceChart.Titles.Add(title1);
            this.DistanceChart.Click += new System.EventHandler(this.DistanceChart_Click);
            // 
            // ClearPolt
            // 
            this.ClearPolt.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClearPolt.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.ClearPolt.Location = new System.Drawing.Point(415, 12);
            this.ClearPolt.Name = "ClearPolt";
            this.ClearPolt.Size = new System.Drawing.Size(77, 23);
            this.ClearPolt.TabIndex = 171;
            this.ClearPolt.Text = "Clear";
            this.ClearPolt.UseVisualStyleBackColor = false;
            this.ClearPolt.Click += new System.EventHandler(this.ClearPolt_Click_1);
            // 
            // timer_plot
            // 
            this.timer_plot.Enabled = true;
            this.timer_plot.Tick += new System.EventHandler(this.timer_plot_Tick);
            // 
            // timer_replay
            // 
            this.timer_replay.Enabled = true;
            this.timer_replay.Interval = 1000;
            this.timer_replay.Tick += new System.EventHandler(this.timer_replay_Tick);
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Average",
            "Minimum",
            "PixelValue",
            "PointCloud_X",
            "PointCloud_Y",
            "PointCloud_Z"});
            this.comboBox2.Location = new System.Drawing.Point(62, 13);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(110, 20);
            this.comboBox2.TabIndex = 197;
            this.comboBox2.Text = "Average";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label49.Location = new System.Drawing.Point(12, 17);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(33, 12);
            this.label49.TabIndex = 198;
            this.label49.Text = "Type";
            // 
            // textBox_Standard
            // 
            this.textBox_Standard.Location = new System.Drawing.Point(337, 13);
            this.textBox_Standard.Name = "textBox_Standard";
            this.textBox_Standard.Size = new System.Drawing.Size(57, 21);
            this.textBox_Standard.TabIndex = 206;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(314, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 12);
            this.label1.TabIndex = 205;
            this.label1.Text = "σ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(187, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 12);
            this.label2.TabIndex = 208;
            this.label2.Text = "Samples";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.Location = new System.Drawing.Point(247, 13);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(52, 21);
            this.numericUpDown1.TabIndex = 209;
            this.numericUpDown1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // PlotChart
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(507, 290);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_Standard);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.comboBox2);
            this.Controls.Add(this.ClearPolt);
            this.Controls.Add(this.DistanceChart);
            this.Name = "PlotChart";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PlotChart";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PlotChart_FormClosing);
            this.Load += new System.EventHandler(this.PlotChart_Load);
            this.SizeChanged += new System.EventHandler(this.PlotChart_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.DistanceChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart DistanceChart;
        private System.Windows.Forms.Button ClearPolt;
        private System.Windows.Forms.Timer timer_plot;
        private System.Windows.Forms.Timer timer_replay;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox textBox_Standard;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
    }
}
