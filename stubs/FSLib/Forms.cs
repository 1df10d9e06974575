// Stand-in for the maker's general library (FSLib.Windows.Forms), which can't be had here: only
// the members that the program calls, written from their callers.
using System;
using System.Threading;
using System.Windows.Forms;

namespace FSLib.Windows.Forms
{
    /// <summary>
    /// 带提示框方法的窗体
    /// </summary>
    public class FunctionalForm : Form
    {
        /// <summary>
        /// 是/否提问，选“是”时返回 true
        /// </summary>
        public bool Question(string message)
        {
            return MessageBox.Show(this, message, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void Information(string message)
        {
            MessageBox.Show(this, message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    public class FunctionalUserControl : UserControl
    {
        public static void Information(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// 底部带“确定”“取消”按钮的对话框
    /// </summary>
    public class DialogBase : Form
    {
        private readonly Button btnOk = new Button { Text = "确定", Width = 75, TabIndex = 0 };
        private readonly Button btnCancel = new Button { Text = "取消", Width = 75, TabIndex = 1, DialogResult = DialogResult.Cancel };

        public DialogBase()
        {
            var footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
            footer.Controls.Add(btnCancel);
            footer.Controls.Add(btnOk);
            Controls.Add(footer);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            btnOk.Click += delegate
            {
                if (OnOk())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            };
        }

        public bool ShowCancel
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }
        }

        /// <summary>
        /// 点击“确定”时调用；返回 true 时以 DialogResult.OK 关闭
        /// </summary>
        public virtual bool OnOk()
        {
            return true;
        }

        public static void Information(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// 工作线程向等待窗口报告进度；各方法都可以在工作线程中调用
    /// </summary>
    public interface IWaitingDialog
    {
        /// <summary>
        /// 最大进度；-1 表示显示滚动的进度条
        /// </summary>
        void SetProgressMax(int max);
        void SetProgress(int value);
        void SetCount(string text);
        void SetInformation(string text);
    }

    /// <summary>
    /// 在工作线程中运行 <see cref="WorkerCallback"/> 的模态进度窗口，工作结束时关闭
    /// </summary>
    public class WaitingDialog : Form, IWaitingDialog
    {
        private readonly Label lblInformation = new Label { Dock = DockStyle.Top, Height = 36, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly ProgressBar progress = new ProgressBar { Dock = DockStyle.Top, Height = 22 };
        private readonly Label lblCount = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private readonly Button btnCancel = new Button { Text = "取消", Width = 75 };
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        // 工作线程只写这些字段，界面由计时器刷新
        private volatile int _max = -1, _value;
        private volatile string _count = "", _information = "";
        private volatile bool _done;

        public WaitingDialog()
        {
            Text = "请稍候";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(400, 120);
            Padding = new Padding(10);
            var footer = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            footer.Controls.Add(btnCancel);
            Controls.Add(lblCount);
            Controls.Add(progress);
            Controls.Add(lblInformation);
            Controls.Add(footer);
            SupportCancel = true;
            btnCancel.Click += delegate
            {
                IsCancelled = true;
                timer.Stop();
                DialogResult = DialogResult.Cancel;
                Close();
            };
            timer.Tick += delegate { RefreshUI(); };
        }

        public Action<object, IWaitingDialog> WorkerCallback { get; set; }

        /// <summary>
        /// 交给 <see cref="WorkerCallback"/> 的数据
        /// </summary>
        public object Data { get; set; }

        public bool SupportCancel
        {
            get { return btnCancel.Visible; }
            set { btnCancel.Visible = value; }
        }

        public bool IsCancelled { get; private set; }
        public bool IsError { get; private set; }
        public Exception Exception { get; private set; }

        /// <summary>
        /// 工作正常结束（没有出错或取消）后在界面线程中引发
        /// </summary>
        public event EventHandler WorkerComplete;

        public void SetProgressMax(int max) { _max = max; }
        public void SetProgress(int value) { _value = value; }
        public void SetCount(string text) { _count = text ?? ""; }
        public void SetInformation(string text) { _information = text ?? ""; }

        void RefreshUI()
        {
            int max = _max;
            if (max < 0)
            {
                progress.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                progress.Style = ProgressBarStyle.Continuous;
                progress.Maximum = Math.Max(max, 1);
                progress.Value = Math.Max(0, Math.Min(_value, progress.Maximum));
            }
            lblCount.Text = _count;
            lblInformation.Text = _information;
            if (_done && !IsCancelled)
            {
                timer.Stop();
                if (!IsError && WorkerComplete != null)
                    WorkerComplete(this, EventArgs.Empty);
                DialogResult = IsError ? DialogResult.Abort : DialogResult.OK;
                Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            var callback = WorkerCallback;
            var thread = new Thread(() =>
            {
                try
                {
                    if (callback != null)
                        callback(Data, this);
                }
                catch (Exception ex)
                {
                    Exception = ex;
                    IsError = true;
                }
                _done = true;
            }) { IsBackground = true };
            thread.Start();
            timer.Start();
        }
    }
}
