/*
 * Reports track number text that fails format validation, from either an ID3v2 track number frame
 * or an ID3v1 tag, using one shared message.
 */
namespace FSLib.Media.TagInfo
{
	public class ID3TrackNumFormatException : ID3FieldValueFormatException
	{
		protected internal ID3TrackNumFormatException(
			ID3TrackNumFrame parent, string trackNumText)
			: base(
			(ID3Frame)parent,
			"Track Number",
			trackNumText,
			FormatValidationMessage)
		{
		}

		protected internal ID3TrackNumFormatException(
			ID3v1Tag parent, string trackNumText)
			: base(
			parent,
			"Track Number",
			trackNumText,
			FormatValidationMessage)
		{
		}

		private const string FormatValidationMessage = "Either blank or a number between 1 and 32,767";
	}
}
