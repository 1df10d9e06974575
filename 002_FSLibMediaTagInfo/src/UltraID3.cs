using System;
using System.IO;
using System.Text;
using FSLib.Media.TagInfo.APEV2;

namespace FSLib.Media.TagInfo
{
	/// <summary>
	/// 读取 MP3 文件的 ID3v2 标签（2.2、2.3、2.4）以及同一文件的 APEv2 标签
	/// </summary>
	public class UltraID3
	{
		public UltraID3()
		{
		}

		/// <summary>
		/// 读取的文件
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// 文件长度
		/// </summary>
		public long? Size { get; private set; }

		public string Title { get; private set; }
		public string Artist { get; private set; }
		public string Album { get; private set; }

		/// <summary>
		/// 同一文件的 APEv2 标签
		/// </summary>
		public APEV2Tag APEV2Tag { get; private set; }

		/// <summary>
		/// 读取文件；没有 ID3v2 标签时标题、歌手、专辑均为空字符串
		/// </summary>
		public void Read(string path)
		{
			// Reset so a reused instance does not keep the previous file's values.
			Title = Artist = Album = "";
			using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				FileName = path;
				Size = fs.Length;
				ReadID3v2(fs);
			}
			// The APEv2 tag is read through a separate open of the file, after the first stream is
			// closed.
			APEV2Tag = new APEV2Tag(path);
		}

		void ReadID3v2(Stream fs)
		{
			var header = new byte[10];
			// Only a tag at the very start of the file is recognised.
			if (fs.Read(header, 0, 10) != 10 || header[0] != 'I' || header[1] != 'D' || header[2] != '3')
				return;
			int version = header[3];
			int flags = header[5];
			// The size excludes the 10-byte header.
			int size = SynchSafe(header, 6);
			var data = new byte[size];
			// size becomes the count actually read, so parsing of a truncated file stays within
			// the bytes present.
			size = fs.Read(data, 0, size);

			// 2.2 和 2.3 的“不同步”作用于整个标签：去掉 0xFF 之后插入的 0x00
			if ((flags & 0x80) != 0 && version < 4)
			{
				size = RemoveUnsync(data, size);
			}

			int pos = 0;
			if ((flags & 0x40) != 0 && version >= 3)
			{
				// 扩展头：2.3 的长度不含自身 4 字节，2.4 的长度为同步安全整数且包含自身
				pos = version == 3 ? BigEndian(data, 0, 4) + 4 : SynchSafe(data, 0);
			}

			// Version 2.2 frames have 3-character IDs and 3-byte sizes (6-byte header). 2.3 and
			// 2.4 frames have 4-character IDs, 4-byte sizes and 2 flag bytes (10-byte header).
			int idLength = version == 2 ? 3 : 4;
			int headerLength = version == 2 ? 6 : 10;
			while (pos + headerLength <= size)
			{
				// 填充区
				if (data[pos] == 0)
					break;
				string id = Encoding.ASCII.GetString(data, pos, idLength);
				// Frame sizes are plain big-endian in 2.2 and 2.3 but synchsafe in 2.4.
				int frameSize = version == 2 ? BigEndian(data, pos + 3, 3) : version == 3 ? BigEndian(data, pos + 4, 4) : SynchSafe(data, pos + 4);
				pos += headerLength;
				// A 2.3 size with its top bit set comes back negative from BigEndian. A frame
				// running past the tag also ends the parse.
				if (frameSize < 0 || pos + frameSize > size)
					break;

				switch (id)
				{
					case "TT2":
					case "TIT2":
						// If a frame ID repeats, the later frame overwrites the earlier value.
						Title = ReadText(data, pos, frameSize);
						break;
					case "TP1":
					case "TPE1":
						Artist = ReadText(data, pos, frameSize);
						break;
					case "TAL":
					case "TALB":
						Album = ReadText(data, pos, frameSize);
						break;
				}
				pos += frameSize;
			}
		}

		/// <summary>
		/// 文本帧：首字节为编码（0 ISO-8859-1，1 带 BOM 的 UTF-16，2 UTF-16BE，3 UTF-8），取第一个值
		/// </summary>
		static string ReadText(byte[] data, int offset, int length)
		{
			if (length < 1)
				return "";
			int encoding = data[offset];
			offset++;
			length--;
			string text;
			switch (encoding)
			{
				case 1:
					if (length >= 2 && data[offset] == 0xFE && data[offset + 1] == 0xFF)
						text = Encoding.BigEndianUnicode.GetString(data, offset + 2, length - 2);
					else if (length >= 2 && data[offset] == 0xFF && data[offset + 1] == 0xFE)
						text = Encoding.Unicode.GetString(data, offset + 2, length - 2);
					else
						text = Encoding.Unicode.GetString(data, offset, length);
					break;
				case 2:
					text = Encoding.BigEndianUnicode.GetString(data, offset, length);
					break;
				case 3:
					text = Encoding.UTF8.GetString(data, offset, length);
					break;
				default:
					text = Encoding.GetEncoding("ISO-8859-1").GetString(data, offset, length);
					break;
			}
			// Values after the first null are dropped, so only the first value is kept.
			int end = text.IndexOf('\0');
			return end < 0 ? text : text.Substring(0, end);
		}

		/// <summary>
		/// Compacts in place. j never passes i, so writes never overtake reads. Example: FF 00 E0
		/// becomes FF E0 and returns 2.
		/// </summary>
		static int RemoveUnsync(byte[] data, int length)
		{
			int j = 0;
			for (int i = 0; i < length; i++)
			{
				data[j++] = data[i];
				if (data[i] == 0xFF && i + 1 < length && data[i + 1] == 0)
					i++;
			}
			return j;
		}

		static int SynchSafe(byte[] data, int offset)
		{
			// Each byte gives 7 bits, 28 bits in all. Example: 00 00 02 01 gives 2 << 7 | 1 = 257.
			return (data[offset] & 0x7F) << 21 | (data[offset + 1] & 0x7F) << 14 | (data[offset + 2] & 0x7F) << 7 | (data[offset + 3] & 0x7F);
		}

		/// <summary>
		/// The most significant byte comes first. With count 4, a first byte of 0x80 or more gives
		/// a negative int.
		/// </summary>
		static int BigEndian(byte[] data, int offset, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = value << 8 | data[offset + i];
			return value;
		}
	}
}
