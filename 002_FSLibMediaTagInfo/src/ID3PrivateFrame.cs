using System;
using System.Text;
using System.IO;

namespace FSLib.Media.TagInfo
{
    /// <summary>
    /// Public class, non-standard frame
    /// The Private frame is used to contain information from a software producer that 
    /// its program uses and does not fit into the other frames.  At the beginning of the frame
    /// there should be an identification string, <see cref="OwnerIdentifier">OwnerIdentifier</see>, with which the software 
    /// should identify itself, followed by the binary data.  There may be more than one private 
	/// frame in a tag, but only one with the same identification string.
    /// </summary>
    public class ID3PrivateFrame : ID3Frame
    {
        /// <summary>
        /// Private const string, the frame ID
        /// <para>Value: PRIV</para>
        /// </summary>
        private const string cFrameId = "PRIV";

        /// <summary>
        /// Private variable.
        /// String, Identifies the owner and how the data should be used.
        /// Description: <para Identifies the owner of the frame, and how the frame should be used.  The
        /// owner identifier is a URL containing an email address, or a link to a location
		/// where an email address can be found, that belongs to the organisation
		/// responsible for this specific frame.  Questions regarding the frame should be
		/// addressed to the email address specified. The URL, or owner identifier, should be 
		/// followed by a status byte that is not used for now but should be set to 0x00.</para>
        /// </summary>
        private string _ownerIdentifier;

        /// <summary>
        /// Private variable.
        /// Private byte array, Private (binary) data.
        /// </summary>
        private byte[] _privateData;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ID3PrivateFrame() : base() { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bytes">The bytes of the existing frame</param>
        internal ID3PrivateFrame(byte[] bytes)
        {
            // The owner identifier runs up to the first separator byte; everything after that byte
            // is the private data, so the identifier itself can never contain the separator.
            int pos = Array.IndexOf(bytes, ID3Helper.ByteSpliter);
            // Without a separator the whole frame is the identifier and there is no data.
            if (pos < 0)
                pos = bytes.Length;
            // The identifier is read as ISO-8859-1, one byte per character, which matches how
            // GetFrameBytes writes it back.
            _ownerIdentifier = new string(ID3Helper.GetISOEncoding().GetChars(bytes, 0, pos));
            // The data starts one byte past the separator, skipping the separator itself.
            _privateData = pos < bytes.Length ? ID3Helper.BufferCopy(bytes, pos + 1) : new byte[0];
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ownerIdentifier">String, Identifies the owner and how the data should be used.</param>
        /// <param name="privateData">Private byte array, Private (binary) data.</param>
        public ID3PrivateFrame(string ownerIdentifier, byte[] privateData)
        {
            // Both values are stored as given; IsSet and ToString read the data length, so a null
            // array here fails there.
            _ownerIdentifier = ownerIdentifier;
            _privateData = privateData;
        }

        // Summary inherited
        internal override byte[] GetFrameBytes()
        {
            MemoryStream retVal = new MemoryStream();
            BinaryWriter w = new BinaryWriter(retVal);

            // The identifier is written in ISO-8859-1 whatever characters it holds, mirroring the
            // read side.
            byte[] ownerIdBytes = ID3Helper.GetISOEncoding().GetBytes(_ownerIdentifier);

            w.Write(ownerIdBytes);
            // The separator must sit between identifier and data, because the reading constructor
            // splits on its first occurrence.
            w.Write(ID3Helper.ByteSpliter);
            w.Write(_privateData);
            w = null;

            return retVal.ToArray();
        }

        /// <summary>
        /// Public method, overwrites the base <see cref="ID3Frame.ToString">ToString</see> method
        /// Empty strings are omitted.
        /// Format: Should only be used for debugging.
        /// </summary>
        /// <returns>The formatted string representation of the frame</returns>
        public override string ToString()
        {
            return string.Format("Owner Identifier: '{0}'; Length of Private Data: {1}",
                this._ownerIdentifier, this._privateData.Length
                );
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override string FrameDescription
        {
            get { return "Private binary data"; }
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
            get { return "Private"; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override FrameTypes FrameType
        {
            get { return FrameTypes.Private; }
        }

        /// <summary>
        /// Overrides the property of the base frame.
        /// </summary>
        public override bool IsSet
        {
            // A frame counts as set only when it has both a non-empty identifier and at least one
            // byte of data.
            get { return (!string.IsNullOrEmpty(this._ownerIdentifier) && this._privateData != null && this._privateData.Length > 0); }
        }

        /// <summary>
        /// Public property, String, identifies the owner of the frame, and how the frame should be used.
        /// </summary>
        public string OwnerIdentifier
        {
            get { return _ownerIdentifier; }
            set { _ownerIdentifier = value; }
        }

        /// <summary>
        /// Public property, byte array, the private binary data.
        /// </summary>
        public byte[] PrivateData
        {
            get { return _privateData; }
            set { _privateData = value; }
        }
    }
}
