/*
 * Starts the program environment once and checks that the cache database file exists and answers a
 * count. It also checks that four tag providers are registered and that eight plugins of eight
 * distinct types are loaded.
 */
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
            // The schema from sql.txt is in place: the cache can be counted.
            Assert.InRange(Factory.CacheProvider.ItemCount, 0L, long.MaxValue);

            Assert.Equal(new[] { "ApeTagProvider", "FlacTagProvider", "Mp3InfoProvider", "OggTagProvider" },
                MediaInfoManager.Instance.Providers.Select(s => s.GetType().Name).OrderBy(s => s).ToArray());
            Assert.Equal(8, PluginManager.Instance.AllPlugins.Select(s => s.GetType()).Distinct().Count());
            // This equals the distinct count above, so no plugin type is loaded twice.
            Assert.Equal(8, PluginManager.Instance.AllPlugins.Length);
        }
    }
}
