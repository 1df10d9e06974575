/*
 * Describes the audio encryption frame, identified by AENC, by giving its fixed ID, name,
 * description and frame type; all content handling is left to the ID3UnableToDecodeYetFrame base.
 */
namespace FSLib.Media.TagInfo
{
    public class ID3AudioEncryptionFrame : ID3UnableToDecodeYetFrame
    {
        private const string FRAME_ID = "AENC";

        /// <summary>
        /// Built only from raw frame bytes, which go straight to the base constructor.
        /// </summary>
        internal ID3AudioEncryptionFrame(byte[] bytesArray)
            : base(bytesArray)
        {
        }

        #region ID3Frame implementation

        public override string FrameDescription
        {
            get { return "Audio encryption"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Audio Crypto"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.AudioEncryption; }
        }

        #endregion
    }
}
