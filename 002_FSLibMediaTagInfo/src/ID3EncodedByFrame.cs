namespace FSLib.Media.TagInfo
{

	/// <summary>An encoded by frame.</summary>
	/// <remarks>This class represents a "TENC" id3 frame.</remarks>
	public class ID3EncodedByFrame : ID3TextEncodingFrame
	{

		private const string TENCframeID = "TENC";


		/// <summary>Creates a new ID3EncodedByFrame with the specified attributes.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		/// <exception cref="System.NullReferenceException"><paramref name="value">value</paramref> is null (Nothing in Visual Basic).</exception>
		internal ID3EncodedByFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Creates a new ID3EncodedByFrame with the specified attributes.</summary>
		/// <param name="textEncodingType">The text encoding of the data.</param>
		public ID3EncodedByFrame(TextEncodingTypes textEncodingType) : base(textEncodingType)
		{
		}


		/// <summary>Creates a new ID3EncodedByFrame with the specified attributes.</summary>
		/// <param name="encodedBy">The music software or hardware that was used to encode this file.</param>
		public ID3EncodedByFrame(string encodedBy) : base(TextEncodingTypes.Latin1)
		{
			// The text is stored without being checked; the Latin-1 encoding is used unless
			// another encoding is chosen with the other constructor.
			this.Text = encodedBy;
		}


		/// <summary>Gets/sets the encoder.</summary>
		public string EncodedBy
		{
			// EncodedBy is another name for Text; writing either property changes both.
			get { return this.Text; }
			set { this.Text = value; }
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Encoder of this track"; }
		}


		/// <summary>See MetaDataFrame.FrameId.</summary>
		public override string FrameID
		{
			get { return TENCframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Encoded By"; }
		}


		/// <summary>See MetaDataFrameV2.FrameId.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.EncodedBy; }
		}
	}
}
