/*
 * Describes the official internet radio station web-address frame, WORS, whose content is one
 * address held in the Text of its ID3WebAddressFrame base; the class adds only its fixed ID,
 * labels and frame type.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3OfficialInternetRadioStationWebAddressFrame : ID3WebAddressFrame
    {
        private const string FRAME_ID = "WORS";

        public ID3OfficialInternetRadioStationWebAddressFrame()
        {
        }

        /// <summary>
        /// Stores the address in the inherited Text property.
        /// </summary>
        public ID3OfficialInternetRadioStationWebAddressFrame(string webAddress)
        {
            Text = webAddress;
        }

        /// <summary>
        /// Used when reading a tag; the raw frame bytes are handed unchanged to the base
        /// constructor.
        /// </summary>
        internal ID3OfficialInternetRadioStationWebAddressFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame base implementation

        public override string FrameDescription
        {
            get { return "Official web page of internet radio station"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Radio Page Web Page"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.OfficialInternetRadioStationWebAddress; }
        }

        #endregion
    }
}
