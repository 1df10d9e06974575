namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// The exception that is thrown when the unsupported relative volume adjustment format is specified.
    /// </summary>
    public class ID3v2UnsupportedRelativeVolumeAdjustmentFormatException : ID3v2InvalidFrameDataException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        protected internal ID3v2UnsupportedRelativeVolumeAdjustmentFormatException(ID3RelativeVolumeAdjustmentFrame parent)
            : base(parent) { }
    }
}
