/*
 * Starts the firmware updater. The serial setup dialog must return OK; a UART bootloader is then
 * built on the transport it left in SharedObjects, and the update window runs. Any other result
 * ends the program.
 */
using System;
using System.Windows.Forms;

namespace UpdateFW
{
    static class Program
    {
        /// <summary>
        /// 先选择串口，确认后在该串口上创建 bootloader 再打开升级窗口；取消则退出
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (new USBConfigForm().ShowDialog() != DialogResult.OK)
                return;
            SharedObjects global = SharedObjects.getInstance();
            global.bootloader = new UARTBootLoaderClass(global.transportObj);
            Application.Run(new UpdateFirmwareTool());
        }
    }
}
