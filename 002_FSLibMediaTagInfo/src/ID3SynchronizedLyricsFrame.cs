using System;
using System.Text;
using System.IO;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class, textual frame
    /// This frame is used for synchronised lyrics.
    /// The Timestamp format value determines the action required for
    /// the TimeStamp data.  If the value is 1 then the units used should be MPEG frames.  If the value is 
    /// 2 milliseconds should be used.
    /// The Content Type value provides a indication as to what the synchronized lyrics are displaying.
    /// </summary>
    public class ID3SynchronizedLyricsFrame : ID3Frame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: SYLT</para>
        /// </summary>
        private const string cFrameId = "SYLT";
        /// <summary>
        /// Private field.
        /// <see cref="TextEncodingTypes">TextEncodingTypes</see> that this frame is stored in.
        /// </summary>
        private TextEncodingTypes encoding;
        /// <summary>
        /// Private char array, private field.
        /// Three characters, ISO-8859-1, Describes the language
        /// </summary>
        private char[] charSpliter = new char[3];
        /// <summary>
        /// Private field.
        /// Describes the format of the TimeStamp Format
        ///Description: <para 1 = MPEG-frames, 2 = Milliseconds</para>
        /// </summary>
        private SynchronizedLyricsPositionUnits _positionUnits = SynchronizedLyricsPositionUnits.Milliseconds;
        /// <summary>
        /// Private field.
        /// Describes what the synchronized lyrics are: 1 = lyrics, 2 = text transcription.
        /// </summary>
        private SynchronizedLyricsContentTypes _contentType = SynchronizedLyricsContentTypes.Lyrics;
        /// <summary>
        /// Private string, private field.
        /// Identifies the synchronized lyrics or text.
        ///Description: <para Content descriptordescribing the Text, ISO-8859-1 or UTF-16 according to the 
        /// Text encoding method.</para>
        /// </summary>
        private string _textDescription = String.Empty;
        /// <summary>
        /// Private field.
        /// The Lyrics/Text list.
        /// </summary>
        private SynchronizedLyricCollection lyricsList;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ID3SynchronizedLyricsFrame()
        {
            this.lyricsList = new SynchronizedLyricCollection(this);
            this.encoding = TextEncodingTypes.ISO88591;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textEncodingType">Defines how this frame's text should be encoded</param>
        public ID3SynchronizedLyricsFrame(TextEncodingTypes textEncodingType)
        {
            // The language buffer starts at the shared empty-language value, which the Language
            // getter reads as empty.
            this.charSpliter = ID3Helper.CharSpliter;
            this.lyricsList = new SynchronizedLyricCollection(this);
            this.encoding = textEncodingType;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3SynchronizedLyricsFrame(byte[] bytes)
        {
            this.charSpliter = ID3Helper.CharSpliter;
            this.lyricsList = new SynchronizedLyricCollection(this);

            try
            {
                // Frame layout: encoding byte, 3 language bytes, unit byte, content type byte,
                // then the description and the lyric entries.
                this.TextEncodingType = (TextEncodingTypes)bytes[0];
                char[] language = ID3Helper.GetISOEncoding().GetChars(bytes, 1, 3);
                try
                {
                    this.Language = ID3Helper.GetID3FrameString(this, language);
                }
                catch (ID3v2InvalidLanguageCodeFrameException ex)
                {
                    // A bad language code is recorded and reading carries on with the remaining
                    // fields.
                    this.Exceptions.Add(ex);
                }
                this.PositionUnit = (SynchronizedLyricsPositionUnits)bytes[4];
                this.ContentType = (SynchronizedLyricsContentTypes)bytes[5];
                // The description starts at byte 6 and ends at the terminator matching the
                // encoding, one byte or two.
                int lyricsIndex = ID3Helper.FindTextEndIndex(bytes, 6, this.encoding);
                this._textDescription = ID3Helper.GetID3FrameString(this, bytes, 6, lyricsIndex - 6, this.TextEncodingType);
                // The lyric entries start just past the description terminator.
                this.lyricsList = this.GetLyricsList(bytes, lyricsIndex + ID3Helper.GetEncodingSpliterLength(this.TextEncodingType));
            }
            catch (ID3TagException ex)
            {
                // Any tag error stops parsing; the fields read so far are kept and the error is
                // recorded on the frame.
                this.Exceptions.Add(ex);
            }
        }

        /// <summary>
        /// Private method, gets the <see cref="SynchronizedLyricCollection">SynchronizedLyricCollection</see> bytes.
        /// </summary>
        /// <param name="bytes">Bytes to search</param>
        /// <param name="startIndex">Int, the starting pointer</param>
        private SynchronizedLyricCollection GetLyricsList(byte[] bytes, int startIndex)
        {
            int divider;
            string text;
            int position;
            switch (TextEncodingType)
            {
                case TextEncodingTypes.ISO88591:
                    SynchronizedLyricCollection retVal1 = new SynchronizedLyricCollection(this);
                    do
                    {
                        // Each ISO-8859-1 entry is text, a single zero terminator, then a 4-byte
                        // timestamp, so the next entry starts 5 bytes past the terminator.
                        divider = Array.IndexOf(bytes, ID3Helper.ByteSpliter, startIndex);
                        if (divider > -1)
                        {
                            text = ID3Helper.GetISOEncoding().GetString(bytes, startIndex, divider - startIndex);
                            position = ID3Helper.GetByteValue(ID3Helper.BufferCopy(bytes, divider + 1, 4));
                            startIndex = divider + 5;
                            retVal1.Add(text, position);
                        }
                    }
                    while (divider > -1);
                    return retVal1;

                case TextEncodingTypes.Unicode:
                    SynchronizedLyricCollection retVal2 = new SynchronizedLyricCollection(this);
                    do
                    {
                        // UTF-16 entries end in a 2-byte terminator, so the timestamp starts 2
                        // bytes past it and the next entry 6 bytes past it.
                        divider = ID3Helper.FindUnicodeTextEndIndex(bytes, startIndex);
                        if (divider > -1)
                        {
                            text = ID3Helper.GetID3FrameString(this, bytes, startIndex, (divider - startIndex));
                            position = ID3Helper.GetByteValue(ID3Helper.BufferCopy(bytes, divider + 2, 4));
                            startIndex = divider + 6;
                            retVal2.Add(text, position);

                        }
                    }
                    while (divider > -1);
                    return retVal2;
                // Any other encoding yields an empty list instead of an error.
                default:
                    return new SynchronizedLyricCollection(this);
            }

        }

        // Summary inherited
        internal override byte[] GetFrameBytes()
        {
            MemoryStream retVal = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(retVal);

            // Get the text bytes
            string language = ID3Helper.GetSubString0to3(this.Language);
            byte[] langBytes = ID3Helper.GetISOEncoding().GetBytes(language);
            byte[] descBytes = ID3Helper.GetID3FrameStringBytes(this, _textDescription, TextEncodingType);

            writer.Write((byte)TextEncodingType);
            writer.Write(langBytes);
            writer.Write((byte)_positionUnits);
            writer.Write((byte)_contentType);
            writer.Write(descBytes);
            // Entries are sorted before writing, so they go out in sorted order whatever order
            // they were added in.
            this.lyricsList.Sort();
            foreach (SynchronizedLyric lyric in this.lyricsList)
            {
                // Unset entries are left out, so they are lost when the frame is written and read
                // back.
                if (lyric.IsSet)
                {
                    byte[] lyricBytes = ID3Helper.GetID3FrameStringBytes(this, lyric.Lyric, this.encoding);
                    byte[] timeStampBytes = ID3Helper.GetIntBytes(lyric.Position.Value);
                    writer.Write(lyricBytes);
                    writer.Write(timeStampBytes);
                }
            }


            writer.Close();
            writer = null;

            return retVal.ToArray();
        }

        /// <summary>
        /// Public method, overwrites the base ToString method
        /// </summary>
        /// <returns>The formatted string representation of the frame</returns>
        public override string ToString()
        {
            return string.Format("Description: '{0}'; TimeStamp Format: '{1}'; Content Type: '{2}'; Lyrics Markers: {3}; Language: '{4}'; Text Encoding: {5}", this._textDescription, this._positionUnits.ToString(), this._contentType.ToString(), this.lyricsList.Count, this.Language, this.encoding);
        }

        /// <summary>
        /// Public property, SynchronizedLyricsContentTypes,
        /// Describes what the synchronized lyrics are: 1 = lyrics, 2 = text transcription.
        /// </summary>
        public SynchronizedLyricsContentTypes ContentType
        {
            get { return _contentType; }
            set { _contentType = value; }
        }

        /// <summary>
        /// Public property, String,
        /// Identifies the synchronized lyrics or text.
        ///Description: <para Content descriptordescribing the Text, ISO-8859-1 or UTF-16 according to the 
        /// Text encoding method.</para>
        /// </summary>
        public string Description
        {
            get { return _textDescription; }
            set { _textDescription = value; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            get { return "Synchronized lyric/text"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameID
        {
            get { return cFrameId; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameName
        {
            get { return "Synced Lyrics"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            get { return FrameTypes.SynchronizedLyrics; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override bool IsSet
        {
            // A frame with a description but no lyric entries counts as not set.
            get { return (this.lyricsList.Count > 0); }
        }

        /// <summary>
        /// Public property, The 3 letter language.
        /// </summary>
        public string Language
        {
            get
            {
                // The shared empty-language value reads as an empty string; trailing zero
                // characters are trimmed otherwise.
                if (new string(charSpliter) != new string(ID3Helper.CharSpliter))
                {
                    return (new string(charSpliter)).Trim('\0');
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                // Only three characters or an empty string are accepted; an empty string resets to
                // the empty-language value.
                if (value.Length == 3)
                {
                    charSpliter = value.ToCharArray(0, 3);
                }
                else if (value != String.Empty)
                {
                    throw new ID3v2InvalidLanguageCodeFrameException(this, value);
                }
                else
                {
                    charSpliter = ID3Helper.CharSpliter;
                }
            }
        }

        /// <summary>
        /// Public property, SynchronizedLyricsPositionUnits,
        /// Describes the format of the TimeStamp Format
        ///Description: <para 1 = MPEG-frames, 2 = Milliseconds</para>
        /// </summary>
        public SynchronizedLyricsPositionUnits PositionUnit
        {
            get { return _positionUnits; }
            set
            {
                // Units outside the defined values are refused here, so a bad byte in a read frame
                // is caught by the constructor's handler.
                if (!Enum.IsDefined(typeof(SynchronizedLyricsPositionUnits), value))
                {
                    throw new ID3SynchronizedLyricsTimeStampUnitException(this, (byte)value);
                }
                else
                {
                    _positionUnits = value;
                }
            }
        }

        /// <summary>
        /// Public property, SynchronizedLyricCollection, 
        /// The Lyrics/Text list
        /// </summary>
        public SynchronizedLyricCollection SynchronizedLyrics
        {
            get { return lyricsList; }
            set { lyricsList = value; }
        }

        /// <summary>
        /// Public property, TextEncodings, Text encoding defines how the text fields are encoded
        /// <para>0 = ISO-8859-1 - Strings are stored as 8 bit values, 1 byte per character</para>
        /// <para>1 = UTF-16 - Strings are stored as 16 bit values, 2 bytes per character</para>
        /// </summary>
        public TextEncodingTypes TextEncodingType
        {
            get { return encoding; }
            // Only the stored value changes; entries are encoded with it the next time the frame
            // is written.
            set { encoding = value; }
        }
    }
}
