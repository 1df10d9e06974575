// Stand-in for the maker's general library (FSLib.Windows.Studio), which can't be had here: only
// the members that the program calls, written from their callers.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FSLib.Windows.Studio
{
    /// <summary>
    /// 检查更新的间隔
    /// </summary>
    public enum UpdateInterval
    {
        [Description("从不检查更新")]
        Never = 0,
        [Description("每天检查一次")]
        Day = 1,
        [Description("每周检查一次")]
        Week = 7,
        [Description("每月检查一次")]
        Month = 30
    }

    /// <summary>
    /// 更新状况（保存在程序的配置文件中）
    /// </summary>
    [Serializable]
    public class UpdateStat
    {
        public UpdateInterval UpdateInterval { get; set; }
        public DateTime? LastCheckUpdateTime { get; set; }
        public DateTime? LastUpdateTime { get; set; }

        public void SetLastCheckUpdateTimeToCurrent()
        {
            LastCheckUpdateTime = DateTime.Now;
        }

        /// <summary>
        /// 从未检查过，或距上次检查已超过间隔时返回 true；“从不”时总是 false
        /// </summary>
        public bool CheckShouldCheckUpdate()
        {
            if (UpdateInterval == UpdateInterval.Never)
                return false;
            return !LastCheckUpdateTime.HasValue || DateTime.Now - LastCheckUpdateTime.Value >= TimeSpan.FromDays((int)UpdateInterval);
        }
    }

    /// <summary>
    /// 程序的启动画面、关于菜单、错误报告与更新地址
    /// </summary>
    public class StudioPackage
    {
        public StudioPackage(int softwareId)
        {
            SoftwareId = softwareId;
        }

        public int SoftwareId { get; private set; }
        public Color VersionColor { get; set; }
        public PointF VersionLocation { get; set; }
        public Image FormImage { get; set; }
        public string SoftwareWebKey { get; set; }
        public bool HandleInnerHelperRequest { get; set; }
        public UpdateStat UpdateStat { get; set; }
        public string UpdateUrl { get; set; }

        static string VersionText
        {
            get { return Assembly.GetEntryAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// 更新地址取自程序配置文件 appSettings 的 UpdateUrl
        /// </summary>
        public void InitializeUrl()
        {
            UpdateUrl = ConfigurationManager.AppSettings["UpdateUrl"];
        }

        /// <summary>
        /// 未处理的错误：记录日志并以消息框显示
        /// </summary>
        public void InitializeErrorReport()
        {
            // 日志在出错时才取得，以免本程序集先于主程序配置 log4net
            Func<log4net.ILog> log = () => log4net.LogManager.GetLogger(typeof(StudioPackage));
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) =>
            {
                log().Error("未处理的错误", e.Exception);
                MessageBox.Show("程序发生错误：" + e.Exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            };
            AppDomain.CurrentDomain.UnhandledException += (s, e) => log().Fatal("未处理的错误", e.ExceptionObject as Exception);
        }

        public StartupForm GetStartupAboutForm(int milliseconds)
        {
            return new StartupForm(this, milliseconds);
        }

        public AboutMenuItem GetAboutAddonMenu(bool showAbout, bool showCheckUpdate)
        {
            return new AboutMenuItem(showAbout, showCheckUpdate);
        }

        /// <summary>
        /// 启动画面：显示时运行 <see cref="Callback"/>，至少显示指定的时间
        /// </summary>
        public class StartupForm : Form
        {
            private readonly int _milliseconds;

            public StartupForm(StudioPackage package, int milliseconds)
            {
                _milliseconds = milliseconds;
                FormBorderStyle = FormBorderStyle.None;
                StartPosition = FormStartPosition.CenterScreen;
                ShowInTaskbar = false;
                var image = package.FormImage;
                if (image != null)
                {
                    BackgroundImage = image;
                    ClientSize = image.Size;
                }
                Paint += (s, e) =>
                {
                    using (var brush = new SolidBrush(package.VersionColor))
                        e.Graphics.DrawString(Application.ProductName + "  版本 " + VersionText, Font, brush, package.VersionLocation);
                };
            }

            public Action Callback { get; set; }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                Refresh();
                var watch = Stopwatch.StartNew();
                if (Callback != null)
                    Callback();
                int rest = _milliseconds - (int)watch.ElapsedMilliseconds;
                if (rest <= 0)
                {
                    Close();
                    return;
                }
                var timer = new Timer { Interval = rest };
                timer.Tick += delegate { timer.Stop(); Close(); };
                timer.Start();
            }
        }

        /// <summary>
        /// 工具栏上的“关于”菜单：关于、检查更新
        /// </summary>
        public class AboutMenuItem : ToolStripDropDownButton
        {
            public AboutMenuItem(bool showAbout, bool showCheckUpdate)
            {
                Text = "关于";
                Image = Res.Get16PxImageByIndex(ImageType.PointsC);
                var about = new ToolStripMenuItem("关于 " + Application.ProductName) { Visible = showAbout };
                about.Click += delegate
                {
                    MessageBox.Show(Application.ProductName + "\r\n版本 " + VersionText, "关于", MessageBoxButtons.OK, MessageBoxIcon.Information);
                };
                var update = new ToolStripMenuItem("检查更新") { Visible = showCheckUpdate };
                update.Click += delegate
                {
                    if (CheckUpdateRequested != null)
                        CheckUpdateRequested(this, EventArgs.Empty);
                };
                DropDownItems.Add(about);
                DropDownItems.Add(update);
            }

            public event EventHandler CheckUpdateRequested;
        }
    }
}
