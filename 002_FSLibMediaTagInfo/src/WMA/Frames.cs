using System;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo.WMA
{
    /// <summary>
    /// ASF 对象：16 字节 GUID、8 字节长度（含 24 字节对象头），然后是内容
    /// </summary>
    public abstract class FrameBase
    {
        private readonly string guid;

        protected FrameBase(params byte[] guid)
        {
            // The GUID is kept as text so it can be compared with the 16 header bytes read as a
            // string.
            this.guid = Encoding.ASCII.GetString(guid);
        }

        /// <summary>
        /// 与 WMATagger 比较文件头的方式相同：16 字节按 ASCII 文本比较
        /// </summary>
        public bool IsValidFrame(string headerString)
        {
            return headerString == guid;
        }

        /// <summary>
        /// 读取对象内容；调用时 GUID 已读过，返回时读取器位于整个对象之后
        /// </summary>
        public void ReadFrameInfo(BinaryReader reader)
        {
            // The end is computed before ReadContent runs, so the reader lands on the next object
            // however much the content reader consumed.
            long end = ReadFrameEnd(reader);
            ReadContent(reader);
            reader.BaseStream.Position = end;
        }

        protected abstract void ReadContent(BinaryReader reader);

        /// <summary>
        /// 跳过一个不需要的对象（GUID 已读过）
        /// </summary>
        public static void SkipFrame(BinaryReader reader)
        {
            reader.BaseStream.Position = ReadFrameEnd(reader);
        }

        /// <summary>
        /// 读取对象长度（GUID 已读过），返回对象之后的位置
        /// </summary>
        static long ReadFrameEnd(BinaryReader reader)
        {
            // The GUID was already read, and the size counts from the start of the GUID.
            long start = reader.BaseStream.Position - 16;
            // Max(…, 24) makes a zero or too-small size still move past the object header instead
            // of back into it. Example: an object at 100 with size 50 ends at 150.
            return start + Math.Max((long)reader.ReadUInt64(), 24);
        }

        protected static string ReadString(BinaryReader reader, int length)
        {
            // length counts bytes of UTF-16LE text; the terminating nulls are trimmed.
            return Encoding.Unicode.GetString(reader.ReadBytes(length)).TrimEnd('\0');
        }
    }

    /// <summary>
    /// Content Description 对象：标题、作者
    /// </summary>
    public class StandardTagFrame : FrameBase
    {
        public StandardTagFrame()
            : base(0x33, 0x26, 0xB2, 0x75, 0x8E, 0x66, 0xCF, 0x11, 0xA6, 0xD9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C)
        {
            Title = Artist = "";
        }

        public string Title { get; private set; }
        public string Artist { get; private set; }

        protected override void ReadContent(BinaryReader reader)
        {
            // All five lengths come before any text; only title and author are read, and
            // ReadFrameInfo skips the rest.
            int titleLength = reader.ReadUInt16();
            int authorLength = reader.ReadUInt16();
            // 版权、描述、评级的长度
            reader.ReadBytes(6);
            Title = ReadString(reader, titleLength);
            Artist = ReadString(reader, authorLength);
        }
    }

    /// <summary>
    /// Extended Content Description 对象：专辑（WM/AlbumTitle）
    /// </summary>
    public class ExtTagFrame : FrameBase
    {
        public ExtTagFrame()
            : base(0x40, 0xA4, 0xD0, 0xD2, 0x07, 0xE3, 0xD2, 0x11, 0x97, 0xF0, 0x00, 0xA0, 0xC9, 0x5E, 0xA8, 0x50)
        {
            Album = "";
        }

        public string Album { get; private set; }

        protected override void ReadContent(BinaryReader reader)
        {
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                // The name length is in bytes.
                string name = ReadString(reader, reader.ReadUInt16());
                int type = reader.ReadUInt16();
                int length = reader.ReadUInt16();
                // Type 0 is a UTF-16 string. Other types, and other names, are skipped by their
                // byte length.
                if (type == 0 && name == "WM/AlbumTitle")
                    Album = ReadString(reader, length);
                else
                    reader.ReadBytes(length);
            }
        }
    }
}
