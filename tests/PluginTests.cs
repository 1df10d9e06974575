/*
 * Runs each artist and title plug-in on a MediaInfo built from one artist and one title, and
 * checks the values it leaves behind. The splitter plug-ins keep each cut piece as it was cut,
 * then append the whole value last. The normaliser plug-ins rewrite the first value in place. The
 * last test checks the order in which the copy to keep is chosen, in both the new and the old
 * MediaInfo.
 */
using System.Linq;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.Media.Plugins;
using Xunit;
using OldMediaInfo = DuplicateMusicFinder.MainForm.MediaInfo;

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// The rules by which the plug-ins split and normalise artist and title.
    /// </summary>
    public class PluginTests
    {
        static MediaInfo Run(IPlugin plugin, string artist, string title)
        {
            var media = new MediaInfo { Artist = new[] { artist }, Title = new[] { title } };
            Assert.True(plugin.ProcessInfo(media));
            return media;
        }

        [Fact]
        public void SplittersAddEachNameAndKeepTheWhole()
        {
            var chars = Run(new CharSpliterPlugin(), "周杰伦/蔡依林", "Song ft. Someone");
            Assert.Equal(new[] { "周杰伦", "/", "蔡依林", "周杰伦/蔡依林" }, chars.Artist);
            // The pieces keep their separators and leading spaces, so " ft." and " Someone" stay
            // distinct from "ft." and "Someone".
            Assert.Equal(new[] { "Song", " ft.", " Someone", "Song ft. Someone" }, chars.Title);

            var chinese = Run(new ChineseNameSpliter(), "周杰伦 蔡依林", "晴天");
            // The space stays on the first name; a title with no space is left as it is, without
            // the whole value appended again.
            Assert.Equal(new[] { "周杰伦 ", "蔡依林", "周杰伦 蔡依林" }, chinese.Artist);
            Assert.Equal(new[] { "晴天" }, chinese.Title);

            var names = Run(new MediaNameSpliterPlugin(), "Lost Horizon（另一视界）", "Hello");
            Assert.Equal(new[] { "Lost Horizon", "（另一视界）", "Lost Horizon（另一视界）" }, names.Artist);
            Assert.Equal(new[] { "Hello" }, names.Title);
        }

        [Fact]
        public void NormalisersGiveOneSpelling()
        {
            // Full-width letters, digits and the ideographic space all become their ASCII forms.
            Assert.Equal("JAY 123", Run(new DbcConvertor(), "ＪＡＹ　１２３", "").Artist[0]);
            var replaced = Run(new CharReplacePlugin(), "周杰伦——蔡依林", "【晴天】！");
            Assert.Equal(new[] { "周杰伦-蔡依林", "[晴天]!" }, new[] { replaced.Artist[0], replaced.Title[0] });
            // Trimming also lower-cases the value and drops brackets and hyphens at both ends, but
            // not the inner space.
            var trimmed = Run(new CharTrimPlugin(), " (Live) ", "-Hello World-");
            Assert.Equal(new[] { "live", "hello world" }, new[] { trimmed.Artist[0], trimmed.Title[0] });
            Assert.Equal("Tom & Jerry", Run(new HtmlDecoder(), "Tom &amp; Jerry", "x").Artist[0]);
        }

        [Fact]
        public void TrackNumbersAreFilteredOut()
        {
            // Values that are only digits, once trimmed, are removed. "7th Heaven" stays because
            // it has letters.
            var media = new MediaInfo { Artist = new[] { "07", "Beyond" }, Title = new[] { " 12 ", "7th Heaven" } };
            Assert.True(new TrackNumberFilter().ProcessInfo(media));
            Assert.Equal(new[] { "Beyond" }, media.Artist);
            Assert.Equal(new[] { "7th Heaven" }, media.Title);

            var untitled = new MediaInfo { Artist = new[] { "Beyond" } };
            Assert.True(new TrackNumberFilter().ProcessInfo(untitled));
            // When Title is null, the filter leaves it null and still returns true.
            Assert.Null(untitled.Title);
        }

        [Fact]
        public void BestCopyIsTheLargerThenTheLossless()
        {
            var small = new MediaInfo { FileSize = 10, IsLoseless = true };
            var lossy = new MediaInfo { FileSize = 20 };
            var lossless = new MediaInfo { FileSize = 20, IsLoseless = true };
            // The MediaInfo itself is the sort key, so its own comparison decides the order: the
            // larger file comes first, and at equal size, 20 and 20, the lossless copy wins.
            Assert.Equal(new[] { lossless, lossy, small }, new[] { small, lossy, lossless }.OrderByDescending(s => s).ToArray());

            // The older window keeps a lossless copy over a lossy one, and else the larger.
            var flac = new OldMediaInfo { FileSize = 10, IsLoseless = true };
            var mp3 = new OldMediaInfo { FileSize = 20 };
            Assert.True(flac > mp3);
            Assert.True(mp3 > new OldMediaInfo { FileSize = 5 });
        }
    }
}
