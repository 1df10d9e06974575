namespace FSLib.Media.TagInfo
{

	/// <summary>The base class of the Web address frames.</summary>
	public abstract class ID3WebAddressFrame : ID3TextFrame
	{

		/// <summary>Constructs an "empty" instance of the ID3WebAddressFrame class.</summary>
		internal ID3WebAddressFrame()
		{
		}


		/// <summary>Creates a new ID3WebAddressFrame with the specified attributes.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		internal ID3WebAddressFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Gets/sets the web address.</summary>
		public string WebAddress
		{
			// The address is stored as the inherited Text, so WebAddress and Text always hold the
			// same value.
			get { return this.Text; }
			set { this.Text = value; }
		}
	}
}
