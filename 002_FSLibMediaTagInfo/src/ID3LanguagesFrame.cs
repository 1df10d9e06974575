/*
 * Models the languages text frame, TLAN, on top of ID3TextEncodingFrame; Languages is another name
 * for the inherited Text, and the class adds its fixed ID, labels and frame type.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3LanguagesFrame : ID3TextEncodingFrame
    {
        private const string FRAME_ID = "TLAN";

        public ID3LanguagesFrame(TextEncodingTypes textEncodingType)
            : base(textEncodingType)
        {
        }

        /// <summary>
        /// Passes encoding code 0 to the base, so this constructor fixes the encoding instead of
        /// letting the caller choose it.
        /// </summary>
        public ID3LanguagesFrame(string languages)
            : base(0)
        {
            Text = languages;
        }

        internal ID3LanguagesFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame implementation

        public override string FrameDescription
        {
            get { return "Language(s) spoken or sung in audio"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Language(s)"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Languages; }
        }

        #endregion

        /// <summary>
        /// Reads and writes Text directly, so a change made through either property shows in the
        /// other.
        /// </summary>
        public string Languages
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
