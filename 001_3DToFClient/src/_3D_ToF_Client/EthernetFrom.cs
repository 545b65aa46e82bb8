/*
 * Edits the device network settings held in the shared SharedObjects.ethernet_conf. The
 * constructor copies the current values into four text boxes, and OK checks all of them before
 * writing any back. Only a full pass stores the trimmed strings and the port, sets the static
 * isEthernetSettings flag and closes with DialogResult.OK. A failed check shows a message and
 * keeps the dialog open with ethernet_conf unchanged.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 网络设置: IP、子网掩码、网关和端口, 确定后写入 SharedObjects.ethernet_conf
    /// (Ethernet settings; OK stores them in ethernet_conf and sets isEthernetSettings)
    /// </summary>
    public class EthernetFrom : Form
    {
        /// <summary>用户确认了设置（the user confirmed the settings）</summary>
        public static bool isEthernetSettings = false;

        private SharedObjects g_params = SharedObjects.getInstance();
        private TextBox textBox_IP = new TextBox();
        private TextBox textBox_Netmask = new TextBox();
        private TextBox textBox_Gateway = new TextBox();
        private TextBox textBox_Port = new TextBox();

        public EthernetFrom()
        {
            // Cleared on every construction, so the static flag reports only what this dialog
            // instance confirmed.
            isEthernetSettings = false;
            textBox_IP.Text = g_params.ethernet_conf.ip;
            textBox_Netmask.Text = g_params.ethernet_conf.netmask;
            textBox_Gateway.Text = g_params.ethernet_conf.gateway;
            textBox_Port.Text = g_params.ethernet_conf.port.ToString();

            // With two columns, each AddRow call fills one row with a label and its box, and the
            // OK and Cancel buttons share the last row.
            TableLayoutPanel table = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            AddRow(table, "IP", textBox_IP);
            AddRow(table, "Netmask", textBox_Netmask);
            AddRow(table, "Gateway", textBox_Gateway);
            AddRow(table, "Port", textBox_Port);
            Button ok = new Button() { Text = "OK" };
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
            Text = "Ethernet";
        }

        static void AddRow(TableLayoutPanel table, string text, Control box)
        {
            table.Controls.Add(new Label() { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            box.Width = 160;
            table.Controls.Add(box);
        }

        static bool IsIPv4(string s)
        {
            IPAddress addr;
            return s.Split('.').Length == 4 && IPAddress.TryParse(s, out addr);
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // ushort.TryParse limits the port to 0..65535, so "65536" or "-1" fails the check.
            ushort port;
            // 设备按四段字节接收地址, 端口为16位
            if (!IsIPv4(textBox_IP.Text.Trim()) || !IsIPv4(textBox_Netmask.Text.Trim()) || !IsIPv4(textBox_Gateway.Text.Trim())
                || !ushort.TryParse(textBox_Port.Text.Trim(), out port))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"), g_params.getLocalizationString("KEY_MAIN_TIP"));
                return;
            }
            // Reached only when every field passed, so the settings are never written in part.
            g_params.ethernet_conf.ip = textBox_IP.Text.Trim();
            g_params.ethernet_conf.netmask = textBox_Netmask.Text.Trim();
            g_params.ethernet_conf.gateway = textBox_Gateway.Text.Trim();
            g_params.ethernet_conf.port = port;
            isEthernetSettings = true;
            // Setting DialogResult closes a dialog shown with ShowDialog and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }
    }
}
