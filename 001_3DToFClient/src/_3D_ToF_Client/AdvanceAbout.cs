/*
 * Help window that shows descriptions of the advanced parameters in one read-only multi-line text
 * box. getInstance hands out a single window. It builds a new one once the old one has started
 * closing, because the FormClosing handler raises the shared flag that getInstance checks and then
 * clears.
 */
using System;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 关于高级参数: 高级参数设定窗口各项参数的说明（help on the advanced parameter window）
    /// </summary>
    public class AdvanceAbout : Form
    {
        static AdvanceAbout instance = null;
        static object lock_obj = new object();
        /// <summary>
        /// Raised by the FormClosing handler of the current window and cleared again when
        /// getInstance replaces that window.
        /// </summary>
        public static bool isAdvanceAboutClose = false;
        public static AdvanceAbout getInstance()
        {
            // The lock keeps two threads from both creating a window at the same time.
            lock (lock_obj)
            {
                // 关闭后的窗口不再使用，下次调用重新创建
                if (instance == null || isAdvanceAboutClose)
                {
                    isAdvanceAboutClose = false;
                    instance = new AdvanceAbout();
                }
            }
            return instance;
        }

        private TextBox textBoxDescription;

        public AdvanceAbout()
        {
            textBoxDescription = new TextBox();
            textBoxDescription.Dock = DockStyle.Fill;
            textBoxDescription.Multiline = true;
            textBoxDescription.ReadOnly = true;
            textBoxDescription.ScrollBars = ScrollBars.Both;
            textBoxDescription.TabStop = false;
            textBoxDescription.Text = InitText();
            Controls.Add(textBoxDescription);
            ClientSize = new System.Drawing.Size(622, 455);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "关于高级参数";
            // A form closed after Show is disposed and cannot be shown again, so this flag makes
            // the next getInstance call build a fresh window.
            FormClosing += (s, e) => isAdvanceAboutClose = true;
        }

        static string InitText()
        {
            // Lines end with \r\n because a Windows TextBox needs both characters for a line
            // break; the \t indents each line.
            string s = "\t高级参数设定简单说明：各组参数单击\"设置\"按钮写入设备，单击\"获取\"按钮从设备读回并显示。\r\n\r\n";
            // index numbers the items within one section and is reset to 1 before each new
            // heading, so every list starts at 1.
            int index = 1;
            s += "\t其他高级参数设定：\r\n\r\n";
            s += "\t" + (index++) + "、距离偏置:测量距离整体加上的偏置值;\r\n\r\n";
            s += "\t" + (index++) + "、用户自定义ID:设备地址;\r\n\r\n";
            s += "\t" + (index++) + "、多机编号:多台相机同时工作时各自使用不同的调制频率编号，避免相互干扰;\r\n\r\n";
            s += "\t" + (index++) + "、畸变检测:Enable开启，Disable关闭;\r\n\r\n";
            s += "\t" + (index++) + "、光学参数使能:开启后按镜头光学参数校正距离;\r\n\r\n";
            s += "\t" + (index++) + "、平滑滤波模式:DISABLE关闭，AVERAGE均值滤波，GAUSS高斯滤波; 滤波参数为滤波器大小;\r\n\r\n";
            s += "\t" + (index++) + "、最小幅值:幅值低于此值的像素点视为无效;\r\n\r\n";
            s += "\t" + (index++) + "、信噪比使能/信噪比阈值:开启后信噪比低于阈值的像素点视为无效;\r\n\r\n";
            index = 1;
            s += "\t积分时间模式选择：\r\n\r\n";
            s += "\t" + (index++) + "、HDR-DISABLE:关闭HDR，使用手动积分时间;\r\n\r\n";
            s += "\t" + (index++) + "、AUTO-HDR:按曝光幅值、过度曝光幅值、信号弱幅值、信号极弱幅值自动调节积分时间;\r\n\r\n";
            s += "\t" + (index++) + "、SUPER-HDR:以最大积分时间内的多帧合成一帧，合成帧数可设;\r\n\r\n";
            s += "\t" + (index++) + "、SIMPLE-HDR:在最小和最大积分时间之间合成;\r\n\r\n";
            index = 1;
            s += "\tGPIO 输入设置：\r\n\r\n";
            s += "\t" + (index++) + "、选择GPIO:输入引脚;\r\n\r\n";
            s += "\t" + (index++) + "、GPIO功能:DISABLE关闭，CAPTURE START由输入信号触发测量;\r\n\r\n";
            s += "\t" + (index++) + "、GPIO极性:LOW未反相，HIGH反相;\r\n\r\n";
            index = 1;
            s += "\t距离滤波器设置：\r\n\r\n";
            s += "\t" + (index++) + "、模式:DISABLE关闭，SIMPLE-KALMAN简单卡尔曼滤波;\r\n\r\n";
            s += "\t" + (index++) + "、比例系数K:新测量值所占比例;\r\n\r\n";
            s += "\t" + (index++) + "、噪声阈值:距离变化超过此值视为真实变化;\r\n\r\n";
            s += "\t" + (index++) + "、阈值检查帧数:连续超过噪声阈值的帧数达到此值后输出跟随新值;\r\n\r\n";
            return s;
        }
    }
}
