using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo.FLAC
{
    /// <summary>
    /// 读取 Ogg Vorbis 文件的 Vorbis 注释（第二个数据包，可跨越多个页）
    /// </summary>
    public class OggTagger : IVorbisComment
    {
        private SortedList<string, List<string>> tags = new SortedList<string, List<string>>();

        public OggTagger(string filename)
        {
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                this.Length = fs.Length;
                // Packet 0 is the identification header; packet 1 holds the comments.
                var packet = ReadPacket(new BinaryReader(fs), 1);
                // The comment header starts with type 3 and "vorbis". Any other content, or a file
                // that ends before a second packet, throws FormatException.
                if (packet == null || packet.Length < 7 || packet[0] != 3 || Encoding.ASCII.GetString(packet, 1, 6) != "vorbis")
                {
                    throw new FormatException(string.Format("The file '{0}' is not a valid Ogg Vorbis file.", filename));
                }
                ParseComment(packet, 7);
            }
        }

        /// <summary>
        /// 从各页的分段表拼出第 <paramref name="index"/> 个数据包（从 0 开始）
        /// </summary>
        static byte[] ReadPacket(BinaryReader br, int index)
        {
            var packet = new MemoryStream();
            int current = 0;
            var capture = Encoding.ASCII.GetBytes("OggS");
            // 27 bytes is the fixed page header up to and including the segment-count byte (4 + 22
            // + 1). A page with fewer bytes left ends the search with null.
            while (br.BaseStream.Position + 27 <= br.BaseStream.Length)
            {
                // A page that does not start with "OggS" aborts the read; there is no
                // resynchronising.
                if (!Helper.EqualArray(br.ReadBytes(4), capture))
                    return null;
                // 版本、类型、位置、流序号、页序号、校验和
                br.ReadBytes(22);
                var lacing = br.ReadBytes(br.ReadByte());
                foreach (byte segment in lacing)
                {
                    var bytes = br.ReadBytes(segment);
                    // Segments of earlier packets are still read so the stream stays aligned, but
                    // they are discarded.
                    if (current == index)
                        packet.Write(bytes, 0, bytes.Length);
                    // 小于 255 的分段结束一个数据包
                    if (segment < 255)
                    {
                        // current is not reset per page, so a packet continues across pages.
                        // Example: segments 255, 255, 10 form one 520-byte packet. A packet whose
                        // length is a multiple of 255 ends with a 0 segment.
                        if (current == index)
                            return packet.ToArray();
                        current++;
                    }
                }
            }
            return null;
        }

        void ParseComment(byte[] data, int offset)
        {
            var br = new BinaryReader(new MemoryStream(data, offset, data.Length - offset));
            // 厂商字符串
            br.ReadBytes(br.ReadInt32());
            // Vorbis lengths and counts are 32-bit little-endian, which BinaryReader reads
            // directly.
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string comment = Encoding.UTF8.GetString(br.ReadBytes(br.ReadInt32()));
                // Entries without '=' or with an empty name are skipped. The value may itself
                // contain '='.
                int split = comment.IndexOf('=');
                if (split > 0)
                {
                    Helper.AddTag(tags, comment.Substring(0, split), comment.Substring(split + 1));
                }
            }
        }

        private string GetTag(string name)
        {
            List<string> values;
            // Only the first value of a repeated field is returned. Names must be upper case,
            // because AddTag stores them that way.
            return tags.TryGetValue(name, out values) ? values[0] : "";
        }

        /// <summary>
        /// 文件长度
        /// </summary>
        public long Length { get; private set; }

        public string Title { get { return GetTag("TITLE"); } }
        public string Artist { get { return GetTag("ARTIST"); } }
        public string Album { get { return GetTag("ALBUM"); } }
    }
}
