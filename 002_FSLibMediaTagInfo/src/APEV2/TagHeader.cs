using System;
using System.Text;
namespace FSLib.Media.TagInfo.APEV2
{
	/// <summary>
	/// This parses a 32-byte APE tag header or footer: "APETAGEX", version, tag size, item count
	/// and flags at offsets 8, 12, 16 and 20.
	/// </summary>
	public class TagHeader
	{
		//-- HEADER是用来system识别身份,此类没有处理header
		//-- 一个tag文件拥有一个tag foot
		//-- tag foot肯定在文件的最后.
		//二进制数据
		private byte[] data;
		//是否为有效的tag foot
		private bool valid;
		//tag的总长度(满足字节和)
		private int tagSize;
		//item数目
		private int itemCount;

		private int index ;
		//版本号
		private int version = TagHeader.V2;
		//标志
		private uint flag = TagHeader.FOOT;

		//head文件
		public static uint HEAD = 0xA0000000;

		//foot文件
		public static uint FOOT = 0x80000000;
		//V1
		public static int V1 = 1000;
		public static int V2 = 2000;
		/**
		 * 根据二进制信息实例化此对象
		 * @param data 二进制信息
		 */
		public TagHeader(byte[] data)
		{
			this.data = data;
			parseData();
		}
		/**
		 *
		 * 实例化此对象.
		 *
		 */
		public TagHeader()
		{

		}
		/**
		 * 获取此tag item 所在的位置
		 * @return 此tag item 所在的位置
		 */
		public int getIndex()
		{
			return this.index;
		}
		/**
		 * 设置此tag item 所在的位置
		 * @param index 此tag item 所在的位置
		 */
		public void setIndex(int index)
		{
			this.index = index;
		}

		/**
		 * 获取二进制信息
		 * @return 此对象的二进制信息
		 */
		public  byte[] getBytes()
		{
			//总长32(8+4+4+4+12)
			byte[] temp = new byte[32];

			//APETAGEX
			byte[] b = Encoding.ASCII.GetBytes("APETAGEX");
            Array.Copy(b, 0, temp, 0, 8);

			//version
			b = Helper.GetValueBytes(version);
            Array.Copy(b, 0, temp, 8, 4);

			//tag size
			b = Helper.GetValueBytes(tagSize);
            Array.Copy(b, 0, temp, 12, 4);

			//itemCount
			b = Helper.GetValueBytes(itemCount);
            Array.Copy(b, 0, temp, 16, 4);

			//flag
			b = BitConverter.GetBytes(flag);
            Array.Copy(b, 0, temp, 20, 4);

			return temp;
		}
		/**
		 * 解析二进制信息
		 */
		private void parseData()
		{
			try
			{
				//检查有效性
				checkHead();
				//检查版本
				checkVersion();
				//检查tag size
				checkTagSize();
				//检查tag item数量
				checkItemCount();
				//检查flag
				checkFlag();
			}
			catch (Exception ex)
			{
				this.valid = false;
			}
		}
		/**
		 * 是否含有header
		 * @return
		 */
		public Boolean hasHeader()
		{
			// This tests the top bit, which is set in both HEAD and FOOT.
			return ((0x80000000u & flag) != 0);
		}
		/**
		 * 检查是否为有效的tag标识
		 */
		private void checkHead()
		{
			String head = Encoding.ASCII.GetString(data,0, 8);

			if (head.Equals("APETAGEX"))
			{
				this.valid = true;
			}
			else
			{
				this.valid = false;
			}
		}
		/**
		 * 检查版本
		 */
		private void checkVersion()
		{
			byte[] version = new byte[4];

			Array.Copy(data, 8, version, 0, 4);
			//获取版本
			int  vBinary = Helper.GetByteValue(version);

			// Only 1000 and 2000 are accepted. Any other value throws, and parseData turns that
			// into an invalid header.
			if (vBinary == TagHeader.V2 || vBinary == TagHeader.V1)
			{
				this.version = vBinary;

			}
			else
			{
				throw new Exception("版本号不合法!!");
			}
		}
		/**
		 * 检查tag foot的总长
		 */
		private void checkTagSize()
		{
			byte[] tagsize = new byte[4];

			Array.Copy(data, 12, tagsize, 0, 4);


			this.tagSize = Helper.GetByteValue(tagsize);
		}
		/**
		 * 检查tag foot的item的数量
		 */
		private void checkItemCount()
		{
			byte[] itemCount = new byte[4];

			Array.Copy(data, 16, itemCount, 0, 4);

			this.itemCount = Helper.GetByteValue(itemCount);
		}

		/**
		 * 检查flag
		 */
		private void checkFlag()
		{
			byte[] flag = new byte[4];

			Array.Copy(data, 20, flag, 0, 4);

			this.flag = Helper.GetByteValueUInt(flag);
		}
		/**
		 * 设置flag
		 * @param flag
		 */
		public void setFlag(uint flag)
		{
			this.flag = flag;
		}

		/**
		 * 设置tag  item的数目
		 * @param itemCount item的数目
		 */
		public void setItemCount(int itemCount)
		{
			this.itemCount = itemCount;
		}

		/**
		 * 设置tag item的长度
		 * @param tagSize tag item的长度
		 */
		public void setTagSize(int tagSize)
		{
			this.tagSize = tagSize;
		}

		/**
		 * 设置TagHeader代表的APE Tag的版本号.
		 * @param version 版本号,可取APETagV1==1000或者APETagV2==2000.
		 */
		public void setVersion(int version)
		{
			//如果不为1000&&不为2000则抛出一个非法的版本号
			if (version != TagHeader.V1 && version != TagHeader.V2)
			{
				throw new Exception("非法的版本号,只能是V2或者V1.");
			}

			this.version = version;
		}

		/**
		 * 获取flag
		 * @return flag
		 */
		public uint getFlag()
		{
			return this.flag;
		}

		/**
		 * 获取tag  item的数目
		 * @return tag  item的数目
		 */
		public int getItemCount()
		{
			return this.itemCount;
		}

		/**
		 * 获取tag item的长度
		 * @return tag item的长度
		 */
		public int getTagSize()
		{
			return this.tagSize;
		}

		/**
		 * 是否为有效的tag foot
		 * @return 是否为有效的tag foot true/false
		 */
		public Boolean isValid()
		{
			return this.valid;
		}

		/**
		 * 获取TagHeader表示的APE Tag的版本.
		 * @return 版本号
		 */
		public int getVersion()
		{
			return this.version;
		}
	}
}
