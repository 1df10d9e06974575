/*
 * A "TSSE" text frame for encoder settings. EncoderSettings is an alias for the inherited Text,
 * and all byte handling is left to ID3TextEncodingFrame.
 */
using System;
using System.Text;

namespace FSLib.Media.TagInfo
{
	public class ID3EncoderSettingsFrame : ID3TextEncodingFrame
	{
		#region Constructors and Destructors

		internal ID3EncoderSettingsFrame(
            byte[] oFrameBytes) : base(oFrameBytes)
        {
        }

        /// <summary>
        /// Leaves Text as the base class sets it up, and callers assign EncoderSettings afterwards.
        /// </summary>
        public ID3EncoderSettingsFrame(
            TextEncodingTypes textEncodingType) : base(textEncodingType)
        {
        }

        /// <summary>
        /// Casts 0 to TextEncodingTypes, the same default the other single-string text frame
        /// constructors use, then stores the settings as Text.
        /// </summary>
        public ID3EncoderSettingsFrame(
            String encoderSettings) : base(0)
        {
            Text = encoderSettings;
        }
		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

		public String EncoderSettings
		{
			get { return Text; }
			set { Text = value; }
		}

        public override String FrameDescription
        {
            get { return "Software/Hardware settings used for encoding"; }
        }
        
		public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
            get { return "Encoder Settings"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.EncoderSettings; }
        }

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "TSSE";

		#endregion Private Stuff //////////////////////////////////////////////
	}
}
