/*
 * Error-level exception naming a FrameTypes value that the library cannot yet create as a frame.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3v2CreateFrameActionNotSupportedException : ID3v2FrameException
	{
		protected internal ID3v2CreateFrameActionNotSupportedException(
			FrameTypes frameType)
			: base(String.Format("UltraID3Lib does not support creation of the '{0}' Frame...yet.", frameType),
			ID3ExceptionLevels.Error)
		{
		}
	}
}
