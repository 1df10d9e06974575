using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// Exception is thrown when the end of the file is reached without finding the MPEG header.
    /// </summary>
    public class MPEGInfoNotFoundException : MPEGInfoException
    {

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="parent">The MPEGFrameInfo that caused the to be created.</param>
        protected internal MPEGInfoNotFoundException(MPEGFrameInfo parent) : base(parent, "The end of the file was reached before the MPEG header could be found.") { }
    }
}
