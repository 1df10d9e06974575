using System;
using System.Text;

namespace FSLib.Media.TagInfo.APEV2
{
	/**
	 * tag item的内容,如果ID为artist则Content为歌手.
	 */
	public class TagItem
	{
		/// <summary>
		/// 是否为常见的tag item
		/// </summary>
		private bool common;
		/// <summary>
		/// tag item的name(id)
		/// </summary>
		private string id;
		/// <summary>
		/// id的内容
		/// </summary>
		private string content;
		/// <summary>
		/// 是否是有效的tag item 
		/// </summary>
		private bool valid;
		/// <summary>
		/// 内容的长度
		/// </summary>
		private int contentLength;
		/// <summary>
		/// item的flag
		/// </summary>
		private int flag ;
		/// <summary>
		/// item的长度
		/// </summary>
		private int size;
		/// <summary>
		/// 二进制内容
		/// </summary>
		private byte[] raw;
		/// <summary>
		/// 二进制条目读到的内容，写回时原样使用
		/// </summary>
		private byte[] binaryContent;

		/**
		 * 实例化一个TagItem
		 * @param id id
		 * @param content id的内容
		 */
		public TagItem(String id, String content)
		{
			this.id = id;
			this.content = content;
			this.valid = true;

			checkCommon();
		}
		/**
		 * 实例化TagItem
		 * raw byte[]
		 * @param raw 二进制信息
		 * @param offset 偏移量
		 */
		public TagItem(byte[] raw, int offset)
		{
			parseData(raw, offset);
		}
		/**
		 * 是否为有效的tag item
		 * @return 是否为有效的tag item 
		 */
		public bool isValid()
		{
			return valid;
		}
		/// <summary>
		/// 获取此TagItem的长度
		/// </summary>
		/// <returns>tag item的size</returns>
        public int getSize()
        {
           return size;
        }
		/**
		 * 解析二进制信息,获取id和内容,以此组成tag item对象
		 * @param data
		 * @param offset
		 */
		private void parseData(byte[] data, int offset)
		{

			try
				{
					byte[] temp = new byte[4];
					// The layout is a 4-byte content length, a 4-byte flag, a null-terminated id,
					// then the content. BitConverter uses the machine's byte order for both
					// integers.
					Array.Copy(data, offset, temp, 0, 4);

					this.contentLength = BitConverter.ToInt32(temp,0);

					Array.Copy(data, offset+4, temp, 0,4);

					this.flag = BitConverter.ToInt32(temp,0);
					//offset
					int idLength = 0;

					// Size is 8 header bytes plus the content length. The id bytes and their
					// terminator are added below.
					this.size = this.size + 8 + this.contentLength;

					// This counts id bytes up to the first zero. If no zero is found, the id runs
					// to the end of the array.
					for (int i = 8 + offset; i < data.Length; i++)
					{
						if (data[i] == 0)
						{
							break;
						}

						idLength ++;
					}

					this.id = Encoding.UTF8.GetString(data, 8 + offset, idLength);

					// The terminating zero after the id is counted so the content starts just past
					// it.
					idLength ++;

					this.size = this.size + idLength;

					// Content that runs past the end of the array throws, and the catch below
					// marks the item invalid instead of rethrowing.
					this.content = Encoding.UTF8.GetString(data, 8 + offset + idLength, contentLength);
					// Bits 1-2 of the flag equal to 1 mark binary content, which text decoding
					// would change, so its bytes are kept.
					if ((this.flag >> 1 & 3) == 1)
					{
						this.binaryContent = new byte[contentLength];
						Array.Copy(data, 8 + offset + idLength, this.binaryContent, 0, contentLength);
					}
					this.valid = true;

					checkCommon();
				}
				catch(Exception ex)
				{
					this.valid = false;
				}
		}

		private void checkCommon()
		{
			//是否为常见的
			common =! (COMMON.IndexOf("|"+id.ToLower()+"|") == -1);
		}
		/**
		 * 获取tag item的内容
		 * @return tag item的内容
		 */
		public  string getContent()
		{
			return content;
		}

		/**
		 * 设置tag item的内容
		 */
		public  void setContent(String content)
		{
			this.content = content;
			this.binaryContent = null;
		}
		/**
		 * 获取tag item的name(id)
		 */
		public  String getId()
		{
			return id;
		}
		/// <summary>
		/// 获取二进制信息
		/// </summary>
		public  byte[] getRawContent()
		{
			int offset = 0;

			byte[] idB = Encoding.UTF8.GetBytes(this.id);
			byte[] contentB = this.binaryContent ?? Encoding.UTF8.GetBytes(this.content);

			//内容总长(字符+长度(4)+flag(4)+结尾符(1))
			this.raw = new byte[9 + idB.Length + contentB.Length];
			//内容长度
			byte[] b = BitConverter.GetBytes(contentB.Length);

			Array.Copy(b, 0, this.raw, offset, 4);

			offset = offset + 4;

			//item的flag
			b = BitConverter.GetBytes(this.flag);

			// The parsed flag is written back as it was read.
			Array.Copy(b, 0, this.raw, offset, 4);

			offset = offset + 4;
			//id
			Array.Copy(idB, 0, this.raw, offset, idB.Length);

			offset = offset + idB.Length;

			//结尾符
			offset ++;
			//content
			Array.Copy(contentB, 0, this.raw, offset, contentB.Length);

			return this.raw;
		}
		/**
		 * 是否二进制
		 * @return 是否二进制 true/false
		 */
		public bool isBinary()
		{
			return false;
		}

		/**
		 * 设置是否是二进制文件.
		 * @param isBinary 是否是二进制信息文件,true是,false不是.
		 */
		public void isBinary(bool b)
		{

		}

		public  bool isCommon()
		{
			return this.common;
		}
		/**
		 * 此tag item是否为空
		 * @return
		 */

		public  bool isEmpty()
		{
			if (content == null || content == "")
				return true;
			return false;
		}
		/**
		 * 输出id和content内容
		 */

		public string toString()
		{
			return this.id + ":" +content;
		}
		private const string COMMON = "|artist|album|genre|title|year|comment|";
	}
}
