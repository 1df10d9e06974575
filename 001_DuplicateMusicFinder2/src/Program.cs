/*
 * Starts the application: it sets process-wide state, configures the studio package and updater,
 * then shows a startup form whose callback starts the cache, storage and media-info services.
 * After the main form closes it shuts those services down in reverse order.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FSLib.App.SimpleUpdater;
using DuplicateMusicFinder2.Media;
using log4net;
using FSLib.Windows.Studio;

namespace DuplicateMusicFinder2
{
    static class Program
    {
        public readonly static StudioPackage Studio = new StudioPackage(24)
         {
             VersionColor = System.Drawing.Color.White,
             VersionLocation = new System.Drawing.PointF(10, 200),
             FormImage = Properties.Resources.cover,
             SoftwareWebKey = "duplicate_music_finder",
             HandleInnerHelperRequest = true
         };

        /// <summary>
        /// 程序是否运行
        /// </summary>
        public static bool IsRunning;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Program.IsRunning = true;
            // Set before any logger or provider is created, so code run later in this process that
            // reads CONFIGROOT sees Utility.ConfigRoot.
            Environment.SetEnvironmentVariable("CONFIGROOT", Utility.ConfigRoot, EnvironmentVariableTarget.Process);

            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);


            Studio.UpdateStat = Config.Instance.UpdateStat;
            Studio.InitializeUrl();
            Studio.InitializeErrorReport();

            Updater.Instance.UpdateUrl = Studio.UpdateUrl;

            ILog log = LogManager.GetLogger(typeof(Program));
            log.Info("程序正在初始化...");


            var form = Studio.GetStartupAboutForm(1500);
            form.Callback = () =>
            {
                Factory.CacheProvider.Startup();
                Factory.StorageProvider.Startup();
                // MediaInfoManager takes the storage provider, so storage starts before it and
                // shuts down after it.
                Media.MediaInfoManager.Instance.Startup(Factory.StorageProvider);
            };
            form.ShowDialog();

            // Only a single argument naming an existing file is preloaded; any other arguments are
            // ignored.
            if (args.Length == 1 && File.Exists(args[0]))
            {
                MainForm.Instance.PreLoadFile = args[0];
            }

            Application.Run(MainForm.Instance);

            Media.MediaInfoManager.Instance.Shutdown();
            Factory.StorageProvider.Shutdown();
            Factory.CacheProvider.Shutdown();
            log.Info("主窗口已退出，进程结束中");
        }
    }
}
