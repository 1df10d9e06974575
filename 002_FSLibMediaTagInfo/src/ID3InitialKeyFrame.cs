namespace FSLib.Media.TagInfo
{

	/// <summary>An initial key frame.</summary>
	/// <remarks>This class represents a "TKEY" id3 frame.</remarks>
	public class ID3InitialKeyFrame : ID3TextEncodingFrame
	{

		private const string TKEYframeID = "TKEY";


		/// <summary>Creates a new ID3InitialKeyFrame with the specified attributes.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		/// <exception cref="System.NullReferenceException"><paramref name="value">value</paramref> is null (Nothing in Visual Basic).</exception>
		internal ID3InitialKeyFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Creates a new ID3InitialKeyFrame with the specified attributes.</summary>
		/// <param name="textEncodingType">The text encoding of the data.</param>
		public ID3InitialKeyFrame(TextEncodingTypes textEncodingType) : base(textEncodingType)
		{
		}


		/// <summary>Creates a new ID3InitialKeyFrame with the specified attributes.</summary>
		/// <param name="initialKey">The musical key in which the track starts.</param>
		public ID3InitialKeyFrame(string initialKey) : base(TextEncodingTypes.Latin1)
		{
			// The key is stored as free text and is not checked against any format.
			this.Text = initialKey;
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Initial key"; }
		}


		/// <summary>See MetaDataFrame.FrameId.</summary>
		public override string FrameID
		{
			// TKEY is an ordinary text frame; the key is read and written through Text alone.
			get { return TKEYframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Initial Key"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.InitialKey; }
		}


		/// <summary>Gets/sets the initial key.</summary>
		public string InitialKey
		{
			get { return this.Text; }
			set { this.Text = value; }
		}
	}
}
