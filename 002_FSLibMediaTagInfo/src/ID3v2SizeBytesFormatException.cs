using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// The exception that is thrown when a Size Bytes field is empty when an attempt is made to write the tag.
    /// </summary>
    public class ID3v2SizeBytesFormatException : ID3FieldValueFormatException
    {
        /// <summary>
        /// Private const string.
        /// Value similar to "Whole number"
        /// </summary>
        private const string numFormat = @"Whole number";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        /// <param name="sizeBytes">Long, the invalid Size Bytes</param>
        protected internal ID3v2SizeBytesFormatException(ID3SizeBytesFrame parent, long sizeBytes)
            : base(parent, "Size (Bytes)", sizeBytes.ToString(), numFormat) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        /// <param name="sizeBytesText">String, the invalid Size Bytes</param>
        protected internal ID3v2SizeBytesFormatException(ID3SizeBytesFrame parent, string sizeBytesText)
            : base(parent, "Size (Bytes)", sizeBytesText, numFormat) { }
    }
}
