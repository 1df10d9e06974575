using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo.APEV2
{
	/// <summary>
	/// 读取文件末尾（或 ID3v1 标签之前）的 APEv2 标签
	/// </summary>
	public class APEV2Tag
	{
		private List<TagItem> items = new List<TagItem>();

		public APEV2Tag(string path)
		{
			Title = Artist = Album = "";
			using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				FileLength = (int)fs.Length;
				long end = fs.Length;

				// A file shorter than the 32-byte footer has no tag; returning here leaves Title,
				// Artist and Album as empty strings.
				if (end < 32)
					return;
				var footer = ReadFooter(fs, end);

				// 末尾不是 APEv2 尾部时，再看 128 字节的 ID3v1 标签之前
				if (!footer.isValid() && end >= 128 + 32)
				{
					// The 128 + 32 check above ensures there is room for both an ID3v1 tag and a
					// footer before it.
					fs.Position = end - 128;
					var tag = new byte[3];
					fs.Read(tag, 0, 3);
					if (Encoding.ASCII.GetString(tag) == "TAG")
					{
						end -= 128;
						footer = ReadFooter(fs, end);
					}
				}
				// 标签长度包含各项与尾部，不含头部
				int size = footer.getTagSize();
				// Example: a size of 200 means the items fill the 168 bytes starting at end - 200.
				// A size below 32 or larger than the bytes before end cannot be a tag.
				if (!footer.isValid() || size < 32 || size > end)
					return;

				var data = new byte[size - 32];
				fs.Position = end - size;
				fs.Read(data, 0, data.Length);

				int offset = 0;
				// Reading stops at the declared count, the end of the data, or the first invalid
				// item; items already read are kept.
				for (int i = 0; i < footer.getItemCount() && offset < data.Length; i++)
				{
					var item = new TagItem(data, offset);
					if (!item.isValid())
						break;
					items.Add(item);
					offset += item.getSize();
				}
				// Set even when no item could be read.
				HasValidAPEV2Tag = true;
			}
			Title = GetItem("Title");
			Artist = GetItem("Artist");
			Album = GetItem("Album");
		}

		private static TagHeader ReadFooter(FileStream fs, long end)
		{
			var footerData = new byte[32];
			fs.Position = end - 32;
			fs.Read(footerData, 0, 32);
			return new TagHeader(footerData);
		}

		/// <summary>
		/// 项目名不区分大小写；不存在时返回空字符串
		/// </summary>
		private string GetItem(string id)
		{
			var item = items.Find(s => string.Equals(s.getId(), id, StringComparison.OrdinalIgnoreCase));
			return item == null ? "" : item.getContent();
		}

		public bool HasValidAPEV2Tag { get; private set; }

		public string Title { get; private set; }
		public string Artist { get; private set; }
		public string Album { get; private set; }

		/// <summary>
		/// 文件长度
		/// </summary>
		public int FileLength { get; private set; }
	}
}
