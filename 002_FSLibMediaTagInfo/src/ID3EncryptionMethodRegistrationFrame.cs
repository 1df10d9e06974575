/*
 * An "ENCR" frame that is kept as undecoded data: it can only be built from raw bytes, and it adds
 * just its names and ID to ID3UnableToDecodeYetFrame.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3EncryptionMethodRegistrationFrame : ID3UnableToDecodeYetFrame
	{
		/// <summary>
		/// Internal only, so callers can't create this frame from values.
		/// </summary>
		internal ID3EncryptionMethodRegistrationFrame(
			byte[] oFrameBytes)
			: base(oFrameBytes)
        {
        }

		public override string FrameDescription
		{
			get { return "Encryption method registration"; }
		}
		
		public override string FrameID
		{
			get { return FRAME_ID; }
		}

		public override string FrameName
		{
			get { return "Encryption Method"; }
		}

		public override FrameTypes FrameType
		{
			get { return FrameTypes.EncryptionMethodRegistration; }
		}

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "ENCR";

		#endregion Private Stuff //////////////////////////////////////////////

	}
}
