namespace FSLib.Media.TagInfo
{

	/// <summary>A non-standard id3 v2 frame.</summary>
	public class ID3NonStandardFrame : ID3Frame
	{

		private byte[] data;
		private string id;


		/// <summary>Creates a new instance of the ID3NonStandardFrame class.</summary>
		/// <param name="id">A string representing the id of this frame.</param>
		/// <param name="bytes">A byte array representing an ID3v2 frame.</param>
		internal ID3NonStandardFrame(string id, byte[] bytes)
		{
			// Both id and bytes are stored exactly as given; the array is not copied, so later
			// changes to it by the caller show up here.
			this.id = id;
			this.data = bytes;
			// Every instance records a non-standard-frame exception as soon as it is built, so
			// this frame type always reports at least one exception.
			this.Exceptions.Add(new ID3v2NonStandardFrameException(this, id));
		}


		/// <summary>See MetaDataFrame.GetFrameBytes.</summary>
		internal override byte[] GetFrameBytes()
		{
			// The same array that was passed in is returned and written back as-is, without being
			// re-encoded.
			return this.data;
		}


		/// <summary>See Object.ToString.</summary>
		public override string ToString()
		{
			return string.Format("Frame ID: {0}; Size: {1}", this.FrameID, this.data.Length);
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Not an ID3v23 standard frame"; }
		}


		/// <summary>See MetaDataFrame.FrameId.</summary>
		public override string FrameID
		{
			get { return this.id; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Non-standard"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.Unknown; }
		}


		/// <summary>See MetaDataFrame.IsSet.</summary>
		public override bool IsSet
		{
			// An empty byte array means the frame is not set. A null array would throw here.
			get { return this.data.Length > 0; }
		}
	}
}
