using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class.
    /// Multi exception containter exception.
    /// </summary>
    public class MultiExceptionException : UltraID3Exception
    {
        /// <summary>
        /// Private const string.
        /// Default ToString message.
        /// </summary>
        private const string toStringMsg = "One or more exceptions have occured";

        /// <summary>
        /// Private field.
        /// ID3ExceptionCollection of all exceptions in the tag
        /// </summary>
        private ID3ExceptionCollection exceptions;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MultiExceptionException()
            : base(toStringMsg)
        {
            this.exceptions = new ID3ExceptionCollection();
        }

        /// <summary>
        /// Constructor.
        /// Sets the list of exceptions.
        /// </summary>
        public MultiExceptionException(ID3ExceptionCollection exceptions)
            : base(toStringMsg)
        {
            this.exceptions = new ID3ExceptionCollection();
            // The collection created on the line above is replaced at once by the argument, which
            // may be null.
            this.exceptions = exceptions;
        }

        /// <summary>
        /// Returns a string value of this exception.
        /// </summary>
        /// <returns>String, the message that describes this exception</returns>
        public override string ToString()
        {
            // Throws if the collection has been set to null.
            return string.Format(@"There are {0} exceptions.", this.exceptions.Count);
        }

        /// <summary>
        /// Public property, ID3ExceptionCollection, The list of exceptions.
        /// </summary>
        public ID3ExceptionCollection Exceptions
        {
            get { return exceptions; }
            set { exceptions = value; }
        }

        /// <summary>
        /// Gets the message indicating the number of errors in this exception.
        /// </summary>
        public override string Message
        {
            get
            {
                // The message is built from the current count each time, not the text given to the
                // base class.
                return string.Format(@"There are {0} exceptions.", exceptions.Count);
            }
        }
    }
}
