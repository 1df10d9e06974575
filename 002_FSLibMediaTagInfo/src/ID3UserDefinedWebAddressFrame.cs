namespace FSLib.Media.TagInfo
{

	/// <summary>A user-defined Web address frame.</summary>
	/// <remarks>This class represents a "WXXX" id3 frame.</remarks>
	public class ID3UserDefinedWebAddressFrame : ID3TextEncodingDescFrame
	{

		private const string WXXXframeID = "WXXX";

		/// <summary>Constructs an "empty" instance of the ID3UserDefinedWebAddressFrame class.</summary>
		public ID3UserDefinedWebAddressFrame() : base(TextEncodingTypes.Latin1)
		{
		}


		/// <summary>Creates a new ID3UserDefinedWebAddressFrame with the specified URL.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		internal ID3UserDefinedWebAddressFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Creates a new ID3UserDefinedWebAddressFrame with the specified URL.</summary>
		/// <param name="webAddress">Web address.</param>
		/// <param name="description">Description.</param>
		public ID3UserDefinedWebAddressFrame(string webAddress, string description) : base(TextEncodingTypes.Latin1)
		{
			// Both values go into inherited properties: the address is stored as the frame's Text
			// and the description as its Description, so WebAddress and Text always hold the same
			// value.
			this.Text = webAddress;
			this.Description = description;
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Web page defined by the user"; }
		}


		/// <summary>See MetaDataFrame.FrameID.</summary>
		public override string FrameID
		{
			// WXXX adds an encoding byte and a description ahead of the address, which is why this
			// class derives from the encoding-and-description base and not from
			// ID3WebAddressFrame.
			get { return WXXXframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "User-Defined Web Page"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.UserDefinedWebAddress; }
		}


		/// <summary>Gets/sets the web address.</summary>
		public string WebAddress
		{
			// WebAddress is another name for Text; writing either property changes both.
			get { return this.Text; }
			set { this.Text = value; }
		}
	}
}
