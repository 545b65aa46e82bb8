/*
 * Small fixed-size dialog that shows the client name and the assembly version; it closes with an
 * OK button that also answers the Enter key.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 关于: 客户端名称和版本（the client's name and version）
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            Label label = new Label();
            label.Dock = DockStyle.Fill;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Version.ToString gives all four parts, for example V1.0.0.0.
            label.Text = "RALTERIX-3D-Client\r\n\r\nV" + version.ToString();
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            // When the form is shown with ShowDialog, clicking the button closes it and returns
            // OK.
            ok.DialogResult = DialogResult.OK;
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 140);
            Text = "About";
        }
    }
}
