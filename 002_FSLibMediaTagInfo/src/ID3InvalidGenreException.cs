using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public exception class.
    /// The exception that is thrown when a Genre number is invalid.
    /// </summary>
    public class ID3InvalidGenreException : ID3FieldException
    {
        /// <summary>
        /// Private variable.
        /// Field containing the invalid number.
        /// </summary>
        private string _genreNum;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        /// <param name="genreNum">Byte, the number of the Genre</param>
        protected internal ID3InvalidGenreException(ID3GenreFrame parent, byte genreNum)
            : base(parent, GetMessage(genreNum.ToString()), ID3ExceptionLevels.Warning) 
        {
            // The number is kept as text so that the byte and string constructors expose the same
            // GenreNum type.
            _genreNum = genreNum.ToString();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Frame to use as the exception's parent</param>
        /// <param name="genreNum">String, the number of the Genre</param>
        protected internal ID3InvalidGenreException(ID3GenreFrame parent, string genreNum)
            : base(parent, GetMessage(genreNum), ID3ExceptionLevels.Warning) 
        {
            // A string form is accepted as well, for genre values that are not a single byte.
            _genreNum = genreNum;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">The Tag to use as the exception's parent</param>
        /// <param name="genreNum">Byte, the number of the Genre</param>
        protected internal ID3InvalidGenreException(ID3v1Tag parent, byte genreNum)
            : base(parent, GetMessage(genreNum.ToString()), ID3ExceptionLevels.Warning)
        {
            _genreNum = genreNum.ToString();
        }

        /// <summary>
        /// Private method, gets the message based on the invalid number.
        /// </summary>
        /// <param name="value">Number to use as the invalid number</param>
        /// <returns>String, message</returns>
        private static string GetMessage(string value)
        {
            // Example: a genre number of 200 gives "Invalid Genre number: 200.".
            return string.Format(@"Invalid Genre number: {0}.", value);
        }

        /// <summary>
        /// Public readonly property, String, the number of the Genre causing the exception.
        /// </summary>
        public string GenreNum
        {
            // Holds the value exactly as it was passed to the constructor.
            get { return _genreNum; }
        }
    }
}
