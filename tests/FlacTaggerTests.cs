/*
 * Builds a small FLAC file in memory, then checks that FlacTagger reads its Vorbis comments, saves
 * a changed tag and rejects a file without the FLAC marker. MakeFlac writes the "fLaC" marker, a
 * 34-byte STREAMINFO block, one VORBIS_COMMENT block flagged as the last metadata block, and a few
 * bytes that start like an audio frame. Because MakeFlac always lays out the same bytes for the
 * same comments, a saved file can be compared byte for byte against a file that MakeFlac builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FSLib.Media.TagInfo.FLAC;
using Xunit;

namespace DuplicateMusicFinder2.Tests
{
    public class FlacTaggerTests
    {
        /// <summary>
        /// fLaC, a STREAMINFO block and a last VORBIS_COMMENT block, then a few audio bytes.
        /// </summary>
        internal static byte[] MakeFlac(params string[] comments)
        {
            var ms = new MemoryStream();
            ms.Write(Encoding.ASCII.GetBytes("fLaC"), 0, 4);
            // Metadata block header: the type is 0 (STREAMINFO), the last-block bit is clear, and
            // the length is 34 as a 24-bit big-endian number.
            ms.Write(new byte[] { 0, 0, 0, 34 }, 0, 4);
            var info = new byte[34];
            info[10] = 0x0A; info[11] = 0xC4; info[12] = 0x42; info[13] = 0xF0; // 44100 Hz, 2 ch, 16 bit
            ms.Write(info, 0, 34);
            var body = new MemoryStream();
            var bw = new BinaryWriter(body);
            var vendor = Encoding.UTF8.GetBytes("test vendor 1");
            bw.Write(vendor.Length); bw.Write(vendor);
            bw.Write(comments.Length);
            foreach (var c in comments)
            {
                var b = Encoding.UTF8.GetBytes(c);
                bw.Write(b.Length); bw.Write(b);
            }
            var data = body.ToArray();
            // 0x84 is the last-block bit 0x80 plus type 4 (VORBIS_COMMENT), followed by the body
            // length in three big-endian bytes. For example, a body of 300 bytes gives 0x00, 0x01,
            // 0x2C.
            ms.Write(new byte[] { 0x84, (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
            ms.Write(data, 0, data.Length);
            ms.Write(new byte[] { 0xFF, 0xF8, 1, 2, 3 }, 0, 5);
            return ms.ToArray();
        }

        [Fact]
        public void ReadsTagsAndSavesASetTag()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, MakeFlac("title=晴天", "ARTIST=周杰伦", "Album=叶惠美"));
                var tag = new FlacTagger(path);
                Assert.Equal("晴天", tag.Title);
                Assert.Equal("周杰伦", tag.Artist);
                Assert.Equal("叶惠美", tag.Album);
                // Length is the size of the whole file, not only of the audio.
                Assert.Equal(new FileInfo(path).Length, tag.Length);

                Assert.True(tag.SetTag("title", "七里香"));
                tag.SaveTag();

                var again = new FlacTagger(path);
                Assert.Equal("七里香", again.Title);
                Assert.Equal("周杰伦", again.Artist);

                // 不重新读取再保存一次；删去唯一的值后该名称不再有值
                Assert.True(tag.SetTag("title", "稻香"));
                Assert.True(tag.RemoveTag("album", 0));
                Assert.Null(tag.Album);
                tag.SaveTag();
                // The saved file must match this layout exactly: the field names are upper-cased,
                // ARTIST comes before the newly set TITLE, the album is gone, the vendor string is
                // kept, no padding block is added, and the audio bytes are unchanged.
                Assert.Equal(MakeFlac("ARTIST=周杰伦", "TITLE=稻香"), File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void FileWithoutMarkerThrows()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, Encoding.ASCII.GetBytes("not a flac file at all, just text here....."));
                Assert.Throws<FormatException>(() => new FlacTagger(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
