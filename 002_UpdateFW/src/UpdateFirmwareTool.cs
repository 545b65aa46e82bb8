/*
 * Flashes a parsed firmware image into the device through the bootloader object held in
 * SharedObjects. Choosing a file parses it, fills the info labels and enables Update. Update
 * forces the device into bootloader mode, shows its version, and runs startUpdate on a worker
 * thread while the window's close item and the buttons are disabled. The worker reads the boot
 * args to choose which application image to send, erases, writes the image frame by frame with
 * retries, and compares a one-byte XOR checksum with the device's. It then changes the boot args,
 * issues Go and re-enables the controls. Closing the form reconnects with the bootloader settings
 * and issues Go if the device answers getID.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using UpdateFW.Utils;
using Utils;
using System.IO.Ports;

namespace UpdateFW
{
    public partial class UpdateFirmwareTool : Form
    {
        #region getSystemMenu
        /// <summary>
        /// These Win32 entry points are only reached through the wrappers below, so the form still
        /// runs where user32 cannot be loaded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu_Win32(IntPtr hwnd, bool bRevert);
        [DllImport("USER32.DLL", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem_Win32(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        // Without user32 (Mono on Linux) there is no system menu: IntPtr.Zero / false.
        private static IntPtr GetSystemMenu(IntPtr hwnd, bool bRevert)
        {
            try { return GetSystemMenu_Win32(hwnd, bRevert); }
            catch (EntryPointNotFoundException) { return IntPtr.Zero; }
            catch (DllNotFoundException) { return IntPtr.Zero; }
        }
        private static bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable)
        {
            try { return EnableMenuItem_Win32(hMenu, uIDEnableItem, uEnable); }
            catch (EntryPointNotFoundException) { return false; }
            catch (DllNotFoundException) { return false; }
        }
        #endregion
        /// <summary>
        /// 应答 ACK=0x79
        /// </summary>
        public const int BL_ACK = 0x79;
        /// <summary>
        ///loader从设备收到返回响应包，设备不进行响应=0x1F 
        /// </summary>
        public const int BL_NACK = 0x1F;
        /// <summary>
        ///loader从设备收到的命令有应答成功/没有应答成功=0x89 
        /// </summary>
        public const int EXEC_SUCCEED = 0x89;
        public const int EXEC_FAIL = 0x2F;
        /// <summary>
        /// Compared with boot_args[0] in startUpdate to decide which of the two images in the file
        /// is sent.
        /// </summary>
        public const int BOOT_APP1_FLAG = 0xB1;
        public const int BOOT_APP2_FLAG = 0xB2;
        /// <summary>
        /// 进入bootloader的命令包尾 byte1
        /// </summary>
        public const int EXECUTE_BL_FLAG = 0xff;
        public const int EXECUTE_APP_FLAG = 0xb3;

        private FirmwareFileStruct firmwareFile = null;
        private FirmwareFileClass firmwareObj = new FirmwareFileClass();//解析文件
        private SharedObjects global;
        private AbstractBootLoaderClass bootloader = null;
        /// <summary>
        /// Raw frame written with the application port settings to make the running firmware switch
        /// to the bootloader; enterBootloader sends it byte for byte, unchanged.
        /// </summary>
        byte[] COMMAND_APP_ENTER_BL = new byte[] { 0xf5, 0x0a, 0x07, 0xb4, 0xff, 0xf1, 0xf2, 0xf3, 0x2a, 0x83 };
        private ushort flag = 0;
        private uint COUNT = 0;
        public UpdateFirmwareTool()
        {
            InitializeComponent();
            global = SharedObjects.getInstance();
        }
        delegate void EnalbeCancelButtonDelegate(bool en);
        /// <summary>
        /// 使关闭窗口按钮灰显
        /// </summary>
        /// <param name="en">指示是否灰显true为启用，false禁用</param>
        private void EnableCancelButton(bool en)
        {
            // The form handle and its system menu belong to the UI thread, so a call from any
            // other thread is marshalled there and waits for completion.
            if (this.InvokeRequired)
            {
                EnalbeCancelButtonDelegate pd = new EnalbeCancelButtonDelegate(EnableCancelButton);
                this.Invoke(pd, en);
            }
            else
            {
                if (en)
                {
                    IntPtr hMenu = GetSystemMenu(this.Handle, false);
                    // 0xF060 is SC_CLOSE and flag 0 re-enables it; with no system menu,
                    // IntPtr.Zero, nothing is changed.
                    if (hMenu != IntPtr.Zero) EnableMenuItem(hMenu, 0xF060, 0x0);//SC_CLOSE=0xF060 
                }
                else
                {
                    IntPtr hMenu = GetSystemMenu(this.Handle, false);
                    // Flag value 3 combines MF_GRAYED and MF_DISABLED, greying the close item
                    // while the update runs.
                    if (hMenu != IntPtr.Zero) EnableMenuItem(hMenu, 0xF060, 0x0 | 0x00000003); //Disable       
                }
            }
        }
        delegate void enableButtonDelegate();
        delegate void SetPosDelegate(int pos);
        /// <summary>
        /// 设置进度条数据
        /// </summary>
        /// <param name="pos"></param>
        private void setProcessBarVal(int pos)
        {
            // From the worker thread the update is posted with BeginInvoke, so the worker does not
            // wait for the UI; at 100 the worker then pauses for one second before it goes on to
            // the checksum step.
            if (this.InvokeRequired)
            {
                SetPosDelegate pd = new SetPosDelegate(setProcessBarVal);
                this.BeginInvoke(pd, pos);
                if (pos == 100)
                    System.Threading.Thread.Sleep(1000);
            }
            else
            {
                // The value has to stay within the bar's default 0 to 100 range; startUpdate
                // passes 0 to 99 per frame and then 100.
                progressBar1.Value = pos;
                if (pos == 100)
                    System.Threading.Thread.Sleep(200);
                label_process.Text = pos.ToString() + "%";
            }
        }
        /// <summary>
        /// 使能按钮
        /// </summary>
        private void enableButtons()
        {
            // Called at the end of the worker thread, so Invoke moves the work to the UI thread
            // and blocks the worker until the controls are re-enabled.
            if (this.InvokeRequired)
            {
                enableButtonDelegate d = new enableButtonDelegate(enableButtons);
                this.Invoke(d);
            }
            else
            {
                EnableCancelButton(true);
                button_write.Enabled = true;
                btn_start_prog.Enabled = true;
            }
        }
        /// <summary>
        /// 获取bootloader对象
        /// </summary>
        private void UpdateFirmwareTool_Load(object sender, EventArgs e)
        {
            // The bootloader object has to be in SharedObjects before this form loads; every
            // handler below uses it without a null check.
            bootloader = global.bootloader;
        }
        /// <summary>
        /// 获取升级文件
        /// </summary>
        private void button_browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "hyp文件|*.hyp";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // readFile checks the file; on failure Update stays disabled and the previously
                // loaded firmwareFile and labels are kept, because the method returns before they
                // are replaced.
                if (firmwareObj.readFile(openFileDialog.FileName))
                {
                    button_write.Enabled = true;
                }
                else
                {
                    button_write.Enabled = false;
                    MessageBox.Show("Firmware format is incorrect or firmware is corrupted!");
                    return;
                }
                firmwareFile = firmwareObj.getFirmwareFile();
                textBox_inputFile.Text = openFileDialog.FileName;
                label_fileName.Text = openFileDialog.SafeFileName;
                // Size is frameCount times frameSize in whole KB, rounded down: 200 frames of 1024
                // bytes show 200KB, 3 frames of 100 bytes show 0KB.
                label_fileSize.Text = (((firmwareFile.fileHeader.frameCount * firmwareFile.fileHeader.frameSize) / 1024).ToString() + "KB");
                // bulidTime is read as a DateTime.ToBinary value.
                label_dateInfo.Text = (DateTime.FromBinary(firmwareFile.fileHeader.bulidTime)).ToString("yyyy/M/d H:m:s");
            }
        }
        /// <summary>
        /// 固件升级(本地固件)
        /// </summary>
        private void button_write_Click(object sender, EventArgs e)
        {
            string filePath = textBox_inputFile.Text;
            // The path box is only filled after a file parses, so an empty path means no image is
            // loaded.
            if (string.IsNullOrEmpty(filePath))
            {
                MessageBox.Show("Please choose a firware file");
                return;
            }
            // enterBootloader runs on the UI thread and blocks it for at least four seconds.
            if (!enterBootloader())
            {
                MessageBox.Show("Fail to confirm that the device enter bootloader");
                return;
            }
            byte[] boot_ver = bootloader.getBLVersion();

            // A failed version read is reported but does not stop the update; the label is only
            // set when bytes came back, and then six of them are read.
            if (boot_ver.Length == 0)
                MessageBox.Show("Get bootloader version failed!");
            if (boot_ver.Length != 0)
            {
                // For example, bytes 21, 3, 5, 1, 2, 0 display as 21/03/05/1.2.0.
                lb_version.Text = string.Format("{0}/{1}/{2}/{3}.{4}.{5}", boot_ver[0].ToString("00"), boot_ver[1].ToString("00"), boot_ver[2].ToString("00"), boot_ver[3], boot_ver[4], boot_ver[5]);
            }

            // The write runs on its own thread so the window keeps responding; the controls are
            // disabled right after the start and are re-enabled by ThreadCallBack_UpdateFirmware
            // once startUpdate returns.
            Thread thread = new Thread(new ThreadStart(ThreadCallBack_UpdateFirmware));
            thread.Start();
            EnableCancelButton(false);//灰显按钮

            button_write.Enabled = false;
            btn_start_prog.Enabled = false;
        }
        /// <summary>
        /// 固件升级线程
        /// </summary>
        private void ThreadCallBack_UpdateFirmware()
        {
            // startUpdate reports its failures itself and returns early, after which the controls
            // are re-enabled.
            startUpdate();
            enableButtons();
        }
        /// <summary>
        /// 跳转到BootLoader
        /// </summary>
        /// <returns></returns>
        private bool enterBootloader()
        {
            // If the bootloader already answers, the enter command is skipped. Otherwise the
            // shared transport is switched to the application settings, the command frame is sent,
            // the port is closed, and the bootloader settings are restored before the second
            // connect.
            if (!bootloader.connect())
            {
                AbstractTransportClass transport = bootloader.getTransportObj();
                Thread.Sleep(500);
                transport.setTransportPara(global.APPTraspPara);
                transport.connect();
                transport.write(COMMAND_APP_ENTER_BL, 0, COMMAND_APP_ENTER_BL.Length);
                Thread.Sleep(100);
                transport.disconnect();
                transport.setTransportPara(global.bootloaderTraspPara);
            }
            // This four-second wait happens on both paths, and the result of the second connect
            // alone decides whether the update goes ahead.
            Thread.Sleep(4000);
            return bootloader.connect();
        }
        /// <summary>
        /// 更新固件
        /// </summary>
        private void startUpdate()
        {
            try
            {
                // boot_args[0] tells which slot is marked for boot; an empty array means the read
                // failed and nothing is erased.
                byte[] boot_args = bootloader.getBootArgs();
                if (boot_args.Length == 0)
                {
                    MessageBox.Show("getBootArgs failed!");
                    bootloader.disconnect();
                    return;
                }
                // 执行bootloader擦除操作
                byte[] App;
                // Each frame fills only the first frameSize bytes; the seven extra bytes stay zero
                // because only bl_Write_Memory's length is counted.
                byte[] writeBuf = new byte[firmwareFile.fileHeader.frameSize + 7];

                if (!bootloader.bl_Ext_Erase_Memory())
                {
                    MessageBox.Show("Erasure failure！Please try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bootloader.disconnect();
                    return;
                }
                // When the APP1 flag is set the app2 image is sent; any other value sends the app1
                // image.
                if (boot_args[0] == BOOT_APP1_FLAG)
                    App = firmwareFile.app2Buff;
                else
                    App = firmwareFile.app1Buff;
                uint address = 0;
                int retextime = 0;
                // address is both the offset into App and the device address: it starts at 0 and
                // advances by one frameSize per frame.
                for (int i = 0; i < firmwareFile.fileHeader.frameCount; i++)
                {
                    System.Array.Copy(App, address, writeBuf, 0, firmwareFile.fileHeader.frameSize);
                    retextime = 0;
                    // Each frame gets up to three attempts with 300 ms after each failure; three
                    // failures leave retextime at 3 and abort the whole update.
                    while (retextime < 3)
                    {
                        if (bootloader.bl_Write_Memory(address, writeBuf, firmwareFile.fileHeader.frameSize))
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(300);//连续请求需要延时！！
                        }
                        retextime++;
                    }
                    if (retextime == 3)
                    {
                        MessageBox.Show("Write error! Please try again!");
                        bootloader.disconnect();
                        return;
                    }
                    address += firmwareFile.fileHeader.frameSize;
                    // Progress uses i before the increment, so with 4 frames the bar shows 0, 25,
                    // 50 and 75, then 100 after the loop.
                    setProcessBarVal((int)(i / (float)firmwareFile.fileHeader.frameCount * 100.0));
                }
                setProcessBarVal(100);
                byte[] checkSum_remote = bootloader.bl_Get_App_CheckSum();
                if (checkSum_remote.Length == 0)
                {
                    MessageBox.Show("Getting checksum error, Please try again!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bootloader.disconnect();
                    return;
                }
                // The local checksum XORs every byte of the frameCount frames, each frame
                // continuing from the previous frame's result, and is compared with element 0 of
                // the device's reply.
                byte checkSum_local = 0;
                int pos = 0;
                for (int i = 0; i < firmwareFile.fileHeader.frameCount; i++)
                {
                    checkSum_local = checkSum(checkSum_local, App, pos, (ushort)firmwareFile.fileHeader.frameSize);
                    pos += (int)firmwareFile.fileHeader.frameSize;
                }
                if (!(checkSum_remote[0] == checkSum_local))
                {
                    MessageBox.Show("Checksum error!,Please try again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bootloader.disconnect();
                    return;
                }
                // The boot args are only changed after the checksums match.
                if (!bootloader.changeBootArgs())
                {
                    MessageBox.Show("change boot args failed!");
                    bootloader.disconnect();
                    return;
                }
                // The result of Go is not checked; success is reported after disconnecting and a
                // two-second pause.
                bootloader.Go();
                bootloader.disconnect();
                Thread.Sleep(2000);
                MessageBox.Show("Update successfully，Please restart the sensor!", "Tip", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                MessageBox.Show("Update error:" + e.Message);
                bootloader.disconnect();
            }
        }
        /// <summary>
        /// 求校验和
        /// </summary>
        /// <param name="initVal">校验位初值</param>
        /// <param name="b"></param>
        /// <param name="pos">开始位置</param>
        /// <param name="len">长度</param>
        /// <returns></returns>
        public static byte checkSum(byte initVal, byte[] b, int pos, ushort len)
        {
            // XOR chains across calls: checkSum(checkSum(0, b, 0, n), b, n, m) equals checkSum(0,
            // b, 0, n + m). For example, bytes 0x12 and 0x34 give 0x26.
            byte val = (byte)(initVal ^ 0);
            for (ushort i = 0; i < len; i++)
            {
                val ^= b[i + pos];
            }
            return val;
        }
        /// <summary>
        /// 关闭窗口前，进行软件复位操作（如果正常退出，不用此操作）
        /// <para>如果bootloadr没有进行操作，还是重启进bootloader!!!!正常退出固件后会重启，不会进bootloader。</para>
        /// <para>如果bootloader进行操作，直接退出程序，是进bootloader的。</para>
        /// </summary>
        private void UpdateFirmwareTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reconnects with the bootloader settings; Go is sent only if connect succeeds and
            // getID returns bytes, and the form closes either way.
            bootloader.getTransportObj().setTransportPara(global.bootloaderTraspPara);
            if (bootloader.connect())
            {
                byte[] devID = bootloader.getID();
                if (devID.Length != 0)
                {
                    //如果bootloader没有操作，reset之后会进bootloader，重启类型看是否有bootloader痕迹
                    //如果有痕迹，直接退出，reset之后会进bootloader.
                    //不用重启类型：直接跳转软件运行类型，只有出现真正的bootloader情况。

                    //如果bootloader操作过，直接退出，
                    //reset之后是bootloader。

                    bootloader.Go();
                    bootloader.disconnect();
                    Thread.Sleep(500);
                }
                else
                {
                    bootloader.disconnect();
                }
            }
        }

        private void btn_StorePassword_Click(object sender, EventArgs e)
        {
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs the same sequence as FormClosing and adds a success message; nothing is shown when
        /// connect or getID fails.
        /// </summary>
        private void btn_start_prog_Click(object sender, EventArgs e)
        {
            bootloader.getTransportObj().setTransportPara(global.bootloaderTraspPara);
            if (bootloader.connect())
            {
                byte[] devID = bootloader.getID();
                if (devID.Length != 0)
                {
                    //如果bootloader没有操作，reset之后会进bootloader，重启类型看是否有bootloader痕迹
                    //如果有痕迹，直接退出，reset之后会进bootloader.
                    //不用重启类型：直接跳转软件运行类型，只有出现真正的bootloader情况。

                    //如果bootloader操作过，直接退出，
                    //reset之后是bootloader。

                    bootloader.Go();
                    bootloader.disconnect();
                    Thread.Sleep(500);
                    MessageBox.Show("Succeed! please restart the sensor!");
                }
            }
        }
        /// <summary>
        /// Reads the boot args and only writes to the console when the read returns nothing.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            byte[] boot_args = bootloader.getBootArgs();
            if (boot_args.Length == 0)
                Console.Write("Error!");
        }

        /// <summary>
        /// Reads 135 bytes with a 500 ms timeout and checks the pattern 1, 2, …, 135, logging a
        /// short read or the first mismatch to the console.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            byte[] buf = new byte[135];
            System.Array.Clear(buf, 0, buf.Length);
            int len = bootloader.getTransportObj().read(buf, 0, 135, 500);
            if (len == 0)
            {
                Console.WriteLine("len={0}", len);
                return;
            }
            else
            {
                for (int i = 1; i <= 135; i++)
                {
                    // The byte at index k has to equal k + 1.
                    if (buf[i - 1] != i)
                    {
                        Console.WriteLine("Error len={0}", len);
                        return;
                    }
                }
            }
        }
    }
}
