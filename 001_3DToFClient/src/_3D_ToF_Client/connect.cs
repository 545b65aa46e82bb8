/*
 * A singleton dialog that connects to the device over a serial port or over Ethernet, or goes on
 * without a device. getInstance recreates the form only after disposal, but it refills the
 * controls from SharedObjects on every call, so each showing starts from the stored configuration.
 * Connect validates the chosen side, stores its values in uart_conf or ethernet_conf, builds a
 * transport through SimpleTransportFactoryClass, hands it to the shared device object and calls
 * that object's connect. The static flags and the DialogResult tell the caller which way it ended.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Utils;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 连接窗口：选择串口(端口、波特率)或网口(IP、端口)连接设备；
    /// 连接成功后关闭，"离线"不连接设备直接打开主窗口；连接失败提示并保持打开。
    /// </summary>
    public partial class connect : Form
    {
        public static bool isConnect = false;       //已连接设备
        public static bool isOfflineMode = false;   //离线模式(无设备)

        private static connect instance = null;
        private SharedObjects g_params = SharedObjects.getInstance();

        public static connect getInstance()
        {
            // A disposed form cannot be shown again, so a new one replaces it.
            if (instance == null || instance.IsDisposed)
            {
                instance = new connect();
            }
            // This runs on every call, not only on creation, so settings changed elsewhere (for
            // example in UartSettingForm) appear the next time the form is fetched.
            instance.LoadSettings();
            return instance;
        }

        private connect()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按当前通信配置(SharedObjects 的 uart_conf / ethernet_conf)填写各控件
        /// </summary>
        private void LoadSettings()
        {
            comboBox_Port.Items.Clear();
            comboBox_Port.Items.AddRange(SerialPort.GetPortNames());
            // The saved name is set as text even when that port is missing from the current list.
            comboBox_Port.Text = g_params.uart_conf.portName;
            comboBox_Baud.Items.Clear();
            foreach (int baud in Enum.GetValues(typeof(HE201DeviceClass.UartBaudrateTypeDef)))
                comboBox_Baud.Items.Add(baud.ToString());
            comboBox_Baud.Text = (g_params.uart_conf.baundRate == 0 ? 115200 : g_params.uart_conf.baundRate).ToString();
            textBox_IP.Text = g_params.ethernet_conf.ip;
            // Port 0 stands for "not set" and shows as an empty box.
            textBox_NetPort.Text = g_params.ethernet_conf.port == 0 ? "" : g_params.ethernet_conf.port.ToString();
            // The UART option is chosen only when a port name is stored; otherwise Ethernet is
            // preselected, as on a first start with no saved port.
            radioButton_Uart.Checked = !string.IsNullOrEmpty(g_params.uart_conf.portName);
            radioButton_Ethernet.Checked = !radioButton_Uart.Checked;
            button_Connect.Text = g_params.getLocalizationString("KEY_MAIN_CONNECT");
        }

        private void button_Connect_Click(object sender, EventArgs e)
        {
            SimpleTransportFactoryClass factory = new SimpleTransportFactoryClass();
            AbstractTransportClass transportObj;
            int number;
            // This is cleared first so that a failed attempt never keeps an earlier true.
            isConnect = false;
            if (radioButton_Uart.Checked)
            {
                // A blank port or a non-numeric baud stops here, before anything is stored.
                if (comboBox_Port.Text.Trim() == "" || !int.TryParse(comboBox_Baud.Text, out number))
                {
                    ConnectFailed();
                    return;
                }
                g_params.uart_conf.portName = comboBox_Port.Text.Trim();
                g_params.uart_conf.baundRate = number;
                // This dialog always connects with no parity, one stop bit and 8 data bits,
                // overwriting whatever UartSettingForm stored.
                g_params.uart_conf.parity = Parity.None;
                g_params.uart_conf.stopBit = StopBits.One;
                g_params.uart_conf.dataBits = 8;
                transportObj = factory.createTransportObject("UART");
                ((UARTTransportClass)transportObj).portConfig(g_params.uart_conf.portName, g_params.uart_conf.baundRate, g_params.uart_conf.parity, g_params.uart_conf.stopBit, g_params.uart_conf.dataBits);
            }
            else
            {
                // The Ethernet side makes the same early check: a blank IP or a non-numeric port
                // returns before anything is stored.
                if (textBox_IP.Text.Trim() == "" || !int.TryParse(textBox_NetPort.Text, out number))
                {
                    ConnectFailed();
                    return;
                }
                g_params.ethernet_conf.ip = textBox_IP.Text.Trim();
                g_params.ethernet_conf.port = number;
                transportObj = factory.createTransportObject("Ethernet");
                ((EthernetTransportClass)transportObj).configServer(g_params.ethernet_conf.ip, g_params.ethernet_conf.port);
            }

            // The device's connect runs on the UI thread, so the form is blocked and shows the
            // wait cursor until it returns.
            g_params.deviceObj.setTransportObj(transportObj);
            Cursor = Cursors.WaitCursor;
            bool result = g_params.deviceObj.connect();
            Cursor = Cursors.Default;
            if (!result)
            {
                ConnectFailed();
                return;
            }

            // 序列号与串口名在主窗口处理连接事件(ConnectInitAndUpdataUI)之前记下
            string serialNO = "";
            // Only the out value is used. A null ID becomes "", and NUL padding is removed, so
            // "AB12\0\0" gives "AB12".
            g_params.deviceObj.getDeviceID(out serialNO);
            SharedObjects.factoryInfo = (serialNO ?? "").Replace("\0", "");
            if (radioButton_Uart.Checked)
            {
                // Remembered so that UartSettingForm preselects this port later.
                UartSettingForm.com = g_params.uart_conf.portName;
            }
            isConnect = true;
            isOfflineMode = false;
            // DialogResult OK tells a ShowDialog caller that a device is now connected.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ConnectFailed()
        {
            // Used both for bad input and for a failed connection; the form stays open so the user
            // can retry.
            MessageBox.Show("Connect Failed！！", g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
        }

        private void button_Offline_Click(object sender, EventArgs e)
        {
            // Offline does not touch isConnect and ends the dialog with Cancel.
            isOfflineMode = true;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
