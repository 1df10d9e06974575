using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DuplicateMusicFinder
{
    /// <summary>
    /// 运行后台任务并显示其进度的模态窗口，任务结束时关闭
    /// </summary>
    public class OperationForm : Form
    {
        private readonly BackgroundWorker worker;
        private readonly Label lblStatus = new Label { Dock = DockStyle.Fill };

        public OperationForm(BackgroundWorker worker)
        {
            this.worker = worker;
            Text = "正在处理";
            ClientSize = new System.Drawing.Size(460, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a control box the user cannot close the window; it closes only when the
            // worker completes.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Padding = new Padding(10);
            Controls.Add(lblStatus);
        }

        /// <summary>
        /// The handlers are attached and the worker started here rather than in the constructor, so
        /// no progress arrives before the window exists. RunWorkerAsync throws if the worker is
        /// already busy.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports whose UserState is not a ScanStatus leave the label unchanged.
            var st = e.UserState as MainForm.ScanStatus;
            if (st == null)
                return;
            lblStatus.Text = string.Format("{0}\r\n\r\n文件夹：{1}\r\n文件：{2}\r\n进度：{3}/{4}    成功：{5}    失败：{6}",
                st.Operation, st.CurrentFolder, st.CurrentFile, st.CurrentCount, st.TotalCount, st.SuccRead, st.ErrorCount);
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detaching lets the same worker be run again without this closed form still receiving
            // its events.
            worker.ProgressChanged -= Worker_ProgressChanged;
            worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
            Close();
        }
    }
}
