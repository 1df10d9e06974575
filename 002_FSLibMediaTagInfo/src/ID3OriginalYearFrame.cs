/*
 * Models the original release year text frame, TORY, on top of ID3TextEncodingFrame; OriginalYear
 * is another name for the inherited Text, and the class adds its fixed ID, labels and frame type.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3OriginalYearFrame : ID3TextEncodingFrame
    {
        private const string FRAME_ID = "TORY";

        /// <summary>
        /// Both public constructors pass encoding code 0 to the base, so the caller cannot choose
        /// the encoding here.
        /// </summary>
        public ID3OriginalYearFrame()
            : base(0)
        {
        }

        public ID3OriginalYearFrame(string originalYear)
            : base(0)
        {
            Text = originalYear;
        }

        internal ID3OriginalYearFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame base implementation

        public override string FrameDescription
        {
            get { return "Original release year"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Original Year"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.OriginalYear; }
        }

        #endregion

        /// <summary>
        /// Reads and writes Text directly, with no check that the value looks like a year.
        /// </summary>
        public string OriginalYear
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
