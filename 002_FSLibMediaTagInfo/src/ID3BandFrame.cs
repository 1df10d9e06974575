/*
 * A text frame stored under the ID "TPE2". Its Band property is only another name for the
 * inherited Text, so all work on the frame body is left to ID3TextEncodingFrame.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3BandFrame : ID3TextEncodingFrame
	{
		#region Constructors and Destructors

		/// <summary>
		/// Used when reading a tag: the raw frame body is handed to the base class unchanged, and
		/// nothing is parsed in this class.
		/// </summary>
		internal ID3BandFrame(
            byte[] bytes) : base(bytes)
        {
        }

        public ID3BandFrame(
            TextEncodingTypes textEncodingType) : base(textEncodingType)
        {
        }

        /// <summary>
        /// The 0 is cast to the zero value of TextEncodingTypes, and the band text is assigned only
        /// after the base constructor has run.
        /// </summary>
        public ID3BandFrame(
            String band) : base(0)
        {
            Text = band;
        }

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

		public String Band
		{
			get { return Text; }
			set { Text = value; }
		}

        public override String FrameDescription
        {
			get { return "Band/orchestra/accompaniment"; }
        }

        public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
            get { return "Band"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Band; }
        }

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "TPE2";


		#endregion Private Stuff //////////////////////////////////////////////


	}
}
