/*
 * Describes the payment web-address frame, WPAY, whose content is one address held in the Text of
 * its ID3WebAddressFrame base; the class adds only its fixed ID, labels and frame type.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3PaymentWebAddressFrame : ID3WebAddressFrame
    {
        private const string FRAME_ID = "WPAY";

        public ID3PaymentWebAddressFrame()
        {
        }

        /// <summary>
        /// Stores the address in the inherited Text property.
        /// </summary>
        public ID3PaymentWebAddressFrame(string webAddress)
        {
            Text = webAddress;
        }

        /// <summary>
        /// Used when reading a tag; the raw bytes go unchanged to the base constructor.
        /// </summary>
        internal ID3PaymentWebAddressFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame implementation

        public override string FrameDescription
        {
            get { return "Web address for payment of this track"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Payment Web Address"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.PaymentWebAddress; }
        }

        #endregion
    }
}
