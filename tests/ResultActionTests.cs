/*
 * Scans a sample library, then runs the main window's move action and the result list's ignore
 * action on the result. MoveChecked sets MainForm's private scan result, calls its private
 * MoveCore with the checked items and a target folder, where null means the trash, and then drops
 * groups that have become void. The asserts check the disk, the delete logs, the trash files, the
 * saved white lists and the groups left in the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.Task;
using DuplicateMusicFinder2.UI.Controls;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// What the main window and its result list do with a scan's result.
    /// </summary>
    public class ResultActionTests
    {
        static void MoveChecked(Dictionary<string, List<MediaInfo>> result, string target)
        {
            var form = MainForm.Instance;
            typeof(MainForm).GetField("_scanResult", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, result);
            // Distinct keeps an item listed in more than one group from being moved twice.
            var items = result.Values.SelectMany(s => s.Where(m => m.IsChecked)).Distinct().ToArray();
            typeof(MainForm).GetMethod("MoveCore", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { new object[] { target, items }, new SilentProgress() });
            new ResultProcessor(result).CleanVoidItems();
        }

        [Fact]
        public void MoveToFolderAvoidsNamesWritesLogsAndDropsSingleGroups()
        {
            ProgramEnvironment.ResetConfig();
            Config.Instance.WriteDeleteLog = true;
            using (var dir = ScanTests.MakeLibrary())
            {
                var result = ProgramEnvironment.Scan(ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music")));
                new ResultProcessor(result).AutoCheckItems();
                var target = Path.Combine(dir.Path, "Moved");
                dir.File("Moved/Hello.mp3", new byte[] { 1 });
                var moved = result.Values.SelectMany(s => s).Where(s => s.IsChecked).Select(s => s.FilePath).ToArray();

                MoveChecked(result, target);

                Assert.All(moved, s => Assert.False(File.Exists(s)));
                Assert.Equal(moved.Length + 1, Directory.GetFiles(target).Length);
                Assert.True(File.Exists(Path.Combine(target, "Hello(2).mp3")));
                // The log is written in the source folder of the moved file, using UTF-16
                // (Encoding.Unicode).
                var log = File.ReadAllText(Path.Combine(dir.Path, "Music/D/_重复音乐删除日志.log"), Encoding.Unicode);
                Assert.Contains("Hello.mp3", log);
                Assert.Contains(Path.Combine(dir.Path, "Music/D/Sub/Hello.mp3"), log);
                // After the move every group has at most one copy left, so CleanVoidItems removes
                // them all.
                Assert.Empty(result);
            }
            Config.Instance.WriteDeleteLog = false;
        }

        [Fact]
        public void AMoveStoppedByAnErrorStillDropsTheFilesItMoved()
        {
            ProgramEnvironment.ResetConfig();
            Config.Instance.WriteDeleteLog = true;
            using (var dir = ScanTests.MakeLibrary())
            {
                var result = ProgramEnvironment.Scan(ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music")));
                var song = result["周杰伦/晴天"];
                var first = song[0];
                // A copy in a different folder from the first one, so the log for its folder is a
                // separate path.
                var failing = song.First(s => Path.GetDirectoryName(s.FilePath) != Path.GetDirectoryName(first.FilePath));
                first.IsChecked = failing.IsChecked = true;
                // A folder that has the delete log's name stops the move at the second file.
                Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(failing.FilePath), "_重复音乐删除日志.log"));
                var target = Directory.CreateDirectory(Path.Combine(dir.Path, "Moved")).FullName;

                // The failure surfaces from a reflection Invoke as a TargetInvocationException, so
                // any exception type is accepted.
                Assert.ThrowsAny<Exception>(() => MoveChecked(result, target));

                Assert.False(File.Exists(first.FilePath));
                Assert.DoesNotContain(first, song);
                Assert.True(File.Exists(failing.FilePath));
                Assert.Contains(failing, song);
            }
            Config.Instance.WriteDeleteLog = false;
        }

        [Fact]
        public void MoveToRecycleBinPutsFilesInTheTrash()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = ScanTests.MakeLibrary())
            {
                // The trash follows the freedesktop layout under XDG_DATA_HOME: the file goes to
                // Trash/files, and a .trashinfo file with its original Path goes to Trash/info.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir.Path, "share"));
                var result = ProgramEnvironment.Scan(ProgramEnvironment.NewProject(Path.Combine(dir.Path, "Music")));
                var copy = result["beyond/hello"][0];
                copy.IsChecked = true;

                MoveChecked(result, null);

                Assert.False(File.Exists(copy.FilePath));
                var name = Path.GetFileName(copy.FilePath);
                Assert.True(File.Exists(Path.Combine(dir.Path, "share/Trash/files", name)));
                Assert.Contains("Path=" + copy.FilePath, File.ReadAllText(Path.Combine(dir.Path, "share/Trash/info", name + ".trashinfo")));
                // Only one copy of this song is left, so its group is removed, while the 晴天 group
                // keeps its 4 copies.
                Assert.DoesNotContain("beyond/hello", result.Keys);
                Assert.Equal(4, result["周杰伦/晴天"].Count);
            }
        }

        [Fact]
        public void IgnoringAFolderOrFileSavesTheWhiteListAndPrunesTheList()
        {
            ProgramEnvironment.ResetConfig();
            using (var dir = ScanTests.MakeLibrary())
            {
                var music = Path.Combine(dir.Path, "Music");
                var project = ProgramEnvironment.NewProject(music);
                var result = ProgramEnvironment.Scan(project);
                var list = new ResultListView();
                list.AttachResult(result);

                // true marks a folder. Ignoring folder D removes the beyond/hello group from both
                // the result and the list view.
                list.IgnoreFolderOrFile(Path.Combine(music, "D"), true);
                Assert.DoesNotContain("beyond/hello", result.Keys);
                Assert.DoesNotContain(list.Groups.Cast<System.Windows.Forms.ListViewGroup>(), s => s.Name == "beyond/hello");
                // false marks a single file. It leaves 3 of the 晴天 group's copies.
                list.IgnoreFolderOrFile(Path.Combine(music, "C/晴天.ogg"), false);
                Assert.Equal(3, result["周杰伦/晴天"].Count);
                Assert.DoesNotContain(list.Items.Cast<System.Windows.Forms.ListViewItem>(), s => ((MediaInfo)s.Tag).FilePath.EndsWith("晴天.ogg"));

                var saved = Utility.GetConfig<Config>();
                Assert.Equal(new[] { Path.Combine(music, "D") }, saved.DirectoryWhiteList);
                Assert.Equal(new[] { Path.Combine(music, "C/晴天.ogg") }, saved.FileWhiteList);

                // A fresh scan with the same project honours the saved white lists.
                var again = ProgramEnvironment.Scan(project);
                Assert.DoesNotContain("beyond/hello", again.Keys);
                Assert.Equal(3, again["周杰伦/晴天"].Count);
            }
            // Saves empty lists, so later tests do not read this test's white lists from the file.
            ProgramEnvironment.ResetConfig();
            Utility.SaveConfig(Config.Instance);
        }
    }
}
