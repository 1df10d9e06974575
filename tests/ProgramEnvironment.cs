using System;
using System.IO;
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
    }
}
