using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class, textual frame
    /// This frame is intended for the ISRC number, which identifies the sound recording uniquely 
	/// and is assigned by the publishing company. The 'xxx' field should be used as an 
	/// ISO-3166 two character country code, i.e. 'GB' for Great Britain. Letters 
	/// and numbers must be capitalised.
    /// Format: ISO-3166 two character country code + Letters and numbers
    /// </summary>
    public class ID3InternationalStandardRecordingCodeFrame : ID3TextEncodingFrame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: TSRC</para>
        /// </summary>
        private const string cFrameId = "TSRC";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ID3InternationalStandardRecordingCodeFrame()
            :base(TextEncodingTypes.ISO88591) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3InternationalStandardRecordingCodeFrame(byte[] bytes)
            :base(bytes) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="internationalStandardRecordingCode">ISO-3166 two character country code + Letters and numbers</param>
        public ID3InternationalStandardRecordingCodeFrame(string internationalStandardRecordingCode)
            : base(TextEncodingTypes.ISO88591)
        {
            // Assigning Text sends the code through the base text frame, stored in ISO-8859-1
            // unless the encoding is changed later.
            this.Text = internationalStandardRecordingCode;
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            get { return "International Standard Recording Code"; }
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
            get { return "ISR Code"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            // The frame type value ties this class to the TSRC identifier used when frames are
            // looked up.
            get { return FrameTypes.InternationalStandardRecordingCode; }
        }

        /// <summary>
        /// Public property, String, the International Standard Recording Code.
        /// ISO-3166 two character country code + Letters and numbers
        /// </summary>
        public string InternationalStandardRecordingCode
        {
            // This property is another name for Text; both read and write the same value.
            get { return Text; }
            set { this.Text = value; }
        }
    }
}
