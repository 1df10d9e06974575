namespace FSLib.Media.TagInfo
{

	/// <summary>A file type frame.</summary>
	/// <remarks>This class represents a "TFLT" id3 frame.</remarks>
	public class ID3FileTypeFrame : ID3TextEncodingFrame
	{
		private const string TFLTframeID = "TFLT";


		/// <summary>Creates a new ID3FileTypeFrame with the specified attributes.</summary>
		/// <param name="value">A ByteBuffer containing an ID3 tag that will be used to populate this frame's properties.</param>
		/// <exception cref="System.NullReferenceException"><paramref name="value">value</paramref> is null (Nothing in Visual Basic).</exception>
		internal ID3FileTypeFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Creates a new ID3FileTypeFrame with the specified attributes.</summary>
		/// <param name="textEncodingType">The text encoding of the data.</param>
		public ID3FileTypeFrame(TextEncodingTypes textEncodingType) : base(textEncodingType)
		{
		}


		/// <summary>Creates a new ID3FileTypeFrame with the specified attributes.</summary>
		/// <param name="fileType">Type of file this ID3 were originally created for.</param>
		public ID3FileTypeFrame(string fileType) : base(TextEncodingTypes.Latin1)
		{
			// The text is stored without being checked against a list of known file types.
			this.Text = fileType;
		}


		/// <summary>Gets/sets the file type.</summary>
		public string FileType
		{
			// FileType is another name for Text; writing either property changes both.
			get { return this.Text; }
			set { this.Text = value; }
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "File type"; }
		}


		/// <summary>See MetaDataFrame.FrameID.</summary>
		public override string FrameID
		{
			get { return TFLTframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "File Type"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.FileType; }
		}
	}
}
