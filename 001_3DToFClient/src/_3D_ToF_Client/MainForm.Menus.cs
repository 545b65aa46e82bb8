/*
 * Handles MainForm menu and hotkey actions that reconfigure a connected HE201 device. Loading a
 * client profile reads packet type, advanced parameters and ROI groups into shared state through
 * ProfilesOPClass. If the user confirms, it pushes them to the device as a chain of commands that
 * stops at the first failure. Resetting the link asks for new UART or Ethernet settings, writes
 * them to the device, swaps the transport object on the shared device object and offers to
 * reconnect and save. Most configuration actions first stop acquisition with MinOfRunModeType and
 * reset the start menu item to its green start state, so isStartFlag and the button stay in step
 * with the device; two hotkeys, registered only while the form is active, open password-guarded
 * debug views.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.InteropServices;
using Utils;
using SharpGL.SceneGraph;
using SharpGL;

namespace _3D_ToF_Client
{
    /// <summary>
    /// Class MainForm
    /// </summary>	
    public partial class MainForm : Form, InterfaceObserver
    {
        /// <summary>
        /// Loads a client .ini profile into shared state and, if the user confirms, sends it to the
        /// device; nothing is sent when the file choice or the confirmation is cancelled.
        /// </summary>
        private void selectTheClientConfigurationFileToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Without a connection there is no device to stop or configure, so the handler exits
            // after a tip; the OK/Cancel answer of that tip is not read.
            if (!isStart)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"),
              g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }

            // One ProfilesOPClass and one dictionary are handed to every load step below.
            ProfilesOPClass profileOP = new ProfilesOPClass();
            Dictionary<string, object> dic = new Dictionary<string, object>();

            // A null return means no file was chosen; the second argument is the file-dialog
            // filter offering .ini and all files.
            string filename = profileOP.SelectProfile(false, "ini files (*.ini)|*.ini|All files(*.*)|*.*", "ini");

            // Filter the user not choose the file
            if ( filename == null )
            {
                return;
            }

            // Once a file is chosen, the ROI and alarm-GPIO buffers are reset before loading, so
            // ROI entries from an earlier profile cannot carry over into one that defines fewer
            // groups.
            if (g_params.RoiBuffer != null)
            {
                /* erase the last loading profile ROI */
                InitRoiStructBuff(out g_params.RoiBuffer, out g_params.AlarmGpio);
            }

            // Acquisition is stopped and shown as stopped, so no frames stream while the profile
            // is being applied and the Start button matches the device state.
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            // MainInitLanguage reads isStartFlag to choose start or stop text, so it is cleared
            // together with the run mode and the item's label and colour.
            isStartFlag = false;
            this.开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            this.开始ToolStripMenuItem.BackColor = Color.FromArgb(0, 255, 0);


            // The key is seeded with true before loading, and the cast below reads whatever the
            // dictionary holds after loadConfigFromFile, so the key must exist and hold a bool at
            // that point.
            dic.Add("FullPacketType", true);
            profileOP.loadConfigFromFile("ReturnPacketType", ref dic, null);

            SharedObjects.FullPacketType = (bool)dic["FullPacketType"];
            // Both radio buttons are set explicitly so exactly one of them reflects the loaded
            // packet type.
            this.radioButton_FullPacket.Checked = SharedObjects.FullPacketType;
            this.radioButton_SimplePacket.Checked = !SharedObjects.FullPacketType;
            // The same dictionary goes on to the advanced-parameter and ROI loaders; up to the
            // prompt below only client-side state has changed.
            this.LoadAdvanceParamConfigProfile(profileOP, dic);
            this.LoadRoiConfigProfile(profileOP, dic);
            // The device is touched only after OK; on Cancel the loaded values stay in g_params
            // but the device keeps its own settings and remains stopped.
            DialogResult result =  MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_EFFECT"),
              g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);


            if ( result == DialogResult.OK )
            {
                /* send ROI commands */
                for (byte i = 0; i < g_params.ROIGroupNumber; i++)
                {
                    // Group indexes 0 to ROIGroupNumber-1 are sent in turn, and the first failing
                    // group aborts the whole apply with the device still stopped. For example,
                    // with ROIGroupNumber 3 a failure on group 1 leaves group 0 already sent and
                    // group 2 never sent.
                    if (!this.SendAllROIParamCommand(i))
                    {
                        MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                             g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                        return;
                    }
                }
                
                
                // After all groups are sent, three steps run in order: select the current group,
                // write the advanced parameters, then ProfileSaveToCurrent. The else-if chain
                // stops at the first false and shows one failure message.
                if (!HE201.SelectROIGroup(g_params.CurrentROIGroupID))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                             g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                else if (!SetAdvanceParam())
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                                   g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                else if (!HE201.ProfileSaveToCurrent())
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                                   g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                else
                {
                    // Only when every step succeeds is the device put back into single-shot mode;
                    // on any failure it stays in MinOfRunModeType.
                    HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT);
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SUCCEED"),
                                   g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                }
                return;
            }
        }

        /// <summary>
        /// Reconfigures the device's communication link, either baud, parity and stop bits for
        /// non-Ethernet transports or IP, mask, gateway and port for Ethernet, then rebuilds the
        /// client-side transport to match.
        /// </summary>
        private void 重置波特率ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result;
            if (!isStart)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"),
              g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);

            HE201DeviceClass.TransportTypeDef type;

            // The transport type read from the device decides which settings dialog is shown; a
            // failed read aborts before any dialog opens.
            if (!HE201.GetTransportType(out type))
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                             g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                return;
            }

            if (type != HE201DeviceClass.TransportTypeDef.TRANSPORT_ETHERNET)
            {
                UartSettingForm uartSettingForm = new UartSettingForm();
                uartSettingForm.StartPosition = FormStartPosition.CenterScreen;
                uartSettingForm.ShowDialog();
                // isUartSettings is a static flag on UartSettingForm, read after the modal dialog
                // closes; false means the user backed out and nothing is changed.
                if (!UartSettingForm.isUartSettings)
                {
                    return;
                }

                // uart_conf below is read from the SharedObjects instance fetched after the dialog
                // has closed.
                g_params = SharedObjects.getInstance();
                HE201DeviceClass.TransportTypeDef typeobj = HE201DeviceClass.TransportTypeDef.TRANSPORT_USB;
                // The type is read again after the dialog; a failed read aborts before the device
                // or the transport is changed.
                if (!HE201.GetTransportType(out typeobj))
                {
                    MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                                 g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                    return;
                }

                HE201DeviceClass.UartConfTypeDef uartConf = new HE201DeviceClass.UartConfTypeDef();
                // The enum cast keeps the integer value of baundRate, so the result names a
                // defined baud member only if UartBaudrateTypeDef's underlying values equal the
                // stored number.
                uartConf.baudrate = (HE201DeviceClass.UartBaudrateTypeDef)g_params.uart_conf.baundRate;

                // StopBits values are mapped case by case onto the device's stop-bit enum, with
                // None mapped to UART_STOP_BITS0_5; a value not listed leaves stop_bits at the
                // struct default.
                switch (g_params.uart_conf.stopBit)
                {
                    case StopBits.None:
                        {
                            uartConf.stop_bits = HE201DeviceClass.UartStopBitTypeDef.UART_STOP_BITS0_5;
                            break;
                        }
                    case StopBits.One:
                        {
                            uartConf.stop_bits = HE201DeviceClass.UartStopBitTypeDef.UART_STOP_BITS1;
                            break;
                        }
                    case StopBits.OnePointFive:
                        {
                            uartConf.stop_bits = HE201DeviceClass.UartStopBitTypeDef.UART_STOP_BITS1_5;
                            break;
                        }
                    case StopBits.Two:
                        {
                            uartConf.stop_bits = HE201DeviceClass.UartStopBitTypeDef.UART_STOP_BITS2;
                            break;
                        }
                }
                // Parity, unlike stop bits, is cast directly and keeps its numeric value.
                uartConf.parity = (HE201DeviceClass.UartParityTypeDef)g_params.uart_conf.parity;

                // Only RS232 and RS485 links receive the new UART settings on the device side; for
                // USB and CAN the device is not reconfigured, yet the client still closes its link
                // and switches to a UART transport below.
                switch (typeobj)
                {
                    case HE201DeviceClass.TransportTypeDef.TRANSPORT_USB:
                        break;
                    case HE201DeviceClass.TransportTypeDef.TRANSPORT_CAN:
                        break;
                    case HE201DeviceClass.TransportTypeDef.TRANSPORT_RS232:
                        HE201.ConfigRS232(uartConf);
                        break;
                    case HE201DeviceClass.TransportTypeDef.TRANSPORT_RS485:
                        HE201.ConfigRS485(uartConf);
                        break;
                }
                // The old link is closed before the new transport object replaces it on the shared
                // device object; reconnection happens only later, if the user agrees.
                g_params.deviceObj.disconnect();

                SimpleTransportFactoryClass factory = new SimpleTransportFactoryClass();
                // The factory hands back an AbstractTransportClass for the key "UART", and the
                // cast to UARTTransportClass reaches portConfig, which gets the same uart_conf
                // values sent to the device.
                AbstractTransportClass uartTransportObj = factory.createTransportObject("UART");
                ((UARTTransportClass)uartTransportObj).portConfig(g_params.uart_conf.portName, g_params.uart_conf.baundRate, g_params.uart_conf.parity, g_params.uart_conf.stopBit, g_params.uart_conf.dataBits);
                g_params.deviceObj.setTransportObj(uartTransportObj);


            }
            else
            {
                String delim = ".";
                String[] substrings = new string[50];

                EthernetFrom ethernetFrom = new EthernetFrom();
                ethernetFrom.StartPosition = FormStartPosition.CenterParent;
                ethernetFrom.ShowDialog();

                // As with the UART dialog, a static flag set by the dialog tells whether new
                // settings were accepted; false returns with nothing changed.
                if (!EthernetFrom.isEthernetSettings)
                {
                    return;
                }
                g_params = SharedObjects.getInstance();

                HE201DeviceClass.EthernetConfTypeDef EthConf = new HE201DeviceClass.EthernetConfTypeDef();

                EthConf.ip = new byte[4];
                EthConf.netmask = new byte[4];
                EthConf.gateway = new byte[4];

                substrings = g_params.ethernet_conf.ip.Split(delim.ToCharArray());
                EthConf.ip[0] = System.Convert.ToByte(substrings[0]);
                EthConf.ip[1] = System.Convert.ToByte(substrings[1]);
                EthConf.ip[2] = System.Convert.ToByte(substrings[2]);
                EthConf.ip[3] = System.Convert.ToByte(substrings[3]);

                substrings = g_params.ethernet_conf.netmask.Split(delim.ToCharArray());
                EthConf.netmask[0] = System.Convert.ToByte(substrings[0]);
                EthConf.netmask[1] = System.Convert.ToByte(substrings[1]);
                EthConf.netmask[2] = System.Convert.ToByte(substrings[2]);
                EthConf.netmask[3] = System.Convert.ToByte(substrings[3]);


                substrings = g_params.ethernet_conf.gateway.Split(delim.ToCharArray());
                EthConf.gateway[0] = System.Convert.ToByte(substrings[0]);
                EthConf.gateway[1] = System.Convert.ToByte(substrings[1]);
                EthConf.gateway[2] = System.Convert.ToByte(substrings[2]);
                EthConf.gateway[3] = System.Convert.ToByte(substrings[3]);

                // The cast to ushort keeps only the low 16 bits of the configured port value.
                EthConf.port = (ushort)g_params.ethernet_conf.port;
                // If the device rejects the new settings, the client keeps its current connection
                // and transport unchanged.
                if (!HE201.ConfigEthernet(EthConf))
                {
                    MessageBox.Show("ConfigEthernet error!");
                    return;
                }
                g_params.deviceObj.disconnect();
                DateTime realTime = DateTime.Now;


                SimpleTransportFactoryClass factory = new SimpleTransportFactoryClass();
                // The Ethernet transport is pointed at the same IP and port that were just sent to
                // the device, so the client follows the device to its new address.
                AbstractTransportClass ethTransportObj = factory.createTransportObject("Ethernet");
                ((EthernetTransportClass)ethTransportObj).configServer(g_params.ethernet_conf.ip, g_params.ethernet_conf.port);
                g_params.deviceObj.setTransportObj(ethTransportObj);
                // Blocks the UI thread for five seconds after the transport swap, before the
                // reconnect prompt appears.
                System.Threading.Thread.Sleep(5000);
            }
            // Both branches reach this prompt; its text is a fixed literal, not a localization
            // key.
            result =
            System.Windows.Forms.MessageBox.Show("设置成功，是否重新连接？", g_params.getLocalizationString("KEY_MAIN_TIP"), System.Windows.Forms.MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                // connect() uses whichever transport was installed above; on success the user is
                // asked whether to have the device run SaveTransportConf.
                if (g_params.deviceObj.connect())
                {

                    result =
                    System.Windows.Forms.MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_SAVE_BAURATE"), g_params.getLocalizationString("KEY_MAIN_TIP"), System.Windows.Forms.MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        if ( !HE201.SaveTransportConf())
                        {
                            MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_FAILED"),
                                                   g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OK);
                            return;
                        }
                        // The summary is built from the ethernet_conf fields whichever branch ran,
                        // and is shown only after SaveTransportConf succeeds.
                        string temp = "请牢记该配置! 否则将无法连接！\n";
                        temp = temp + "ip:" + g_params.ethernet_conf.ip +"\n";
                        temp = temp + "port:" + g_params.ethernet_conf.port + "\n";
                        temp = temp + "Mask:" + g_params.ethernet_conf.netmask + "\n";
                        temp = temp + "Geteway:" + g_params.ethernet_conf.gateway + "\n";
                        MessageBox.Show(temp);
                    }
                }
                else
                {
                    // A failed connect only shows a message; the new transport object stays
                    // installed on deviceObj.
                    result =
                    System.Windows.Forms.MessageBox.Show("Connect Failed！！", "Tip", System.Windows.Forms.MessageBoxButtons.OKCancel);
                }
            }
        }

        /// <summary>
        /// Opens the advanced-parameter window after stopping acquisition and resetting the start
        /// item, so parameters are edited while the device is stopped.
        /// </summary>
        private void 高级参数设定ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (!isStart)
            {
                MessageBox.Show(g_params.getLocalizationString("KEY_MAIN_DONOT_CONNECT"),
              g_params.getLocalizationString("KEY_MAIN_TIP"), MessageBoxButtons.OKCancel);
                return;
            }
            HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
            isStartFlag = false;
            this.开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
            this.开始ToolStripMenuItem.BackColor = Color.FromArgb(0, 255, 0);

            AdvanceParamSettings advanceParamSettings =  AdvanceParamSettings.getInstance();
            // Show is modeless, unlike the ShowDialog calls used elsewhere here, so this handler
            // returns at once and the main form stays usable.
            advanceParamSettings.Show();
        }

        /// <summary>
        /// Opens or closes the plot chart window to follow checkBox1 and records the choice in
        /// isPlotChartView.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Singleton
            PlotChart PlotChartObj = checkBox1.Checked || !PlotChart.isPlotChartClose ? PlotChart.getInstance() : null;
            // The instance is fetched when the box is checked or when isPlotChartClose is false;
            // unchecking while the chart is already marked closed leaves PlotChartObj null, and
            // the ?. call then skips Close.
            if (checkBox1.Checked)
            {
               isPlotChartView = true;
               PlotChartObj.Show();
            }
            else
            {
                // isPlotChartClose is set before Close, so the flag already reads closed while the
                // window is closing.
                PlotChart.isPlotChartClose = true;
                isPlotChartView = false;
                PlotChartObj?.Close();
            }
        }
        /// <summary>
        /// Re-applies the current language to every label, menu item and button, and it must run
        /// after SharedObjects.Language is set because changeLanguage reads that value first.
        /// </summary>
        private void MainInitLanguage()
        {
            g_params.changeLanguage(SharedObjects.Language);

            // The status text follows isStart, the connection, while the start item below follows
            // isStartFlag, acquisition: green start text when stopped and red stop text when
            // running.
            if (isStart)
            {
                ConnectStatusToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_CONNECTED");
            }
            else
            {
                ConnectStatusToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_DISCONNECT");
            }

            连接ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_CONNECT");
            连接ToolStripMenuItem1.Text = g_params.getLocalizationString("KEY_MAIN_CONNECT");
            断开连接ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_DISCONNECT");
            SNToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_SERIAL_NO");
            FWToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_VERSION");

            if (!isStartFlag)
            {
                this.开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                this.开始ToolStripMenuItem.BackColor = Color.FromArgb(0, 255, 0);
            }
            else
            {
                this.开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_STOP");
                this.开始ToolStripMenuItem.BackColor = Color.FromArgb(255, 0, 0);
            }


            this.单步测量ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_SINGLE");
            label4.Text = g_params.getLocalizationString("KEY_MAIN_DIST_AVG");
            label6.Text = g_params.getLocalizationString("KEY_MAIN_SAT_COUNT");
            label15.Text = g_params.getLocalizationString("KEY_MAIN_DIST_MIN");
            advanceToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_ADVANCE");
            saveToUserProfileToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_SAVE_USER_PROFILE");
            clearUserProfileToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_CLEAR_USER_PROFILE");
            retoreFactoryProfileToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_RESTORE_FACTORY");
            saveClientConfigurationFileToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MIAN_SAVE_CLIENT_PROFILE");
            selectTheClientConfigurationFileToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_LOAD_CLIENT_PROFILE");
            // The reset item's label depends on the last known transport in getTransport: a
            // server-IP reset for Ethernet and a baud-rate reset for anything else.
            重置波特率ToolStripMenuItem.Text = g_params.getLocalizationString(getTransport == HE201DeviceClass.TransportTypeDef.TRANSPORT_ETHERNET ? "KEY_MAIN_RESET_SERVER_IP" : "KEY_MAIN_RESET_BAUD_RATE");
            高级参数设定ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MIAN_OTHER_ADVANCE_SETTINGS");
            敏感区域设置ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_ROISETTINGS");
            helpToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_HELP");
            aboutToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_ABOUT");
            固件升级ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_UPDATE_FIRMWARE");
            设备信息ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_DEVICE_INFO");
            ClearPointCloud.Text = g_params.getLocalizationString("KEY_MAIN_RESET");
            groupBox1.Text = g_params.getLocalizationString("KEY_VIEW");
            checkBox1.Text = g_params.getLocalizationString("KEY_PLOT_CHART");
            checkBox2.Text = g_params.getLocalizationString("KEY_DISTANCE_VIEW");
            checkBox3.Text = g_params.getLocalizationString("KEY_POINTCLOUD_VIEW");
            groupBox3.Text = g_params.getLocalizationString("KEY_MEASURE_DATA");
            groupBox2.Text = g_params.getLocalizationString("KEY_MAIN_OUTPUT_DATA_TYPE");
            radioButton_SimplePacket.Text = g_params.getLocalizationString("KEY_MAIN_SIMPLE_PACKET");
            radioButton_FullPacket.Text = g_params.getLocalizationString("KEY_MAIN_FULL_PACKET");
            groupBox5.Text = g_params.getLocalizationString("KEY_MAIN_RECORDING_REPLAY");
            StartRecording.Text = g_params.getLocalizationString("KEY_MAIN_RECORDING");
            StopRecRep.Text = g_params.getLocalizationString("KEY_MAIN_STOP");
            StartReplay.Text = g_params.getLocalizationString("KEY_MAIN_REPLAY");
            RecordingName.Text = g_params.getLocalizationString("KEY_MAIN_FILENAME");
            label58.Text = g_params.getLocalizationString("KEY_REPLAY_FPS_SET");
            button2.Text = g_params.getLocalizationString("KEY_SAVE_POINT_CLOUD");
            button_zt.Text = g_params.getLocalizationString("KEY_MAIN_STOP_T");
            groupBox4.Text = g_params.getLocalizationString("KEY_IMAGE_MODE");
            radioButton_2D.Text = g_params.getLocalizationString("KEY_GRAYSCALE_MODE");
            radioButton_3D.Text = g_params.getLocalizationString("KEY_DEPTH_MODE");
            checkBox4.Text = g_params.getLocalizationString("KEY_OBT_INFO_EN");
            label69.Text = g_params.getLocalizationString("KEY_MAIN_THR_OFFSET");
            label78.Text = g_params.getLocalizationString("KEY_MAIN_PIXEL_NUMBER_THR");
            label66.Text = g_params.getLocalizationString("KEY_MAIN_OBS_NUM");
            checkBox6.Text = g_params.getLocalizationString("KEY_OBT_OPT_EN");
            groupBox6.Text = g_params.getLocalizationString("KEY_INSTALL_SITE");
            label29.Text = g_params.getLocalizationString("KEY_ANGLE");
            label30.Text = g_params.getLocalizationString("KEY_HEIGHT");
            checkBox_ConvertPointCloud.Text = g_params.getLocalizationString("KEY_ROTA_EN");
            button1.Text = g_params.getLocalizationString("KEY_MAIN_SET");
            边缘滤波使能ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_EDGE_EN");
            // Besides its text, the edge-filter item gets its check state back from
            // g_params.EdgeDetectionEnable.
            边缘滤波使能ToolStripMenuItem.Checked = g_params.EdgeDetectionEnable;
            心跳检测toolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_KEEP_ALIVE");
            保存通信配置ToolStripMenuItem1.Text = g_params.getLocalizationString("KEY_SAVE_TRANSPORT_TYPE");
            button3.Text = g_params.getLocalizationString("KEY_POINT_DATA");
            tabPage1.Text = g_params.getLocalizationString("KEY_MEASURE_DATA");
            tabPage2.Text = g_params.getLocalizationString("KEY_MAIN_RECORDING_REPLAY");
            tabPage3.Text = g_params.getLocalizationString("KEY_MAIN_OBSTACLE");
            radioButton_RecDepthData.Text = g_params.getLocalizationString("KEY_DEPTH_DATA");
            radioButton_RecPointData.Text = g_params.getLocalizationString("KEY_POINT_DATA");
            // The server button's label depends on serverStartFlag, so a language switch while a
            // server runs keeps its close label.
            button_CreatServer.Text = g_params.getLocalizationString(serverStartFlag ? "KEY_MAIN_CLOSE_SERVER" : "KEY_MAIN_CREATE_SERVER");

        }
        /// <summary>
        /// The two language items work as a pair: checking one unchecks the other before the form
        /// is relabelled.
        /// </summary>
        private void chineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chineseToolStripMenuItem.Checked = true;
            englishToolStripMenuItem.Checked = false;
            SharedObjects.Language = SharedObjects.language_enum_t.ZH_CN;
            MainInitLanguage();
        }

        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chineseToolStripMenuItem.Checked = false;
            englishToolStripMenuItem.Checked = true;
            SharedObjects.Language = SharedObjects.language_enum_t.EN_US;
            MainInitLanguage();
        }

        /// <summary>
        ///  热键处理：调试设置与颜色调试
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            DebugModeSettings debugModeSettings;
            // Only WM_HOTKEY messages are acted on, by the hotkey id in WParam. Id 100 opens debug
            // settings, id 101 toggles the colour-debug controls, and 102 or any other id does
            // nothing.
            switch (m.Msg)
            {
                case (int)HotKey.Msgs.WM_HOTKEY:
                    switch (m.WParam.ToInt32())
                    {
                       
                        case 100:
                            // Both hotkeys first need the password dialog to return OK; any other
                            // result leaves the form unchanged.
                            passwordForm passwordForm = passwordForm.getInstance();
                            passwordForm.StartPosition = FormStartPosition.CenterParent;
                            DialogResult result = passwordForm.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                // Debug settings open only after acquisition is stopped and the
                                // start item is reset, the same as the other configuration
                                // actions.
                                HE201.setRunMode(HE201DeviceClass.RunModeTypeDef.MinOfRunModeType);
                                isStartFlag = false;
                                this.开始ToolStripMenuItem.Text = g_params.getLocalizationString("KEY_MAIN_START");
                                this.开始ToolStripMenuItem.BackColor = Color.FromArgb(0, 255, 0);
                              
                                debugModeSettings = DebugModeSettings.getInstance();
                                debugModeSettings.Show();
                            }
                           
                            break;
                        case 101:
                             passwordForm = passwordForm.getInstance();
                            passwordForm.StartPosition = FormStartPosition.CenterParent;
                            result = passwordForm.ShowDialog();
                            if ( result == DialogResult.OK)
                            {
                                // isHotKeyClick and isColorDebugEnable flip together, so each
                                // accepted press alternates the colour controls between shown and
                                // hidden.
                                if (!isHotKeyClick)
                                {
                                    isColorDebugEnable = true; 
                                    isHotKeyClick = true;
                                }
                                else
                                {
                                    isColorDebugEnable = false;
                                    isHotKeyClick = false;
                                }
                                // The two track bars and two numeric boxes share one visibility
                                // flag, so they appear and disappear as a group.
                                trackBar1.Visible = isColorDebugEnable;
                                trackBar2.Visible = isColorDebugEnable;
                                numericUpDown4.Visible = isColorDebugEnable;
                                numericUpDown5.Visible = isColorDebugEnable;
                            }
                            break;
                        case 102:
                            break;
                        default:                         
                            break;
                    }
                    break;
            }
            // Runs for every message, handled hotkeys included, so default window processing
            // always takes place.
            base.WndProc(ref m);
        }
        private void MainForm_Activated(object sender, EventArgs e)
        {
            // Ids 100 (Shift+PageUp) and 101 (Ctrl+PageDown) must match the cases in WndProc;
            // registering on each activation and unregistering on Deactivate and Leave keeps the
            // hotkeys live only while this form is active.
            HotKey.RegisterHotKey(Handle, 100, HotKey.KeyModifiers.Shift, Keys.PageUp);
            HotKey.RegisterHotKey(Handle, 101, HotKey.KeyModifiers.Ctrl, Keys.PageDown);

           
        }         

        private void MainForm_Leave(object sender, EventArgs e)
        {
            // Releases the same two ids as the Deactivate handler; either event frees them.
            HotKey.UnregisterHotKey(Handle, 100);
            HotKey.UnregisterHotKey(Handle, 101);
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            HotKey.UnregisterHotKey(Handle, 100);
            HotKey.UnregisterHotKey(Handle, 101);
        }

        /// <summary>
        /// save advance params
        /// </summary>
        /// <param name="profileOP"></param>
        /// <param name="dic"></param>
        private void SaveAdvanceParamConfigProfile(ProfilesOPClass profileOP, System.Collections.Generic.Dictionary<string, object> dic )
        {
            // Clearing first lets a dictionary filled by earlier steps be reused, because
            // Dictionary.Add throws on a key that already exists.
            dic.Clear();
            // Key strings are stored exactly as written, spaces included, so anything reading this
            // section must match them character for character.
            dic.Add("Integration Time", g_params.AdvanceParamBuffer.IntegrationTime);
            dic.Add("Distance Offset", g_params.AdvanceParamBuffer.DistanceOffset);
            dic.Add("User Device Addr", g_params.AdvanceParamBuffer.UserDevID);
            dic.Add("Interference Enable", g_params.AdvanceParamBuffer.InterferenceDeleteEnable);
            dic.Add("Optical Enable", g_params.AdvanceParamBuffer.OpticalEnable);
            dic.Add("HDR Mode", g_params.AdvanceParamBuffer.HdrParam.Auto_HDR_Mode);
            dic.Add("SIMPLE-HDR Max Integration Time", g_params.AdvanceParamBuffer.HdrParam.simple_hdr_max_integration);
            dic.Add("SIMPLE-HDR Min Integration Time", g_params.AdvanceParamBuffer.HdrParam.simple_hdr_min_integration);
            dic.Add("Super-HDR Frame Number", g_params.AdvanceParamBuffer.HdrParam.super_hdr_frame_number);
            dic.Add("Super-HDR Max Integration Time", g_params.AdvanceParamBuffer.HdrParam.super_hdr_max_integration);
            dic.Add("Qualtity overexposed", g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed);
            dic.Add("Qualtity overexposed serious", g_params.AdvanceParamBuffer.HdrParam.qualtity_overexposed_serious);
            dic.Add("Qualtity weak", g_params.AdvanceParamBuffer.HdrParam.qualtity_weak);
            dic.Add("Qualtity weak serious", g_params.AdvanceParamBuffer.HdrParam.qualtity_weak_serious);
            //General Purpose Input/Output configuration
            int num_gpio_in;
            int num_gpio_out;
            // If the device cannot report its GPIO counts, one input and one output are assumed,
            // so at least GpioIn[0] is saved.
            if (!HE201.GetNumberOfGPIO(out num_gpio_in, out num_gpio_out))
            {
                num_gpio_in = num_gpio_out = 1;
            }
            // The input count is stored ahead of the indexed keys. With 2 inputs, the keys are
            // "Gpio In0", "Gpio Polarity0" and "Gpio Func0", then the same three ending in 1.
            dic.Add("Gpio number", num_gpio_in);
            for (int i = 0; i < num_gpio_in; i++)
            {
                dic.Add("Gpio In" + i, g_params.AdvanceParamBuffer.GpioIn[i].GPIN);
                dic.Add("Gpio Polarity" + i, g_params.AdvanceParamBuffer.GpioIn[i].GPPolarity);
                dic.Add("Gpio Func" + i, g_params.AdvanceParamBuffer.GpioIn[i].GPFunc);
            }

            //Filter Configuration
            dic.Add("Filter Type", g_params.AdvanceParamBuffer.FilterType);
            dic.Add("Filter Arg", g_params.AdvanceParamBuffer.FilterArg);
            //Kalman Filter Configuration
            dic.Add("Kalman Filter Mode", g_params.AdvanceParamBuffer.KalmanParam.Filter_Mode);
            dic.Add("Kalman K ", g_params.AdvanceParamBuffer.KalmanParam.kalman_K);
            dic.Add("Kalman Threshold", g_params.AdvanceParamBuffer.KalmanParam.kalman_threshold);
            dic.Add("Kalman Number Check", g_params.AdvanceParamBuffer.KalmanParam.num_check);

            //Mounting Angle Configuration
            dic.Add("Mounting Angle Enable", g_params.AdvanceParamBuffer.MountConf.enable);                                         //Mounting angle enable
            dic.Add("Mounting Angle Vertical", g_params.AdvanceParamBuffer.MountConf.angle_vertical);                               //Vertical angle of mounting
            // Multi camera sync configuration
            dic.Add("MultiCameraID", g_params.AdvanceParamBuffer.MultiCameraID);                                                    //Camera ID for multi camera sync
            dic.Add("AmpMin", g_params.AdvanceParamBuffer.AmpMin);                                                                  // Amp Min
            // Every value is written in one call under the "Advance Param" section, after all keys
            // have been added.
            profileOP.saveConfigToFile("Advance Param", dic);
        }

      
    }
}
