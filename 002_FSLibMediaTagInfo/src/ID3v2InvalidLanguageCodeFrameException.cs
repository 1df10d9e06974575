/*
 * Builds a warning-level error for an invalid language code, writing each null character as
 * {NullChar} so that it shows in the message.
 */
using System;
namespace FSLib.Media.TagInfo
{
  public class ID3v2InvalidLanguageCodeFrameException:ID3FieldException
  {
    protected internal ID3v2InvalidLanguageCodeFrameException(ID3Frame parent,string languageCode):base(parent,string.Format("The language code '{0}' is not valid.  It must be either blank or three lowercase letters.",languageCode.Replace("\0","{NullChar}")),ID3ExceptionLevels.Warning)
    {

    }
  }
}
