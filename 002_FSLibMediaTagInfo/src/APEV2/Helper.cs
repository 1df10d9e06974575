/*
 * Converts between 32-bit integers and byte arrays with BitConverter, reading from index 0 in the
 * machine's own byte order.
 */
using System;

namespace FSLib.Media.TagInfo.APEV2
{
	public static class Helper
	{
		internal static int GetByteValue(byte[] bytes)
		{
			return BitConverter.ToInt32(bytes, 0);
		}

		internal static uint GetByteValueUInt(byte[] bytes)
		{
			return BitConverter.ToUInt32(bytes, 0);
		}

		internal static byte[] GetValueBytes(int value)
		{
			return BitConverter.GetBytes(value);
		}

	}
}
