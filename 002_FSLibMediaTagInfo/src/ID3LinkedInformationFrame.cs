namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class that is unable to decode yet
    /// </summary>
    public class ID3LinkedInformationFrame : ID3UnableToDecodeYetFrame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: LINK</para>
        /// </summary>
        private const string cFrameId = "LINK";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3LinkedInformationFrame(byte[] bytes)
            : base(bytes) { }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            // This frame keeps its bytes undecoded; only the names and type below describe it.
            get { return "Linked information"; }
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
            get { return "Linked Information"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            // The frame type is what distinguishes this frame from other undecoded frames sharing
            // the same base.
            get { return FrameTypes.LinkedInformation; }
        }
    }
}
