/*
 * Lets the user pick one of the serial ports present and stores fixed settings for it in the
 * shared SharedObjects instance: 115200 baud, 8 data bits, no parity and one stop bit. On load the
 * combo box is filled from SerialPort.GetPortNames and the first port is preselected. On OK the
 * shared transport is created if absent and given the settings, and the dialog closes with OK, or
 * with Cancel when no port text is present.
 */
using System;
using System.Windows.Forms;

using System.IO.Ports;
using Utils;

namespace UpdateFW
{
    public partial class USBConfigForm : Form
    {
        private SharedObjects global;
        public USBConfigForm()
        {
            InitializeComponent();
            global = SharedObjects.getInstance();
        }

        private void gb_Enter(object sender, EventArgs e)
        {

        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            // An empty port name closes the dialog with Cancel and leaves the shared settings and
            // transport untouched.
            if (string.IsNullOrEmpty(cb_portName.Text))
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else
            {
                // The transport is created only once; a later OK reuses the same object and only
                // replaces its parameters.
                if (global.transportObj == null)
                    global.transportObj = new UARTTransportClass("USB");
                serial_port_conf_t uartpara = new serial_port_conf_t();
                uartpara.baundRate = 115200;
                uartpara.dataBits = 8;
                uartpara.parity = Parity.None;
                uartpara.stopBit = StopBits.One;
                uartpara.portName = cb_portName.Text;
                // The same settings fill both the bootloader and the application slots, so
                // UpdateFirmwareTool's switches between the two use identical port settings.
                global.bootloaderTraspPara = uartpara;
                global.APPTraspPara = uartpara;
                global.portConfigForm = this;
                global.transportObj.setTransportPara(uartpara);
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void USBConfigForm_Load(object sender, EventArgs e)
        {
            cb_portName.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                cb_portName.Items.Add(port);
            }
            // With no ports found the text is cleared, so pressing OK then yields Cancel.
            if (ports.Length != 0 && !string.IsNullOrEmpty(ports[0]))
                cb_portName.Text = ports[0];
            else
                cb_portName.Text = null;
        }
    }
}
