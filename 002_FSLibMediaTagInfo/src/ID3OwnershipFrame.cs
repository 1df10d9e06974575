namespace FSLib.Media.TagInfo
{

	/// <summary>An ownership frame.</summary>
	/// <remarks>This class represents a "OWNE" id3 frame.</remarks>
	public class ID3OwnershipFrame : ID3UnableToDecodeYetFrame
	{

		/// <summary>
		/// The frame's contents are not interpreted; the base class keeps the raw bytes.
		/// </summary>
		private const string OWNEframeID = "OWNE";


		/// <summary>Creates a new ID3OwnershipFrame with a pointer to the raw bytes.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		internal ID3OwnershipFrame(byte[] value) : base(value)
		{
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Ownership frame"; }
		}


		/// <summary>See MetaDataFrame.FrameID.</summary>
		public override string FrameID
		{
			get { return OWNEframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Ownership"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.Ownership; }
		}
	}
}
