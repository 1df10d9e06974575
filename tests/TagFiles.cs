/*
 * Builds minimal audio files byte by byte in ID3v2.3, ID3v2.4, APE, Ogg Vorbis and WMA layouts, so
 * the readers can be tested without real recordings. Each builder joins fields with Concat,
 * writing sizes big-endian, synchsafe or through BitConverter, and returns the bytes. Write, or
 * TempDir.File, then puts them on disk. Only the fields the tag readers look at are filled; the
 * audio parts are short filler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace DuplicateMusicFinder2.Tests
{
    /// <summary>
    /// Builds small tagged audio files for the tests.
    /// </summary>
    static class TagFiles
    {
        static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(s => s).ToArray();
        }

        static byte[] BigEndian(int value)
        {
            // Most significant byte first: 301 gives 00 00 01 2D.
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static byte[] SynchSafe(int value)
        {
            // Seven bits per byte with the top bit clear: 301 gives 00 00 02 2D. Values of 2^28
            // and above lose their high bits.
            return new[] { (byte)(value >> 21 & 0x7F), (byte)(value >> 14 & 0x7F), (byte)(value >> 7 & 0x7F), (byte)(value & 0x7F) };
        }

        static byte[] Audio = { 0xFF, 0xFB, 0x90, 0x00, 1, 2, 3, 4, 5, 6 };

        /// <summary>ID3v2.3: title in UTF-16 with BOM, artist in ISO-8859-1, album in UTF-8 (2.4's code, read the same).</summary>
        public static byte[] Mp3V23(string title, string artist, string album)
        {
            // A v2.3 frame is a four-letter id, a plain big-endian body size, two zero flag bytes,
            // then the body.
            Func<string, byte[], byte[]> frame = (id, body) => Concat(Encoding.ASCII.GetBytes(id), BigEndian(body.Length), new byte[2], body);
            var frames = Concat(
                frame("TIT2", Concat(new byte[] { 1, 0xFF, 0xFE }, Encoding.Unicode.GetBytes(title), new byte[2])),
                frame("TPE1", Concat(new byte[] { 0 }, Encoding.GetEncoding("ISO-8859-1").GetBytes(artist))),
                frame("TALB", Concat(new byte[] { 1, 0xFE, 0xFF }, Encoding.BigEndianUnicode.GetBytes(album))),
                new byte[20]);
            // The header's size counts the frames and the 20 padding bytes, but not its own ten
            // bytes.
            return Concat(Encoding.ASCII.GetBytes("ID3"), new byte[] { 3, 0, 0 }, SynchSafe(frames.Length), frames, Audio);
        }

        /// <summary>ID3v2.4 with an extended header, synchsafe frame sizes over 127 and padding.</summary>
        public static byte[] Mp3V24(string title, string artist, string album)
        {
            // Unlike v2.3, the frame size here is synchsafe.
            Func<string, byte[], byte[]> frame = (id, body) => Concat(Encoding.ASCII.GetBytes(id), SynchSafe(body.Length), new byte[2], body);
            var frames = Concat(
                SynchSafe(6), new byte[] { 1, 0 },
                frame("TXXX", Concat(new byte[] { 3 }, Encoding.UTF8.GetBytes(new string('x', 300)))),
                frame("TIT2", Concat(new byte[] { 3 }, Encoding.UTF8.GetBytes(title), new byte[1])),
                frame("TPE1", Concat(new byte[] { 2 }, Encoding.BigEndianUnicode.GetBytes(artist))),
                frame("TALB", Concat(new byte[] { 3 }, Encoding.UTF8.GetBytes(album))),
                new byte[64]);
            return Concat(Encoding.ASCII.GetBytes("ID3"), new byte[] { 4, 0, 0x40 }, SynchSafe(frames.Length), frames, Audio);
        }

        public static byte[] ApeTag(params string[] items)
        {
            var body = Concat(items.Select(s =>
            {
                // Splits on the first '=' only, so values may contain '='. An item with no '='
                // throws on kv[1].
                var kv = s.Split(new[] { '=' }, 2);
                var value = Encoding.UTF8.GetBytes(kv[1]);
                // An item is the value length, four zero flag bytes, the key, a null, then the
                // value with no terminator.
                return Concat(BitConverter.GetBytes(value.Length), new byte[4], Encoding.UTF8.GetBytes(kv[0]), new byte[1], value);
            }).ToArray());
            // The footer holds the preamble, a version, the size of all items plus this 32-byte
            // footer, the item count, zero flags and eight reserved bytes. No header is written.
            var footer = Concat(Encoding.ASCII.GetBytes("APETAGEX"), BitConverter.GetBytes(2000), BitConverter.GetBytes(body.Length + 32),
                BitConverter.GetBytes(items.Length), BitConverter.GetBytes(0), new byte[8]);
            return Concat(body, footer);
        }

        public static byte[] Id3v1(string title)
        {
            var tag = new byte[128];
            // A title longer than 125 characters does not fit after "TAG", and CopyTo throws.
            Encoding.ASCII.GetBytes("TAG" + title).CopyTo(tag, 0);
            return tag;
        }

        public static byte[] Ape(bool beforeId3v1, params string[] items)
        {
            var audio = Concat(Encoding.ASCII.GetBytes("MAC "), new byte[200]);
            // With beforeId3v1 set, the APE footer ends 128 bytes before the end of the file.
            return beforeId3v1 ? Concat(audio, ApeTag(items), Id3v1("v1 title")) : Concat(audio, ApeTag(items));
        }

        /// <summary>Ogg Vorbis: each page holds at most <paramref name="segmentsPerPage"/> lacing values, so a long comment packet runs across pages.</summary>
        public static byte[] Ogg(int segmentsPerPage, params string[] comments)
        {
            // Identification packet: type 1, "vorbis", then 23 zero bytes, 30 bytes in all.
            var ident = Concat(new byte[] { 1 }, Encoding.ASCII.GetBytes("vorbis"), new byte[23]);
            var vendor = Encoding.UTF8.GetBytes("test vendor");
            // Type 3 comment packet: vendor length and text, then the comment count. Each comment
            // follows as a length plus UTF-8 text, and a framing byte of 1 ends the packet.
            var comment = Concat(new byte[] { 3 }, Encoding.ASCII.GetBytes("vorbis"), BitConverter.GetBytes(vendor.Length), vendor, BitConverter.GetBytes(comments.Length),
                Concat(comments.Select(s => { var b = Encoding.UTF8.GetBytes(s); return Concat(BitConverter.GetBytes(b.Length), b); }).ToArray()), new byte[] { 1 });
            var segments = new List<byte[]>();
            foreach (var packet in new[] { ident, comment, new byte[] { 5, 5, 5 } })
            {
                int pos = 0;
                do
                {
                    int n = Math.Min(255, packet.Length - pos);
                    segments.Add(packet.Skip(pos).Take(n).ToArray());
                    pos += n;
                    // A segment shorter than 255 ends the packet. A packet whose length is a
                    // multiple of 255 therefore gets an empty last segment: 510 bytes give 255,
                    // 255, 0.
                    if (n < 255) break;
                } while (true);
            }
            var ms = new MemoryStream();
            // Each page takes the next segmentsPerPage segments, so with 1 every segment is a
            // page. Values above 255 would overflow the one-byte segment count.
            for (int i = 0, seq = 0; i < segments.Count; i += segmentsPerPage, seq++)
            {
                var page = segments.Skip(i).Take(segmentsPerPage).ToArray();
                // Header: "OggS", version 0, type 2 on the first page only, a zero granule, serial
                // 1, sequence seq, a zero checksum, the segment count and the segment lengths.
                var header = Concat(Encoding.ASCII.GetBytes("OggS"), new byte[] { 0, (byte)(i == 0 ? 2 : 0) }, new byte[8], BitConverter.GetBytes(1), BitConverter.GetBytes(seq), new byte[4],
                    new[] { (byte)page.Length }, page.Select(s => (byte)s.Length).ToArray());
                ms.Write(header, 0, header.Length);
                foreach (var s in page) ms.Write(s, 0, s.Length);
            }
            return ms.ToArray();
        }

        static byte[] AsfObject(byte[] guid, byte[] body)
        {
            // The size counts the 16-byte identifier and the size field itself as well as the
            // body.
            return Concat(guid, BitConverter.GetBytes((ulong)(body.Length + 24)), body);
        }

        static byte[] Utf16z(string s)
        {
            return Concat(Encoding.Unicode.GetBytes(s), new byte[2]);
        }

        public static byte[] Wma(string title, string artist, string album)
        {
            var header = new byte[] { 0x30, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
            var content = new byte[] { 0x33, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
            var ext = new byte[] { 0x40, 0xA4, 0xD0, 0xD2, 0x07, 0xE3, 0xD2, 0x11, 0x97, 0xF0, 0x00, 0xA0, 0xC9, 0x5E, 0xA8, 0x50 };
            var other = new byte[] { 0xA1, 0xDC, 0xAB, 0x8C, 0x47, 0xA9, 0xCF, 0x11, 0x8E, 0xE4, 0x00, 0xC0, 0x0C, 0x20, 0x53, 0x65 };
            // A descriptor holds the name length, the UTF-16 name with its terminator, a value
            // type, the value length and the value. The lengths are cut to 16 bits.
            Func<string, ushort, byte[], byte[]> descriptor = (name, type, value) => Concat(BitConverter.GetBytes((ushort)Utf16z(name).Length), Utf16z(name),
                BitConverter.GetBytes(type), BitConverter.GetBytes((ushort)value.Length), value);
            // The object under other comes first, with 40 zero bytes. The content body that
            // follows gives title and artist lengths, terminators included, then six zero bytes,
            // then both strings.
            var objects = Concat(
                AsfObject(other, new byte[40]),
                AsfObject(content, Concat(BitConverter.GetBytes((ushort)Utf16z(title).Length), BitConverter.GetBytes((ushort)Utf16z(artist).Length), new byte[6], Utf16z(title), Utf16z(artist))),
                AsfObject(ext, Concat(BitConverter.GetBytes((ushort)2), descriptor("WM/Year", 3, BitConverter.GetBytes(2003)), descriptor("WM/AlbumTitle", 0, Utf16z(album)))));
            // The size covers the 30-byte header (16 identifier, 8 size, 4 count, 2 more bytes)
            // plus the three objects. The 50 zero bytes after it fall outside that size.
            return Concat(header, BitConverter.GetBytes((ulong)(objects.Length + 30)), BitConverter.GetBytes(3), new byte[] { 1, 2 }, objects, new byte[50]);
        }

        public static string Write(string dir, string name, byte[] data)
        {
            var path = Path.Combine(dir, name);
            // Creates any missing folders in name, so "Music/A/x.mp3" works; an existing file is
            // overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
