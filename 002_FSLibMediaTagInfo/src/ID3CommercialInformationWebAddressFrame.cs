/*
 * A "WCOM" web address frame that only supplies names and IDs; the address itself lives in the
 * Text property inherited from ID3WebAddressFrame.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3CommercialInformationWebAddressFrame : ID3WebAddressFrame
	{
		#region Constructors and Destructors

		public ID3CommercialInformationWebAddressFrame()
        {
        }

		/// <summary>
		/// Used when reading a tag: the raw body is passed to ID3WebAddressFrame unchanged.
		/// </summary>
		internal ID3CommercialInformationWebAddressFrame(
            byte[] oFrameBytes) : base(oFrameBytes)
		{
		}

		/// <summary>
		/// Chains to the parameterless base constructor, so the address is assigned through Text
		/// afterwards; unlike the text frames, it takes no encoding argument.
		/// </summary>
		public ID3CommercialInformationWebAddressFrame(
            String webAddress) 
        {
            Text = webAddress;
        }

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

        public override String FrameDescription
        {
            get { return "Web address for commercial information"; }
        }

        public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
			get { return "Commercial Info Web Address"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.CommercialInformationWebAddress; }
        }

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "WCOM";

		#endregion Private Stuff //////////////////////////////////////////////
	}
}
