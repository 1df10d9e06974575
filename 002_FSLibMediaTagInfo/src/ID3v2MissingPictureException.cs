namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// The exception that is thrown when a picture does not have any picture data.
    /// </summary>
    public class ID3v2MissingPictureException : ID3FieldException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        protected internal ID3v2MissingPictureException(ID3PictureFrame parent)
            : base(parent, "The picture data is empty", ID3ExceptionLevels.Warning) { }
    }
}
