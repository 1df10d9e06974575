/*
 * A "TPE4" text frame for whoever interpreted, remixed or otherwise modified the track.
 * InterpretedBy maps onto the inherited Text, and FrameName reports "Mix Artist" rather than the
 * description wording.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3InterpretedByFrame : ID3TextEncodingFrame
	{
		#region Constructors and Destructors

		/// <summary>
		/// Raw bytes go straight to ID3TextEncodingFrame, and nothing is decoded in this class.
		/// </summary>
		internal ID3InterpretedByFrame(
            byte[] oFrameBytes)
            : base(oFrameBytes)
        {
        }

        /// <summary>
        /// Leaves the name unset until InterpretedBy or Text is assigned.
        /// </summary>
        public ID3InterpretedByFrame(
            TextEncodingTypes textEncodingType)
            : base(textEncodingType)
        {
        }

        /// <summary>
        /// Chooses the zero value of TextEncodingTypes and stores the name in Text.
        /// </summary>
        public ID3InterpretedByFrame(
            String interpretedBy) : base(0)
        {
            Text = interpretedBy;
        }

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

        public override String FrameDescription
        {
            get { return "Interpreted, remixed, or otherwise modified by"; }
        }

        public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
            get { return "Mix Artist"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.InterpretedBy; }
        }


        /// <summary>
        /// Formerly called 'modified by'
        /// </summary>
        public String InterpretedBy
        {
            get { return Text; }
            set { Text = value; }
        }

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "TPE4";

		#endregion Private Stuff //////////////////////////////////////////////
	}
}
