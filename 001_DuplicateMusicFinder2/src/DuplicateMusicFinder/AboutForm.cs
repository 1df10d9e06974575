using System.Windows.Forms;

namespace DuplicateMusicFinder
{
    /// <summary>
    /// 关于：产品名称与版本
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            Text = "关于";
            ClientSize = new System.Drawing.Size(300, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // DialogResult OK closes the dialog when it is shown modally, and AcceptButton makes
            // Enter do the same.
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The fill label is added before the bottom-docked button so the button docks first
            // and the label takes only the space left.
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = Application.ProductName + "\r\n版本 " + Application.ProductVersion });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
