using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class, textual frame
    /// The 'Copyright message' frame, which must begin with a year and a space character (making five characters), 
	/// is intended for the copyright holder of the original sound, not the audio file itself. 
	/// The absence of this frame means that the sound is copyrighted by the respective artist
	/// through a national copyright.
    /// Format: Year + Space character + Message
    /// </summary>
    public class ID3CopyrightMessageFrame : ID3TextEncodingFrame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: TCOP</para>
        /// </summary>
        private const string cFrameId = "TCOP";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3CopyrightMessageFrame(byte[] bytes)
            : base(bytes) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="textEncodingType">Defines how this frame's text should be encoded</param>
        public ID3CopyrightMessageFrame(TextEncodingTypes textEncodingType)
            : base(textEncodingType) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="copyrightMessage">Year + Space character + Message</param>
        public ID3CopyrightMessageFrame(string copyrightMessage)
            : base(TextEncodingTypes.ISO88591)
        {
            // The text is stored as given; the year-and-space prefix is not checked here.
            this.Text = copyrightMessage;
        }

        /// <summary>
        /// Public property, String, the copyright message
        /// Format: Year + Space character + Message
        /// </summary>
        public string CopyrightMessage
        {
            // This property is another name for Text; reading and writing go through the base text
            // frame.
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            get { return "Copyright message"; }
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
            get { return "Copyright Message"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            // The frame type value ties this class to the TCOP identifier.
            get { return FrameTypes.CopyrightMessage; }
        }
    }
}
