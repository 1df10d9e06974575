/*
 * Wraps a failure in a named operation, copying only the inner exception's message into this
 * exception's message.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3UnexpectedException : UltraID3Exception
	{
		public ID3UnexpectedException(
			string operationName, Exception innerException)
			: base(
			String.Format(
			"An unexpected exception occurred the UltraID3Lib '{0}' operation: {1}.",
			operationName,
			innerException.Message))
		{
		}
	}
}
