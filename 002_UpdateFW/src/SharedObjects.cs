using System.Windows.Forms;
using Utils;

namespace UpdateFW
{
    /// <summary>
    /// 全局共享对象（单例）：USBConfigForm 填入串口和参数，Program 创建 bootloader，UpdateFirmwareTool 使用
    /// </summary>
    public class SharedObjects
    {
        private static SharedObjects instance = null;

        /// <summary>
        /// 串口，USBConfigForm 第一次确认时创建；bootloader 也用它
        /// </summary>
        public AbstractTransportClass transportObj = null;
        /// <summary>
        /// bootloader 的串口参数
        /// </summary>
        public serial_port_conf_t bootloaderTraspPara;
        /// <summary>
        /// 应用程序（发送进入bootloader命令时）的串口参数
        /// </summary>
        public serial_port_conf_t APPTraspPara;
        public Form portConfigForm = null;
        public AbstractBootLoaderClass bootloader = null;

        public static SharedObjects getInstance()
        {
            if (instance == null)
                instance = new SharedObjects();
            return instance;
        }
    }
}
