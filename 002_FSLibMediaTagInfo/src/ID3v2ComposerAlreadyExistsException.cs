using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// The exception that is thrown when an attempt is made to add a composer that already exists to the composer collection.
    /// </summary>
    public class ID3v2ComposerAlreadyExistsException : ID3FieldException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        /// <param name="composerName">String, Name of the composer</param>
        protected internal ID3v2ComposerAlreadyExistsException(ID3ComposersFrame parent, string composerName)
            : base(parent, string.Format(@"The Composer Name '{0}' already exists in the collection.", composerName), ID3ExceptionLevels.Error) { }
    }
}
