/*
 * Reports a composer name that contains a forward slash, passing the frame, field name, value and
 * fixed rule to the base class.
 */
namespace FSLib.Media.TagInfo
{
	public class ID3v2ComposerNameFormatException : ID3FieldValueFormatException
	{
		private const string FormatValidationMessage = "Must not contain a forward slash";

		protected internal ID3v2ComposerNameFormatException(ID3ComposersFrame parent,
			string composerName)
			: base((ID3Frame)parent, 
			"Composer Name",
				composerName, FormatValidationMessage)
		{
		}
	}
}
