/*
 * A modal dialog for serial settings. It lists the serial ports present now, the baud rates of the
 * device's baud-rate enum, three parity choices and three stop-bit choices, each preset from
 * SharedObjects.uart_conf or a default. OK checks the port and baud text, writes all five settings
 * into uart_conf, copies the port name into the static com and sets isUartSettings. The
 * constructor clears isUartSettings, so after ShowDialog it tells whether this showing was
 * accepted.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 串口设置: 选择端口、波特率、校验位和停止位, 确定后写入 SharedObjects.uart_conf
    /// (serial settings; OK stores them in uart_conf and sets isUartSettings)
    /// </summary>
    public class UartSettingForm : Form
    {
        /// <summary>当前串口名（the serial port in use）</summary>
        public static string com = "";
        /// <summary>用户确认了设置（the user confirmed the settings）</summary>
        public static bool isUartSettings = false;

        private SharedObjects g_params = SharedObjects.getInstance();
        private ComboBox comboBox_Port = new ComboBox();
        private ComboBox comboBox_Baud = new ComboBox();
        private ComboBox comboBox_Parity = new ComboBox();
        private ComboBox comboBox_StopBits = new ComboBox();

        public UartSettingForm()
        {
            isUartSettings = false;
            comboBox_Port.Items.AddRange(SerialPort.GetPortNames());
            // An empty saved port name falls back to com, the port last remembered by this form or
            // by a successful serial connect in the connect form.
            comboBox_Port.Text = string.IsNullOrEmpty(g_params.uart_conf.portName) ? com : g_params.uart_conf.portName;
            // The enum is iterated as int, so each entry is the member's numeric value, not its
            // name.
            foreach (int baud in Enum.GetValues(typeof(HE201DeviceClass.UartBaudrateTypeDef)))
                comboBox_Baud.Items.Add(baud.ToString());
            // baundRate 0 means never set, and 115200 is shown then. This box keeps the default
            // editable style, so a rate that is not in the list can be typed.
            comboBox_Baud.Text = (g_params.uart_conf.baundRate == 0 ? 115200 : g_params.uart_conf.baundRate).ToString();
            // 设备只支持无校验、奇校验、偶校验和 1、1.5、2 个停止位
            comboBox_Parity.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_Parity.Items.AddRange(new object[] { Parity.None, Parity.Odd, Parity.Even });
            // Parity is ordered None, Odd, Even, Mark, Space, so <= Even keeps only the three
            // offered values; a stored Mark or Space is shown as None.
            comboBox_Parity.SelectedItem = g_params.uart_conf.parity <= Parity.Even ? g_params.uart_conf.parity : Parity.None;
            comboBox_StopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_StopBits.Items.AddRange(new object[] { StopBits.One, StopBits.OnePointFive, StopBits.Two });
            // The list has no StopBits.None, so that value is shown as One; any other stored value
            // is taken as is.
            comboBox_StopBits.SelectedItem = g_params.uart_conf.stopBit == StopBits.None ? StopBits.One : g_params.uart_conf.stopBit;

            // With two columns, each AddRow call puts a label and its box on one row, and OK and
            // Cancel then share the next row.
            TableLayoutPanel table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            AddRow(table, "Port", comboBox_Port);
            AddRow(table, "Baud rate", comboBox_Baud);
            AddRow(table, "Parity", comboBox_Parity);
            AddRow(table, "Stop bits", comboBox_StopBits);
            Button ok = new Button() { Text = "OK" };
            // Cancel closes the dialog through its DialogResult alone and leaves uart_conf
            // untouched.
            Button cancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += button_OK_Click;
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 170);
            Text = "UART";
        }

        static void AddRow(TableLayoutPanel table, string text, Control box)
        {
            table.Controls.Add(new Label() { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            box.Width = 160;
            table.Controls.Add(box);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            int baud;
            // The baud text must parse as a positive int. For example "abc" or "0" shows a message
            // and returns, with nothing stored and the dialog still open.
            if (comboBox_Port.Text.Trim() == "" || !int.TryParse(comboBox_Baud.Text, out baud) || baud <= 0)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"));
                return;
            }
            g_params.uart_conf.portName = comboBox_Port.Text.Trim();
            g_params.uart_conf.baundRate = baud;
            // The casts rely on the selections the constructor made; DropDownList keeps the user
            // from typing or clearing them.
            g_params.uart_conf.parity = (Parity)comboBox_Parity.SelectedItem;
            g_params.uart_conf.stopBit = (StopBits)comboBox_StopBits.SelectedItem;
            // The dialog offers no data-bits choice and always stores 8.
            g_params.uart_conf.dataBits = 8;
            com = g_params.uart_conf.portName;
            isUartSettings = true;
            // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
            DialogResult = DialogResult.OK;
        }
    }
}
