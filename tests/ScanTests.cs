/*
 * Runs the full scan over a small library on disk and checks the grouped result, the tag cache,
 * the exclusion settings and automatic selection. MakeLibrary writes the files into a TempDir.
 * Each test then builds a project on its Music folder and calls ProgramEnvironment.Scan, which
 * returns a dictionary from a song key to the files that share it. Config.Instance and the cache
 * are shared between tests, so each test calls ResetConfig first.
 */
using System;
using System.IO;
using System.Linq;
using DuplicateMusicFinder2.Task;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// The scan as the main window runs it: TaskExecutor over a folder of tagged files.
    /// </summary>
    public class ScanTests
    {
        /// <summary>
        /// Eight files: one song in four formats spread over folders A, B and C, and a second song
        /// that occurs once. There is also an mp3 with no tag, and two identical copies in D and
        /// D/Sub.
        /// </summary>
        internal static TempDir MakeLibrary()
        {
            var dir = new TempDir();
            dir.File("Music/A/晴天.mp3", TagFiles.Mp3V24("晴天", "周杰伦", "叶惠美"));
            dir.File("Music/B/晴天.flac", FlacTaggerTests.MakeFlac("TITLE=晴天", "ARTIST=周杰伦", "ALBUM=叶惠美"));
            dir.File("Music/C/晴天.ogg", TagFiles.Ogg(255, "TITLE=晴天", "ARTIST=周杰伦", "ALBUM=叶惠美"));
            dir.File("Music/C/晴天.ape", TagFiles.Ape(false, "Title=晴天", "Artist=周杰伦", "Album=叶惠美"));
            dir.File("Music/A/稻香.mp3", TagFiles.Mp3V24("稻香", "周杰伦", "魔杰座"));
            // Six raw bytes and no tag; the assertions below expect no key for it.
            dir.File("Music/B/notag.mp3", new byte[] { 0xFF, 0xFB, 0x90, 0, 1, 2 });
            dir.File("Music/D/Hello.mp3", TagFiles.Mp3V24("Hello", "Beyond", "Best"));
            // Byte-identical to the copy above, so the two have the same size, and only group
            // order separates them in AutoSelectTicksEveryCopyButTheBest.
            dir.File("Music/D/Sub/Hello.mp3", TagFiles.Mp3V24("Hello", "Beyond", "Best"));
            return dir;
        }

        [Fact]
        public void ScanGroupsCopiesOfOneSongAcrossFormatsAndFolders()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = MakeLibrary())
            {
                var result = ProgramEnvironment.Scan(ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music")));

                // Keys are the lowercased artist and title joined by a slash, and single-file
                // songs are absent. Ordinal order puts "beyond" (0x62) ahead of the CJK key
                // whatever the culture.
                Assert.Equal(new[] { "beyond/hello", "周杰伦/晴天" }, result.Keys.OrderBy(s => s, StringComparer.Ordinal).ToArray());
                var song = result["周杰伦/晴天"];
                Assert.Equal(new[] { ".ape", ".flac", ".mp3", ".ogg" }, song.Select(s => Path.GetExtension(s.FilePath)).OrderBy(s => s).ToArray());
                Assert.All(song, s => Assert.Equal(new[] { "晴天", "周杰伦", "叶惠美" }, new[] { s.OrginalTitle, s.OrginalArtist, s.Album }));
                // FileSize must equal the length on disk for every format.
                Assert.All(song, s => Assert.Equal(new FileInfo(s.FilePath).Length, s.FileSize));
                Assert.Equal(2, song.Count(s => s.IsLoseless));
            }
        }

        [Fact]
        public void SecondScanUsesTheCacheAndRereadsAChangedFile()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = MakeLibrary())
            {
                var project = ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music"));
                ProgramEnvironment.Scan(project);
                long cached = Factory.CacheProvider.ItemCount;

                // Same size and time: the cached tags stand, though the file now says otherwise.
                var hello = Path.Combine(dir.Path, "Music/D/Hello.mp3");
                // WriteAllBytes moves the write time, so the time is saved here and restored
                // below.
                var time = File.GetLastWriteTime(hello);
                // Upper-case ASCII in the same places keeps the file exactly as long as before, so
                // only the content differs.
                File.WriteAllBytes(hello, TagFiles.Mp3V24("HELLO", "BEYOND", "Best"));
                File.SetLastWriteTime(hello, time);
                Assert.Contains("beyond/hello", ProgramEnvironment.Scan(project).Keys);
                Assert.Equal("Hello", Factory.CacheProvider.LoadCacheItems().Single(s => s.FilePath == hello).OrginalTitle);

                // A changed file is read again and its cache entry replaced.
                File.WriteAllBytes(hello, TagFiles.Mp3V24("Goodbye", "Beyond", "Best"));
                // "Goodbye" changes the size as well. The copy in D/Sub still says Hello and now
                // stands alone, so its group vanishes.
                File.SetLastWriteTime(hello, time.AddMinutes(1));
                var result = ProgramEnvironment.Scan(project);
                Assert.DoesNotContain("beyond/hello", result.Keys);
                Assert.Equal("Goodbye", Factory.CacheProvider.LoadCacheItems().Single(s => s.FilePath == hello).OrginalTitle);
                // The entry is replaced, not added, so the item count matches the first scan.
                Assert.Equal(cached, Factory.CacheProvider.ItemCount);
            }
        }

        [Fact]
        public void WhiteListsAndIgnoreWordsLeaveFilesOut()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = MakeLibrary())
            {
                var music = Path.Combine(dir.Path, "Music");
                var project = ProgramEnvironment.NewProject(music);

                // One listed file is skipped; every other file is still scanned.
                Config.Instance.FileWhiteList.Add(Path.Combine(music, "C/晴天.ape"));
                var song = ProgramEnvironment.Scan(project)["周杰伦/晴天"];
                Assert.Equal(3, song.Count);
                Assert.DoesNotContain(song, s => s.FilePath.EndsWith(".ape"));

                // A listed folder is skipped with its subfolders.
                Config.Instance.DirectoryWhiteList.Add(Path.Combine(music, "D"));
                // Both Hello copies are gone, the one in D/Sub included.
                Assert.DoesNotContain("beyond/hello", ProgramEnvironment.Scan(project).Keys);

                // The project can scan regardless of the white lists.
                project.IgnoreGlobalWhiteList = true;
                var all = ProgramEnvironment.Scan(project);
                Assert.Equal(4, all["周杰伦/晴天"].Count);
                Assert.Contains("beyond/hello", all.Keys);

                // Ignore words still apply while IgnoreGlobalWhiteList is set.
                Config.Instance.IgnoreWords.Add("beyond");
                Assert.DoesNotContain("beyond/hello", ProgramEnvironment.Scan(project).Keys);
            }
            // This test adds to the shared lists, so it resets them on the way out too.
            ProgramEnvironment.ResetConfig();
        }

        [Fact]
        public void AutoSelectTicksEveryCopyButTheBest()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = MakeLibrary())
            {
                var result = ProgramEnvironment.Scan(ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music")));
                new ResultProcessor(result).AutoCheckItems();

                foreach (var group in result.Values)
                {
                    // The best copy has the largest FileSize. Ties go to lossless first, since
                    // true sorts above false when descending, and then to the earlier copy in
                    // group order.
                    var best = group.OrderByDescending(s => s.FileSize).ThenByDescending(s => s.IsLoseless).First();
                    Assert.All(group, s => Assert.Equal(s != best, s.IsChecked));
                }
            }
        }
    }
}
