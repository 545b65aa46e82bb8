/*
 * Starts the WinForms app, opening the multi-camera window when the --multi argument is given and
 * the main form otherwise.
 */
using System;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    static class Program
    {
            
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // 启动参数 --multi 启用多目窗口（start argument --multi: the multi-camera window）
            if (Array.IndexOf(args, "--multi") >= 0)
                MultipleCameras.isMutileCameras = true;
            // Both calls must run before any window exists, which is why the form is built only
            // inside Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(MultipleCameras.isMutileCameras ? (Form)new MultipleCameras() : new MainForm());
        }
    }
}
