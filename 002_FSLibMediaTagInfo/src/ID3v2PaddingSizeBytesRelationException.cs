/*
 * Carries both padding sizes in a message stating that the minimum must not exceed the maximum.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3v2PaddingSizeBytesRelationException : UltraID3Exception
	{
		public ID3v2PaddingSizeBytesRelationException(
			int minPaddingSizeBytes,
			int maxPaddingSizeBytes)
			: base(
			String.Format(
			"The Minimum Padding Size ({0}) must be less than or equal to the Maximum Padding Size ({1}).",
			minPaddingSizeBytes,
			maxPaddingSizeBytes))
		{
		}
	}
}
