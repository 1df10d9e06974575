/*
 * A "TOLY" text frame for original lyricists or text writers. OriginalLyricist is a second name
 * for the inherited Text, and the base class handles the raw bytes.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3OriginalLyricistFrame : ID3TextEncodingFrame
	{
		#region Constructors and Destructors

		internal ID3OriginalLyricistFrame(
			byte[] oFrameBytes)
			: base(oFrameBytes)
        {
        }

		/// <summary>
		/// Creates an empty frame with the given encoding; the lyricist is set later.
		/// </summary>
		public ID3OriginalLyricistFrame(
			TextEncodingTypes textEncodingType)
			: base(textEncodingType)
        {
        }

		/// <summary>
		/// Uses the zero value of TextEncodingTypes, like the other single-string text frame
		/// constructors, and stores the name as Text.
		/// </summary>
		public ID3OriginalLyricistFrame(
			String originalLyricist)
			: base(0)
        {
            Text = originalLyricist;
        }

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

		public override String FrameDescription
		{
			get { return "Original lyricist(s)/text writer(s)"; }
		}
        
		public override String FrameID
		{
			get { return FRAME_ID; }
		}

		public override String FrameName
		{
			get { return "Original Lyricist"; }
		}

		public override FrameTypes FrameType
		{
			get { return FrameTypes.OriginalLyricist; }
		}

		public String OriginalLyricist
		{
			get { return Text; }
			set { Text = value; }
		}

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "TOLY";

		#endregion Private Stuff //////////////////////////////////////////////
	}
}
