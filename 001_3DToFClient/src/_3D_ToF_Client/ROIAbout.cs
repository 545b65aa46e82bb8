/*
 * Shows one shared About window with a fixed, read-only help text about sensitive-region settings.
 * getInstance hands out that window, and builds a new one after it has been closed: FormClosing
 * sets a static flag, and the next getInstance call reads and clears it. On Load the help text is
 * assembled into the text box, and the AutoSizeFormClass helper is given the form. Later
 * SizeChanged events pass the form to the same helper.
 */
using System;
using System.Windows.Forms;
using Utils;
using factoryTools;

namespace _3D_ToF_Client
{
    public partial class ROIAbout : Form
    {
        static ROIAbout instance = null;
        static object lock_obj = new object();
        /// <summary>
        /// Set by FormClosing and cleared by getInstance, so a caller never gets back a form that
        /// has already been closed.
        /// </summary>
        public static bool isRoiAboutClose = false;
        /// <summary>
        /// The first instance is created under a double-checked lock. The rebuild after a close
        /// happens in the else branch, outside the lock.
        /// </summary>
        public static ROIAbout getInstance()
        {
            if (instance == null)
            {
                lock (lock_obj)
                {
                    if (instance == null)
                        instance = new ROIAbout();
                }
            }
            else
			{
			    if(isRoiAboutClose == true)
				{
				    isRoiAboutClose = false;
					instance = new ROIAbout();
				}
			}
			return instance;
        }
        Utils.Util util = Utils.Util.getInstance();
        AutoSizeFormClass asc = new AutoSizeFormClass();

        public ROIAbout()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole text in one string before assigning it. index is post-incremented, so
        /// each item gets the current number and then advances it: the first step prints 1 and
        /// leaves index at 2.
        /// </summary>
        void InitUI()
        {
            String s = "";
            int index = 1;

            s = "\t敏感区域简单说明：本软件目前支持16组自定义敏感区域设定，每组敏感区域支持8个自定义不重叠的敏感区域。\r\n\r\n";
            s += "\t敏感区域设定简单步骤说明：\r\n\r\n";

            s += "\t" + (index++) + "、选择当前敏感区域组ID;\r\n\r\n";
            s += "\t" + (index++) + "、选择敏感区域ID;\r\n\r\n";
            s += "\t" + (index++) + "、单击绘制按钮;\r\n\r\n";
            s += "\t" + (index++) + "、在显示区域内绘制敏感矩形区域;\r\n\r\n";
            s += "\t" + (index++) + "、在绘制完成的敏感区域内任意位置单击进行敏感区域设置;\r\n\r\n";
            s += "\t" + (index++) + "、参数修改完成后单击设置按钮，设置完成后立即生效;\r\n\r\n";

            s += "\r\n\r\n";

            s += "\t敏感区域相关参数解释：\r\n\r\n";

            s += "\t显示参数：\r\n\r\n";
            // index is reset so that each section's list numbers its items from 1 again.
            index = 1;
            s += "\t" + (index++) + "、组ID：敏感区域分组编号;\r\n\r\n";
            s += "\t" + (index++) + "、区域ID: 敏感区域编号;\r\n\r\n";
            s += "\t" + (index++) + "、平均距离:当前区域内测量平均距离值;\r\n\r\n";
            s += "\t" + (index++) + "、最大距离:当前区域内测量最大距离值;\r\n\r\n";
            s += "\t" + (index++) + "、最小距离:当前区域内测量最小距离值;\r\n\r\n";
            s += "\t" + (index++) + "、饱和数量:接收信号较强时易出现饱和现象，该值反映该区域内饱和像素点个数;\r\n\r\n";
            s += "\t" + (index++) + "、平均幅值:当前区域内所有像素点信号强度平均值;\r\n\r\n";
            s += "\t" + (index++) + "、有效幅值:当前区域内有效信号强度平均值;\r\n\r\n";
            s += "\t" + (index++) + "、最大距离坐标:当前区域内最大距离值的像素点位置;\r\n\r\n";
            s += "\t" + (index++) + "、最小距离坐标:当前区域内最小距离值的像素点位置;\r\n\r\n";
            s += "\r\n\r\n";

            index = 1;
            s += "\t报警参数：\r\n\r\n";
            s += "\t" + (index++) + "、阈值ID:范围0~2，当前区域支持三段阈值报警，通过阈值ID切换设置三段报警阈值参数;\r\n\r\n";
            s += "\t" + (index++) + "、阈值参考类型:选择与阈值比较的参数值，该值是实际测量输出值;\r\n\r\n";
            s += "\t" + (index++) + "、像素点数:该参数用于限制满足设定距离阈值范围内的像素点个数,当满足距离阈值的像素点个数大于此参数时输出报警状态;\r\n\r\n";
            s += "\t" + (index++) + "、报警类型:用于单独开启或关闭某段阈值报警;\r\n\r\n";
            s += "\t" + (index++) + "、比较方向:正方向比较(即大于或小于比较),反向比较表示参考值小于设定阈值输出true，正向比较表示参考值大于阈值输出true;\r\n\r\n";
            s += "\t" + (index++) + "、迟滞范围:表示接受比较值在阈值上下范围内跳动幅度;\r\n\r\n";
            s += "\t" + (index++) + "、GPIO功能:该功能在报警类型选择GPIO报警下才生效，该功能可指定某一段阈值报警;\r\n\r\n";

            s += "\r\n\r\n";
            textBoxDescription.Text = s;
        }



        private void ROIAbout_Load(object sender, EventArgs e)
        {
            InitUI();
            // Runs once per form, when it loads. SizeChanged later passes the same form to the
            // same helper.
            asc.controllInitializeSize(this);
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {

        }

        private void ROIAbout_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Marks the instance as closed, so the next getInstance call replaces it.
            isRoiAboutClose = true;
        }

        private void ROIAbout_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }

        private void timer_UpDateGUI_Tick(object sender, EventArgs e)
        {

        }



    }
}
