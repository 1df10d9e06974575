/*
 * Error-level exception naming a frame type whose encrypted content cannot be decoded.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3v2FrameEncryptedException : ID3v2FrameException
	{
		protected internal ID3v2FrameEncryptedException(FrameTypes frameType)
			: base(String.Format("The '{0}' Frame is encrypted and cannot be decoded.",
			frameType),
				ID3ExceptionLevels.Error)
		{
		}
	}
}
