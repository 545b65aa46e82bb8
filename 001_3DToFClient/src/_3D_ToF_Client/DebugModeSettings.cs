using System;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 调试模式设置窗口, 只在 passwordForm 接受密码后打开（the debug window behind passwordForm;
    /// the code holds no password and no debug function, so it stays empty and is never reached）
    /// </summary>
    public class DebugModeSettings : Form
    {
        static DebugModeSettings instance = null;
        static object lock_obj = new object();
        public static DebugModeSettings getInstance()
        {
            lock (lock_obj)
            {
                if (instance == null || instance.IsDisposed)
                    instance = new DebugModeSettings();
            }
            return instance;
        }

        public DebugModeSettings()
        {
            ClientSize = new System.Drawing.Size(300, 120);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DebugModeSettings";
        }
    }
}
