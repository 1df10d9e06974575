namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class that is unable to decode yet.
    /// </summary>
    public class ID3EventTimingCodesFrame : ID3UnableToDecodeYetFrame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: ETCO</para>
        /// </summary>
        private const string cFrameId = "ETCO";

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3EventTimingCodesFrame(byte[] bytes)
            : base(bytes) { }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            // This frame keeps its bytes undecoded; only the names and type below describe it.
            get { return "Event timing codes"; }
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
            get { return "Event Timing"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            // The frame type is what distinguishes this frame from other undecoded frames sharing
            // the same base.
            get { return FrameTypes.EventTimingCodes; }
        }
    }
}
