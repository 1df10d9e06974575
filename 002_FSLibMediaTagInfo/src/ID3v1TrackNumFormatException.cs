/*
 * Reports an invalid track number, passing the base the field name "Track Count", the value and
 * the expected format.
 */
namespace FSLib.Media.TagInfo
{
  public class ID3v1TrackNumFormatException:ID3FieldValueFormatException
  {
    private  const string m_formatText="Eather blank or a whole number between 1 and 255.";

    protected internal ID3v1TrackNumFormatException(ID3v1Tag parent,short trackNum):base(parent,"Track Count",trackNum.ToString(),m_formatText)
    {
    }
  }
}
