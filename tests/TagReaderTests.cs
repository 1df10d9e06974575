/*
 * Tests the FSLib tag readers directly on files built by TagFiles. It covers UltraID3 on both
 * ID3v2 versions and on untagged MP3, and APEV2Tag with the tag at the end, before an ID3v1 block
 * or behind a header. It also covers OggTagger across pages, and WMATagger. Each test checks
 * title, artist and album, expects empty strings for missing values, and checks how each reader
 * treats a file in the wrong format.
 */
using System;
using System.IO;
using System.Linq;
using FSLib.Media.TagInfo;
using FSLib.Media.TagInfo.APEV2;
using FSLib.Media.TagInfo.FLAC;
using FSLib.Media.TagInfo.WMA;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class TagReaderTests
    {
        [Fact]
        public void Mp3ReadsId3v23AndId3v24()
        {
            using (var dir = new TempDir())
            {
                var v23 = dir.File("a.mp3", TagFiles.Mp3V23("晴天", "Jay Chou", "叶惠美"));
                // One instance serves both reads; the second Read replaces the first file's
                // values.
                var tag = new UltraID3();
                tag.Read(v23);
                Assert.Equal(new[] { "晴天", "Jay Chou", "叶惠美" }, new[] { tag.Title, tag.Artist, tag.Album });
                Assert.Equal(v23, tag.FileName);
                Assert.Equal(new FileInfo(v23).Length, tag.Size.Value);
                Assert.False(tag.APEV2Tag.HasValidAPEV2Tag);

                var v24 = dir.File("b.mp3", TagFiles.Mp3V24("七里香", "周杰伦", "七里香 专辑"));
                tag.Read(v24);
                Assert.Equal(new[] { "七里香", "周杰伦", "七里香 专辑" }, new[] { tag.Title, tag.Artist, tag.Album });
            }
        }

        [Fact]
        public void Mp3WithoutId3v2GivesEmptyStringsAndMissingFileThrows()
        {
            using (var dir = new TempDir())
            {
                var tag = new UltraID3();
                tag.Read(dir.File("plain.mp3", new byte[] { 0xFF, 0xFB, 0x90, 0, 1, 2, 3 }));
                Assert.Equal(new[] { "", "", "" }, new[] { tag.Title, tag.Artist, tag.Album });
                // ThrowsAny also accepts subclasses such as FileNotFoundException.
                Assert.ThrowsAny<IOException>(() => new UltraID3().Read(Path.Combine(dir.Path, "none.mp3")));
            }
        }

        [Fact]
        public void ApeTagAtEndAndBeforeId3v1()
        {
            using (var dir = new TempDir())
            {
                // The keys differ in case (Title, ARTIST, album), and all three are still found.
                var end = new APEV2Tag(dir.File("a.ape", TagFiles.Ape(false, "Title=晴天", "ARTIST=周杰伦", "album=叶惠美")));
                Assert.True(end.HasValidAPEV2Tag);
                Assert.Equal(new[] { "晴天", "周杰伦", "叶惠美" }, new[] { end.Title, end.Artist, end.Album });

                var path = dir.File("b.ape", TagFiles.Ape(true, "Artist=Beyond", "Title=海阔天空"));
                var before = new APEV2Tag(path);
                Assert.True(before.HasValidAPEV2Tag);
                Assert.Equal(new[] { "海阔天空", "Beyond", "" }, new[] { before.Title, before.Artist, before.Album });
                // FileLength counts the whole file, the trailing ID3v1 block included.
                Assert.Equal((int)new FileInfo(path).Length, before.FileLength);

                // 头部 + 三项 + 尾部共 131 字节：头部的 "TAG" 正在文件末尾前 128 字节处
                var tag = TagFiles.ApeTag("Title=晴天", "Artist=周杰伦", "Album=叶惠美");
                // The last 32 bytes are the footer, and a copy of them placed before the items
                // acts as the header.
                var header = tag.Skip(tag.Length - 32).ToArray();
                // Byte 23 is the top byte of the little-endian flags field at offsets 20 to 23.
                header[23] = 0xA0;
                Assert.Equal(131, header.Length + tag.Length);
                // The file is 200 + 131 = 331 bytes, and 331 − 128 = 203 lands on the "TAG" inside
                // the "APETAGEX" that starts at 200.
                var withHeader = new APEV2Tag(dir.File("d.ape", new byte[200].Concat(header).Concat(tag).ToArray()));
                Assert.True(withHeader.HasValidAPEV2Tag);
                Assert.Equal(new[] { "晴天", "周杰伦", "叶惠美" }, new[] { withHeader.Title, withHeader.Artist, withHeader.Album });

                // 头部与带只读标志的条目写回时，标志保持不变
                Assert.Equal(header, new TagHeader(header).getBytes());
                // The first 20 bytes are exactly the Title item: 4 length + 4 flags + 5 key + 1
                // null + 6 value. Byte 4 is its lowest flag byte.
                var item = tag.Take(20).ToArray();
                item[4] = 1;
                Assert.Equal(item, new TagItem(item, 0).getRawContent());
                // The Cover item without its one value byte (14 bytes), then 0xFF 0xFE. Byte 0
                // then sets the value length to 2 to match.
                var binary = TagFiles.ApeTag("Cover=x").Take(14).Concat(new byte[] { 0xFF, 0xFE }).ToArray();
                binary[0] = 2;
                binary[4] = 2;
                Assert.Equal(binary, new TagItem(binary, 0).getRawContent());

                var none = new APEV2Tag(dir.File("c.ape", new byte[300]));
                Assert.False(none.HasValidAPEV2Tag);
                Assert.Equal(new[] { "", "", "" }, new[] { none.Title, none.Artist, none.Album });
            }
        }

        [Fact]
        public void OggCommentAcrossPagesAndNonOggThrows()
        {
            using (var dir = new TempDir())
            {
                // With one segment per page, the 494-byte comment packet here is laced as 255 +
                // 239 and spans two pages.
                var path = dir.File("a.ogg", TagFiles.Ogg(1, "TITLE=晴天", "artist=周杰伦", "COMMENT=" + new string('c', 400), "ALBUM=叶惠美"));
                var tag = new OggTagger(path);
                Assert.Equal(new[] { "晴天", "周杰伦", "叶惠美" }, new[] { tag.Title, tag.Artist, tag.Album });
                Assert.Equal(new FileInfo(path).Length, tag.Length);

                Assert.Equal("", new OggTagger(dir.File("b.ogg", TagFiles.Ogg(255, "TITLE=x"))).Artist);
                // The MP3 bytes do not start with "OggS", and the constructor throws rather than
                // leaving the fields empty.
                Assert.Throws<FormatException>(() => new OggTagger(dir.File("c.ogg", TagFiles.Mp3V23("a", "b", "c"))));
            }
        }

        [Fact]
        public void WmaReadsContentAndExtendedDescription()
        {
            using (var dir = new TempDir())
            {
                var tag = new WMATagger(dir.File("a.wma", TagFiles.Wma("晴天", "周杰伦", "叶惠美")));
                Assert.True(tag.IsValidWMAFile);
                Assert.Equal(new[] { "晴天", "周杰伦", "叶惠美" }, new[] { tag.Title, tag.Artist, tag.Album });

                Assert.False(new WMATagger().ReadTag(dir.File("b.wma", TagFiles.Mp3V23("a", "b", "c"))));

                // 另一个程序正在读取时也能读出
                using (new FileStream(tag.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    Assert.True(new WMATagger().ReadTag(tag.FilePath));
            }
        }
    }
}
