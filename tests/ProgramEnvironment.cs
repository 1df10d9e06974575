using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.Task;
using FSLib.Windows.Forms;
using Xunit;

// The program's classes share singletons (Config, Factory, the managers): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// Points %APPDATA% at a folder of this run before the program's Utility reads it, and runs
    /// the start-up that Program's splash callback runs.
    /// </summary>
    static class ProgramEnvironment
    {
        public static readonly string AppData;

        static ProgramEnvironment()
        {
            AppData = Path.Combine(Path.GetTempPath(), "dmf2-appdata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(AppData);
            Environment.SetEnvironmentVariable("APPDATA", AppData);
            // The program finds its providers and plug-ins beside the entry assembly, which a test
            // host lacks: running this exe's empty Main makes it the entry assembly, in the
            // folder that holds the program's files.
            if (System.Reflection.Assembly.GetEntryAssembly() == null)
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(ProgramEnvironment).Assembly.Location);
            Program.IsRunning = true;
            Factory.CacheProvider.Startup();
            Factory.StorageProvider.Startup();
            Media.MediaInfoManager.Instance.Startup(Factory.StorageProvider);
        }

        public static void EnsureStarted()
        {
        }

        static void Main()
        {
        }

        /// <summary>
        /// A project over the folders with every reader and plug-in, as the wizard makes it by default.
        /// </summary>
        public static ScanProject NewProject(params string[] folders)
        {
            EnsureStarted();
            return new ScanProject
            {
                SourceFolders = folders,
                FileExtensions = MediaInfoManager.Instance.Providers.Select(s => s.GetType().FullName).ToArray(),
                EnabledMediaInfoProcessor = PluginManager.Instance.AllPlugins.Select(s => s.GetType().FullName).ToArray(),
                EnableCache = true
            };
        }

        public static Dictionary<string, List<MediaInfo>> Scan(ScanProject project)
        {
            var executor = new TaskExecutor(project);
            executor.ExecuteStep();
            return executor.Result;
        }

        /// <summary>
        /// Fresh white lists and ignore words.
        /// </summary>
        public static void ResetConfig()
        {
            EnsureStarted();
            Config.Instance.FileWhiteList.Clear();
            Config.Instance.DirectoryWhiteList.Clear();
            Config.Instance.IgnoreWords.Clear();
        }
    }

    /// <summary>
    /// Takes the progress that the program's long jobs report.
    /// </summary>
    class SilentProgress : IWaitingDialog
    {
        public void SetProgressMax(int max) { }
        public void SetProgress(int value) { }
        public void SetCount(string text) { }
        public void SetInformation(string text) { }
    }
}
