namespace FSLib.Media.TagInfo
{

	/// <summary>An official audio file Web address frame.</summary>
	/// <remarks>This class represents a "WOAF" id3 frame.</remarks>
	public class ID3OfficialAudioFileWebAddressFrame : ID3WebAddressFrame
	{
		private const string WOAFframeID = "WOAF";


		/// <summary>Creates a new ID3OfficialAudioFileWebAddressFrame with the specified attributes.</summary>
		public ID3OfficialAudioFileWebAddressFrame()
		{
		}


		/// <summary>Creates a new ID3OfficialAudioFileWebAddressFrame with the specified attributes.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		internal ID3OfficialAudioFileWebAddressFrame(byte[] value) : base(value)
		{
		}


		/// <summary>Creates a new ID3OfficialAudioFileWebAddressFrame with the specified attributes.</summary>
		/// <param name="webAddress">The official web address of the audio file.</param>
		public ID3OfficialAudioFileWebAddressFrame(string webAddress)
		{
			// Unlike WXXX, this frame has no encoding byte or description; only Text is set.
			this.Text = webAddress;
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Official web page of audio file"; }
		}


		/// <summary>See MetaDataFrame.FrameID.</summary>
		public override string FrameID
		{
			// WOAF holds a single address, so the plain web-address base is used here.
			get { return WOAFframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Audio File Web Page"; }
		}


		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.OfficialAudioFileWebAddress; }
		}
	}
}
