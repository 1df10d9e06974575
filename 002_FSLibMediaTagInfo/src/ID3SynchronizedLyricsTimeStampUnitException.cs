/*
 * Reports an invalid timestamp unit value in a synchronized lyrics frame, naming
 * SynchronizedLyricsPositionUnits as the type the value should belong to.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3SynchronizedLyricsTimeStampUnitException : ID3FieldValueInvalidException
    {
		protected internal ID3SynchronizedLyricsTimeStampUnitException(ID3SynchronizedLyricsFrame parent, int value)
            : base(
				parent,
                "Synchronized Lyrics TimeStamp Unit",
                value,
                typeof(SynchronizedLyricsPositionUnits).Name)
        {
        }
    }
}
