/*
 * A singleton password dialog. Its OK button clears the box and shows a wrong-password message
 * every time without setting a DialogResult, so the dialog can end only through Cancel, Escape or
 * closing the window, never with OK.
 */
using System;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 调试功能的密码输入框（password prompt in front of the hidden debug functions）。
    /// 程序中没有保存任何密码, 所以每次输入都被拒绝, ShowDialog 不会返回 OK。
    /// </summary>
    public class passwordForm : Form
    {
        static passwordForm instance = null;
        static object lock_obj = new object();
        public static passwordForm getInstance()
        {
            // The lock makes the check and the creation one step across threads. A disposed form
            // is replaced because it cannot be shown again.
            lock (lock_obj)
            {
                if (instance == null || instance.IsDisposed)
                    instance = new passwordForm();
            }
            return instance;
        }

        private TextBox textBox_Password = new TextBox();

        public passwordForm()
        {
            Label label = new Label() { Text = "Password", AutoSize = true, Left = 12, Top = 15 };
            textBox_Password.UseSystemPasswordChar = true;
            textBox_Password.SetBounds(90, 12, 160, 20);
            Button ok = new Button() { Text = "OK", Left = 90, Top = 45 };
            Button cancel = new Button() { Text = "Cancel", Left = 175, Top = 45, DialogResult = DialogResult.Cancel };
            ok.Click += button_OK_Click;
            Controls.AddRange(new Control[] { label, textBox_Password, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(270, 80);
            Text = "Password";
            Shown += (s, e) => textBox_Password.Text = "";
        }

        /// <summary>没有可比较的密码, 任何输入都不接受（there is no password to compare with: every entry is refused）</summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // The box is cleared before the message, so a retry starts empty, and the dialog stays
            // open.
            textBox_Password.Text = "";
            MessageBox.Show("密码错误 (wrong password)", "Tip");
        }
    }
}
