/*
 * Reports an ID3v1 title over the 30-character limit given to the base class.
 */
namespace FSLib.Media.TagInfo
{
	public class ID3v1TitleTooLongException : ID3FieldValueTooLongException
	{
		protected internal ID3v1TitleTooLongException(ID3v1Tag parent, string yearValue) : 
			base(parent, "Title", yearValue, 30, "character") 
		{
		}
	}
}
