/*
 * Raised with a fixed message when a read-only audio file would be updated.
 */
namespace FSLib.Media.TagInfo
{
	public class ID3ReadOnlyFileException : ID3FileException
	{
		protected internal ID3ReadOnlyFileException()
			: base("The audio file is read-only and cannot be updated.")
		{
		}
	}
}
