/*
 * Warning-level field exception that the involved people frame records when a parsed person name
 * is blank.
 */
namespace FSLib.Media.TagInfo
{
	public class ID3v2InvolvedPersonNameMissingException : ID3FieldException
	{
		protected internal ID3v2InvolvedPersonNameMissingException(
			ID3InvolvedPeopleListFrame parent)
			: base((ID3Frame)parent,
				"The 'Person Name' cannot be blank.",
				ID3ExceptionLevels.Warning)
		{
		}
	}
}
