/*
 * Shows the connected device's serial number, firmware version and hardware fields in a read-only
 * text box, read once from g_params.deviceObj when the form loads. A locked static factory hands
 * out one window at a time. It builds a new window after the previous one was closed, which the
 * FormClosing handler signals by setting isHardwareInfoClose.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 设备信息: 显示设备的序列号、固件版本和硬件信息（device info: serial number, firmware version, hardware info）
    /// </summary>
    public class HardwareInfo : Form
    {
        static HardwareInfo instance = null;
        static object lock_obj = new object();
        public static bool isHardwareInfoClose = false;
        public static HardwareInfo getInstance()
        {
            lock (lock_obj)
            {
                // The close flag is cleared before a new form is built, so later calls keep
                // returning that form until it is closed again.
                if (instance == null || isHardwareInfoClose)
                {
                    isHardwareInfoClose = false;
                    instance = new HardwareInfo();
                }
            }
            return instance;
        }

        private SharedObjects g_params = SharedObjects.getInstance();
        private TextBox textBox_info;

        public HardwareInfo()
        {
            textBox_info = new TextBox();
            textBox_info.Dock = DockStyle.Fill;
            textBox_info.Multiline = true;
            textBox_info.ReadOnly = true;
            textBox_info.ScrollBars = ScrollBars.Vertical;
            Controls.Add(textBox_info);
            ClientSize = new System.Drawing.Size(360, 420);
            StartPosition = FormStartPosition.CenterScreen;
            Text = g_params.getLocalizationString("KEY_MAIN_DEVICE_INFO");
            Load += HardwareInfo_Load;
            FormClosing += (s, e) => isHardwareInfoClose = true;
        }

        private void HardwareInfo_Load(object sender, EventArgs e)
        {
            // Requires deviceObj to be an HE201DeviceClass.
            HE201DeviceClass HE201 = (HE201DeviceClass)g_params.deviceObj;
            string s = "";
            string serial;
            HE201.getDeviceID(out serial);
            s += g_params.getLocalizationString("KEY_MAIN_SERIAL_NO") + ": " + serial + "\r\n";
            Utils.AbstractDeviceClass.version_t ver = new Utils.AbstractDeviceClass.version_t();
            HE201.getDeviceVersion(ref ver);
            // The version numbers are joined with dots, so major 1, minor 2, rev 3 show as
            // "1.2.3", followed by the build date fields in parentheses.
            s += g_params.getLocalizationString("KEY_MAIN_VERSION") + ": " + ver.major + "." + ver.minor + "." + ver.rev
                + " (" + ver.year + "-" + ver.month + "-" + ver.day + ")\r\n\r\n";

            HE201DeviceClass.HardwareInfoTypeDef info;
            // If the hardware query fails, one localized failure line takes the place of the field
            // list.
            if (HE201.GetHardwareInfo(out info))
            {
                // 逐项显示硬件信息结构的每个字段
                foreach (FieldInfo f in typeof(HE201DeviceClass.HardwareInfoTypeDef).GetFields())
                    s += f.Name + ": " + f.GetValue(info) + "\r\n";
            }
            else
                s += g_params.getLocalizationString("KEY_MAIN_FAILED") + "\r\n";
            textBox_info.Text = s;
            // Moves the caret to the start with nothing selected, so the text is not shown
            // highlighted.
            textBox_info.Select(0, 0);
        }
    }
}
