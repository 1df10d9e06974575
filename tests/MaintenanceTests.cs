/*
 * Runs the program's maintenance paths against the shared singletons. The first test saves options
 * and reads them back from the config file under the redirected APPDATA. The second test fills the
 * shared cache and runs the cache dialog's stale-entry check. The third test points the update
 * check first at a local one-shot HTTP server and then at a closed port, and reads the main
 * window's status label. Each test sets up the config it needs, because Config.Instance and the
 * saved file carry over from one test to the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.UI.Dialogs;
using FSLib.Windows.Studio;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class MaintenanceTests
    {
        [Fact]
        public void OptionsAreSavedAndReadBack()
        {
            ProgramEnvironment.ResetConfig();
            var config = Config.Instance;
            config.WriteDeleteLog = true;
            config.FileWhiteList.Add("/music/skip.mp3");
            config.DirectoryWhiteList.Add("/music/old");
            config.IgnoreWords.Add("未知");
            config.UpdateStat.UpdateInterval = UpdateInterval.Week;
            config.UpdateStat.SetLastCheckUpdateTimeToCurrent();
            // Writes the file, and GetConfig then reads back a fresh object, so the asserts check
            // the round trip rather than the same instance.
            Utility.SaveConfig(config);

            var saved = Utility.GetConfig<Config>();
            Assert.True(saved.WriteDeleteLog);
            Assert.Equal(new[] { "/music/skip.mp3" }, saved.FileWhiteList);
            Assert.Equal(new[] { "/music/old" }, saved.DirectoryWhiteList);
            Assert.Equal(new[] { "未知" }, saved.IgnoreWords);
            Assert.Equal(UpdateInterval.Week, saved.UpdateStat.UpdateInterval);
            Assert.True(saved.UpdateStat.LastCheckUpdateTime.HasValue);

            // Puts the shared config back for later tests. ResetConfig clears the three lists
            // before the save, so the file holds empty lists.
            config.WriteDeleteLog = false;
            ProgramEnvironment.ResetConfig();
            config.UpdateStat.UpdateInterval = UpdateInterval.Never;
            Utility.SaveConfig(config);
        }

        [Fact]
        public void CacheKeepsEntriesAndMaintenanceRemovesStaleOnes()
        {
            // EnsureStarted has an empty body; calling it runs ProgramEnvironment's static
            // constructor once, and that constructor starts the cache, the storage and the media
            // managers.
            ProgramEnvironment.EnsureStarted();
            var cache = Factory.CacheProvider;
            using (var dir = new TempDir())
            {
                var kept = dir.File("kept.flac", new byte[10]);
                var time = new DateTime(2020, 5, 6, 7, 8, 9);
                Func<string, MediaInfo> media = path => new MediaInfo
                {
                    Title = new[] { "晴天", "qing tian" }, OrginalTitle = "晴天", Artist = new[] { "周杰伦" }, OrginalArtist = "周杰伦",
                    Album = "叶惠美", FilePath = path, FileSize = 10, LastModifyTime = time, IsLoseless = true
                };
                // The cache is shared with other tests, so the count is checked relative to its
                // value here rather than from zero.
                long before = cache.ItemCount;
                cache.Add(new[] { media(kept), media(Path.Combine(dir.Path, "gone.flac")) }.ToList());
                Assert.Equal(before + 2, cache.ItemCount);

                // Single also fails if the cache holds two entries for the same path.
                var read = cache.LoadCacheItems().Single(s => s.FilePath == kept);
                Assert.Equal(new[] { "晴天", "qing tian" }, read.Title);
                Assert.Equal(new[] { "周杰伦", "叶惠美" }, new[] { read.OrginalArtist, read.Album });
                Assert.Equal(time, read.LastModifyTime);
                Assert.True(read.IsLoseless);

                // The cache dialog's check removes the entries whose files are gone.
                typeof(DataBaseManager).GetMethod("CheckItemCallback", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(new DataBaseManager(), new object[] { null, new SilentProgress() });
                Assert.DoesNotContain(cache.LoadCacheItems(), s => s.FilePath.EndsWith("gone.flac"));
                Assert.Contains(cache.LoadCacheItems(), s => s.FilePath == kept);

                cache.Clear();
                cache.Compress();
                Assert.Equal(0L, cache.ItemCount);
                // After Clear and Compress the entry count is zero, but the database file still
                // has a nonzero size.
                Assert.True(cache.DbSize > 0);
            }
        }

        [Fact]
        public void UpdateCheckTellsTheStatusBarWhatItFound()
        {
            ProgramEnvironment.ResetConfig();
            Config.Instance.UpdateStat.UpdateInterval = UpdateInterval.Never;
            Config.Instance.UpdateStat.LastCheckUpdateTime = DateTime.Now.AddDays(-2);
            Utility.SaveConfig(Config.Instance);
            var form = MainForm.Instance;
            // Invokes a private parameterless MainForm method by name.
            Func<string, object> call = name => typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            // tsMessage is private, so it is read by reflection to see the text the update check
            // shows.
            var status = (System.Windows.Forms.ToolStripStatusLabel)typeof(MainForm).GetField("tsMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            call("InitUpdateEvents");

            // Port 0 lets the system pick a free port. The thread answers one connection only: it
            // reads once without parsing the request, then sends an HTTP/1.0 reply whose body is
            // an update document naming version 99.0.0.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var buffer = new byte[4096];
                    stream.Read(buffer, 0, buffer.Length);
                    var body = Encoding.UTF8.GetBytes("<update version=\"99.0.0\" />");
                    var head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            });
            server.Start();
            Program.Studio.UpdateUrl = "http://127.0.0.1:" + port + "/update.xml";
            call("RequestUpdateCheck");
            server.Join(5000);
            listener.Stop();
            Assert.Equal("已发布新版本 99.0.0", status.Text);
            // The time of the check is saved, so the next start does not check again.
            Assert.True(DateTime.Now - Utility.GetConfig<Config>().UpdateStat.LastCheckUpdateTime.Value < TimeSpan.FromMinutes(1));

            // Nothing listens there any more: the check fails and says why.
            call("RequestUpdateCheck");
            Assert.StartsWith("检查更新时发生错误: ", status.Text);
        }
    }
}
