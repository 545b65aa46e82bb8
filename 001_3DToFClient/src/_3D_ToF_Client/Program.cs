using System;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// Entry type for the viewer; Main runs on a single-threaded apartment as Windows Forms
    /// requires.
    /// </summary>
    static class Program
    {
            
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes ahead of Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
