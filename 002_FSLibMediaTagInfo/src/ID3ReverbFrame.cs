/*
 * Maps an "RVRB" frame body of at least twelve bytes to ten reverb settings. Two signed 16-bit
 * delays sit at offsets 0 and 2, then eight single-byte bounce, feedback and premix values at
 * offsets 4 to 11. The byte constructor and GetFrameBytes handle the fields in the same order, so
 * a frame that is read and written back keeps its layout. IsSet tells whether any setting is
 * positive.
 */
using System;
using System.IO;

namespace FSLib.Media.TagInfo
{
	public class ID3ReverbFrame : ID3Frame
	{
		#region Constructors and Destructors

		public ID3ReverbFrame()
		{
		}

		/// <summary>
		/// Throws IndexOutOfRangeException when bytes has fewer than 12 entries; any bytes after
		/// offset 11 are ignored.
		/// </summary>
		internal ID3ReverbFrame(
            byte[] bytes)
		{
			//left MS, right MS
			byte[] byteTemp = ID3Helper.BufferCopy(bytes, 0, 2);
			// The delay bytes are copied out in pairs and turned into Int16 by ID3Helper;
			// GetFrameBytes writes them back with ConvertShortToBytes at the same offsets.
			_reverbLeftMS = ID3Helper.ConvertByteToShort(byteTemp);

			byteTemp = ID3Helper.BufferCopy(bytes, 2, 2);
			_reverbRightMS = ID3Helper.ConvertByteToShort(byteTemp);

			// Offsets 4 to 11, in order: bounces left and right; feedback left-to-left,
			// left-to-right, right-to-right and right-to-left; then premix left-to-right and
			// right-to-left.
			_reverbBouncesLeft = bytes[4];
			_reverbBouncesRight = bytes[5];
			_reverbFeedbackLeftToLeft = bytes[6];
			_reverbFeedbackLeftToRight = bytes[7];
			_reverbFeedbackRightToRight = bytes[8];
			_reverbFeedbackRightToLeft = bytes[9];
			_premixLeftToRight = bytes[10];
			_premixRightToLeft = bytes[11];
		}


		#endregion Constructors and Destructors

		/// <summary>
		/// Writes the two converted delays, then the eight bytes in the constructor's order. There
		/// is no encoding byte, because the body holds only numbers.
		/// </summary>
		internal override byte[] GetFrameBytes()
		{
			MemoryStream memStream = new MemoryStream();
			BinaryWriter strmWriter = new BinaryWriter(memStream);

			strmWriter.Write(ID3Helper.ConvertShortToBytes(_reverbLeftMS));
			strmWriter.Write(ID3Helper.ConvertShortToBytes(_reverbRightMS));

			strmWriter.Write(_reverbBouncesLeft);
            strmWriter.Write(_reverbBouncesRight);
            strmWriter.Write(_reverbFeedbackLeftToLeft);
            strmWriter.Write(_reverbFeedbackLeftToRight);
            strmWriter.Write(_reverbFeedbackRightToRight);
            strmWriter.Write(_reverbFeedbackRightToLeft);
            strmWriter.Write(_premixLeftToRight);
            strmWriter.Write(_premixRightToLeft);

			return memStream.ToArray();
		}

        /// <summary>
        /// Lists all ten fields in frame order, delays first.
        /// </summary>
        public override string ToString()
        {
			return String.Format(
				"Reverb Left (MS): {0}; " +
                "Reverb Right (MS): {1}; " +
                "Reverb Bounces Left: {2}; " +
                "Reverb Bounces Right: {3}; " +
                "Reverb Feedback Left To Left: {4}; " + 
                "Reverb Feedback Left To Right: {5}; " +
                "Reverb Feedback Right To Right: {6}; " +
                "Reverb Feedback Right To Left: {7}; " +
                "Premix Left To Right: {8}; " +
                "Premix Right To Left: {9}",
				_reverbLeftMS,
				_reverbRightMS,
                _reverbBouncesLeft,
                _reverbBouncesRight, 
                _reverbFeedbackLeftToLeft,
				_reverbFeedbackLeftToRight,
                _reverbFeedbackRightToRight,
                _reverbFeedbackRightToLeft,
                _premixLeftToRight,
                _premixRightToLeft);
        }

        public override string FrameDescription
        {
            get { return "Reverberation settings"; }
        }
		
        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Reverb"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Reverb; }
        }

        public override Boolean IsSet
        {
            get
            {
				// The delays are signed, so a negative delay alone does not make the frame count
				// as set, and a frame whose fields are all zero is unset.
				return _reverbLeftMS > 0 ||
					_reverbRightMS > 0 ||
					_reverbBouncesLeft > 0 ||
					_reverbBouncesRight > 0 ||
					_reverbFeedbackLeftToLeft > 0 ||
					_reverbFeedbackLeftToRight > 0 ||
					_reverbFeedbackRightToRight > 0 ||
					_reverbFeedbackRightToLeft > 0 ||
					_premixLeftToRight > 0 ||
					_premixRightToLeft > 0;
            }
        }

		private const string FRAME_ID = "RVRB";
		/// <summary>
		/// Being a signed Int16, each delay ranges from -32,768 to 32,767.
		/// </summary>
		private Int16 _reverbLeftMS;
		public Int16 ReverbLeftMS 
		{
			get { return _reverbLeftMS; }
			set { _reverbLeftMS = value; }
		}
		private Int16 _reverbRightMS;
		public Int16 ReverbRightMS
		{
			get { return _reverbRightMS; }
			set { _reverbRightMS = value; }
		}
		private byte _reverbBouncesLeft;
		public byte ReverbBouncesLeft
		{
			get { return _reverbBouncesLeft; }
			set { _reverbBouncesLeft = value; }
		}
		private byte _reverbBouncesRight;
		public byte ReverbBouncesRight
		{
			get { return _reverbBouncesRight; }
			set { _reverbBouncesRight = value; }
		}
		private byte _reverbFeedbackLeftToLeft;
		public byte ReverbFeedbackLeftToLeft
		{
			get { return _reverbFeedbackLeftToLeft; }
			set { _reverbFeedbackLeftToLeft = value; }
		}
		private byte _reverbFeedbackLeftToRight;
		public byte ReverbFeedbackLeftToRight
		{
			get { return _reverbFeedbackLeftToRight; }
			set { _reverbFeedbackLeftToRight = value; }
		}
		private byte _reverbFeedbackRightToRight;
		public byte ReverbFeedbackRightToRight
		{
			get { return _reverbFeedbackRightToRight; }
			set { _reverbFeedbackRightToRight = value; }
		}
		private byte _reverbFeedbackRightToLeft;
		public byte ReverbFeedbackRightToLeft
		{
			get { return _reverbFeedbackRightToLeft; }
			set { _reverbFeedbackRightToLeft = value; }
		}
		private byte _premixLeftToRight;
		public byte PremixLeftToRight
		{
			get { return _premixLeftToRight; }
			set { _premixLeftToRight = value; }
		}
		private byte _premixRightToLeft;
		public byte PremixRightToLeft
		{
			get { return _premixRightToLeft; }
			set { _premixRightToLeft = value; }
		}
	}
}
