namespace FSLib.Media.TagInfo
{
    public class ID3CopyrightInformationWebAddressFrame : ID3WebAddressFrame
    {
        private const string FRAME_ID = "WCOP";

        public ID3CopyrightInformationWebAddressFrame()
        {
        }

        /// <summary>
        /// Stores the address in the inherited Text property.
        /// </summary>
        public ID3CopyrightInformationWebAddressFrame(string webAddress)
        {
            Text = webAddress;
        }

        /// <summary>
        /// Used when reading a tag; the raw frame bytes are handed unchanged to the base
        /// constructor.
        /// </summary>
        internal ID3CopyrightInformationWebAddressFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame implementation

        public override string FrameDescription
        {
            get { return "Web address of copyright/legal infromation"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Copyright Web Address"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.CopyrightInformationWebAddress; }
        }

        #endregion
    }
}
