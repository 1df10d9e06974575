/*
 * Builds an error-level exception for a picture frame whose image format is not recognized.
 */
namespace FSLib.Media.TagInfo
{
  public class ID3v2UnrecognizedPictureFormatException:ID3FieldException
  {
    protected internal ID3v2UnrecognizedPictureFormatException(ID3PictureFrame parent):base(parent,"The picture format is not recognized",ID3ExceptionLevels.Error)
    {
    }
  }
}
