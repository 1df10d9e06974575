/*
 * A "COMM" frame that adds only names and IDs to its language-and-description base class. Comments
 * reads and writes the inherited Text, which is kept apart from the inherited Description.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class ID3CommentsFrame : ID3TextEncodingLangDescFrame
	{
		#region Constructors and Destructors

		/// <summary>
		/// Raw bytes are handed straight to the base class, and nothing is read here.
		/// </summary>
		internal ID3CommentsFrame(byte[] oFrameBytes) : base(oFrameBytes)
        {
        }

        public ID3CommentsFrame(TextEncodingTypes textEncodingType) : base (textEncodingType)
        {
        }

        /// <summary>
        /// Unlike the single-string constructors of the plain text frames, this one takes the
        /// encoding explicitly and fills both the comment text and its description.
        /// </summary>
        public ID3CommentsFrame(
            String comments, String description, TextEncodingTypes textEncodingType) : base (textEncodingType)
        {
			Text = comments;
			Description = description;
        }

		#endregion Constructors and Destructors

		#region Public Properties ///////////////////////////////////////

		public String Comments
		{
			get { return Text; }
			set { Text = value; }
		}

        public override String FrameDescription
        {
            get { return "Comments"; }
        }
        
		public override String FrameID
        {
            get { return FRAME_ID; }
        }

        public override String FrameName
        {
            get { return "Comments"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Comments; }
        }

		#endregion Public Properties ///////////////////////////////////////

		#region Private Stuff //////////////////////////////////////////////

		private const String FRAME_ID = "COMM";

		#endregion Private Stuff //////////////////////////////////////////////
	}
}
