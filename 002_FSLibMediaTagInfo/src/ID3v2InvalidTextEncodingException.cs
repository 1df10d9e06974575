namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// Indicates that the text encodeding method stored is invalid.
    /// </summary>
    public class ID3v2InvalidTextEncodingException : ID3FieldException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textEncodingType"><see cref="TextEncodingTypes">TextEncodingTypes</see> that caused the error</param>
        protected internal ID3v2InvalidTextEncodingException(ID3Frame parent, TextEncodingTypes textEncodingType)
            : base(parent,string.Format(@"The text encoding method number {0} is not valid.  The text field values may not be accurate.", textEncodingType), 
               ID3ExceptionLevels.Warning)
        { }
    }
}
