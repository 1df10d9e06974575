using System;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class, textual frame
    /// The 'Recording dates' frame is a intended to be used as complement to 
    /// the <see cref="ID3OfficialYearRecordedFrame">ID3OfficialYearRecordedFrame </see>class.
    /// </summary>
    public class ID3RecordingDatesFrame : ID3TextEncodingFrame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: TRDA</para>
        /// </summary>
        private const string cFrameId = "TRDA";

        /// <summary>
        /// Constructor.
        /// </summary>
        public ID3RecordingDatesFrame()
            :base(TextEncodingTypes.ISO88591) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3RecordingDatesFrame(byte[] bytes)
            :base(bytes) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="recordingDates">The dates that the sound was recorded</param>
        public ID3RecordingDatesFrame(string recordingDates)
            : base(TextEncodingTypes.ISO88591)
        {
            // The dates are stored as given; the semicolon-separated format is not checked.
            this.Text = recordingDates;
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            get { return "Recording dates"; }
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
            get { return "Recording Dates"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            // The frame type value ties this class to the TRDA identifier.
            get { return FrameTypes.RecordingDates; }
        }

        /// <summary>
        /// Public property, String,
        /// String with dates and times for the recording(s), preferably in that order (separated by semi-colon).
        /// </summary>
        public string RecordingDates
        {
            // This property is another name for Text on the base frame.
            get { return this.Text; }
            set { this.Text = value; }
        }
    }
}
