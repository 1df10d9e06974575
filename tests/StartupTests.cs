using System.IO;
using System.Linq;
using DuplicateMusicFinder2.Media;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class StartupTests
    {
        [Fact]
        public void StartupCreatesCacheAndFindsProvidersAndPlugins()
        {
            ProgramEnvironment.EnsureStarted();

            Assert.True(File.Exists(Utility.GetConfigFilePath("MediaInfoCache.db3")));
            Assert.Equal(0L, Factory.CacheProvider.ItemCount);

            Assert.Equal(new[] { "ApeTagProvider", "FlacTagProvider", "Mp3InfoProvider", "OggTagProvider" },
                MediaInfoManager.Instance.Providers.Select(s => s.GetType().Name).OrderBy(s => s).ToArray());
            Assert.Equal(8, PluginManager.Instance.AllPlugins.Select(s => s.GetType()).Distinct().Count());
            Assert.Equal(8, PluginManager.Instance.AllPlugins.Length);
        }
    }
}
