/*
 * Converts a "TCON" frame between its raw text and a genre string plus cover and remix flags. On
 * read, the text is split at '\0' and each part becomes either a flag ("CR", "RX"), a genre number
 * looked up in GenreInfoCollection, a parenthesised list, or literal text; the names are joined
 * with ", " into _genre. Bad genre numbers are collected in Exceptions instead of being thrown. On
 * write, GetFrameBytes rebuilds Text from _genre and the flags before the base class serializes
 * it.
 */
using System;


namespace FSLib.Media.TagInfo
{
	public class ID3GenreFrame : ID3TextEncodingFrame
	{
		#region Constructors and Destructors

		/// <summary>
		/// An empty Text leaves _genre null and both flags false, so IsSet stays false.
		/// </summary>
		internal ID3GenreFrame(
           byte[] bytes) : base(bytes)
        {
			 //parse each part
			 if (Text != String.Empty)
			 {
				 string[] genreInfoItems = Text.Split('\0');

				 GetGenreInfo(genreInfoItems);
			 }
        }

		public ID3GenreFrame(
			TextEncodingTypes textEncodingType) : base(textEncodingType)
		{
		}

		/// <summary>
		/// Sets _genre and not Text; Text only picks the genre up when GetFrameBytes runs.
		/// </summary>
		public ID3GenreFrame(
			string genre) : base(0)
		{
			_genre = genre;
		}
		#endregion Constructors and Destructors
		#region Private Stuff //////////////////////////////////////////////

		private void GetFrameText()
		{
			string newText;

			// Builds the genre, then '\0', then "CR\0" and "RX\0" when set. For example, "Rock"
			// with IsCover true gives "Rock\0CR\0". A null _genre concatenates as empty, so the
			// text then starts with '\0'.
			newText = _genre + '\0';

			if (_isCover)
				newText += "CR" + '\0';

			if (_isRemix)
				newText += "RX" + '\0';

			Text = newText;
		}

		private void CombineGenre(string genre)
		{
			// For example, _genre "Rock" plus "Live" gives "Rock, Live"; the joined names are
			// later written back as one literal string, not as numbers.
			if (String.IsNullOrEmpty(_genre))
			{
				_genre = genre;
			}
			else
			{
				_genre = String.Format("{0}, {1}", _genre, genre);
			}
		}

		private void GetGenreInfo(string[] parts)
		{
			int intGenreId;
			byte genreIndex;

			foreach (string text in parts)
			{
				// if the part is empty go to next part
				if (text == string.Empty)
				{
					continue;
				}
				else if (text == CR)
				{
					_isCover = true;
				}
				else if (text == RX)
				{
					_isRemix = true;
				}
				else // get the id3v1.1 Genre type
				{
					// Any part that isn't a whole number becomes -1. A literal "-1" also ends up
					// on the -1 path and, since it has no "(", is added as the text "-1".
					if (!Int32.TryParse(text, out intGenreId))
					{
						intGenreId = -1;
					}

					if (intGenreId != -1)
					{
						try
						{
							// The cast is checked, so a number over 255 is reported as an invalid
							// genre instead of wrapping to another one.
							genreIndex = checked((byte)intGenreId);

							if (GenreInfoCollection.IsValidGenre(genreIndex))
							{
								CombineGenre(GenreInfoCollection.GetGenreName(genreIndex));
							}
							else
							{
								Exceptions.Add(
									new ID3InvalidGenreException(this, genreIndex));
							}
						}
						catch (OverflowException)
						{
							// Negative numbers such as "-5" land here too, because the checked
							// cast rejects them as well; the exception carries the original text.
							Exceptions.Add(
								new ID3InvalidGenreException(this, text));
						}
					}
					else if (text.StartsWith("("))
					{
						// Splits on both parentheses; an index adds its genre's name and other
						// pieces are added as they are, so "(17)Live" adds "Rock" and "Live".
						string[] possibleGenreIndexes = text.Split(
							presetGenreIndexTag,
							StringSplitOptions.RemoveEmptyEntries);

						foreach (string item in possibleGenreIndexes)
						{
							if (!Int32.TryParse(item, out intGenreId))
							{
								// Non-numeric pieces are kept literally, so "(RX)" becomes the
								// genre text "RX" rather than setting IsRemix.
								CombineGenre(item);
							}
							else if (intGenreId >= 0 && intGenreId <= byte.MaxValue && GenreInfoCollection.IsValidGenre((byte)intGenreId))
							{
								// The range test runs before the cast, so 300 is reported below
								// instead of wrapping to 44.
								CombineGenre(GenreInfoCollection.GetGenreName((byte)intGenreId));
							}
							else
							{
								Exceptions.Add(
									new ID3InvalidGenreException(this, item));
							}
						}
					}
					else
					{
						CombineGenre(text);
					}
				}
			}
		}

		#endregion Private Stuff //////////////////////////////////////////////

		#region Internal Stuff //////////////////////////////////////////////

		internal override byte[] GetFrameBytes()
		{
			// Text must be rebuilt first; otherwise changes made through Genre, IsCover or IsRemix
			// would not reach the serialized bytes.
			GetFrameText();

			return base.GetFrameBytes();
		}

		#endregion Internal Stuff //////////////////////////////////////////////

		#region Public Stuff ///////////////////////////////////////////////

		public override string ToString()
		{
			return String.Format(
				"Genre: '{0}'; " +
					"Remix: {1}; " +
					"Cover: {2}; " +
					"Text Encoding: {3}",
				_genre,
				_isRemix,
				_isCover,
				TextEncodingType);
		}

		#region Public Properties ///////////////////////////////////////

        public override String FrameDescription
        {
            get { return "Genre or 'content type' of this track"; }
        }

        public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
			get { return "Genre"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Genre; }
        }

		public string Genre
		{
			get 
			{ 
				return _genre; 
			}
			set { _genre = value; }
		}

		public bool IsCover
		{
			get { return _isCover; }
			set { _isCover = value; }
		}

		public bool IsRemix
		{
			get { return _isRemix; }
			set { _isRemix = value; }
		}

        /// <summary>
        /// A null or empty _genre alone does not count as set.
        /// </summary>
        public override Boolean IsSet
        {
            get
            {
                return !String.IsNullOrEmpty(_genre) || _isCover || _isRemix;
            }
        }

		#endregion Public Properties ///////////////////////////////////////

		#endregion Public Stuff ///////////////////////////////////////////////

		#region Private Members ///////////////////////////////////////

		private const String FRAME_ID = "TCON";
		private const string CR = "CR";
		private const string RX = "RX";

		/// <summary>
		/// Holds decoded genre names, not the raw frame text; the two are synced only on read and
		/// in GetFrameBytes.
		/// </summary>
		private string _genre;
		private bool _isCover;
		private bool _isRemix;

		private char[] presetGenreIndexTag = new char[2] { '(', ')' };

		#endregion Private Members ///////////////////////////////////////


	}
}
