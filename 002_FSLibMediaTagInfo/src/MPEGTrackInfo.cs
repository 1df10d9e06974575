/*
 * Holds the frame count, average bit rate and duration of an MPEG track. The internal constructor
 * sets the values once, and they are exposed without setters.
 */
using System;

namespace FSLib.Media.TagInfo
{
	public class MPEGTrackInfo
	{
		#region Constructors and Destructors

		internal MPEGTrackInfo(
			long frameCount, short averageBitRate, TimeSpan duration)
		{
			_FrameCount = frameCount;
			_AverageBitRate = averageBitRate;
			_Duration = duration;
		}

		#endregion Constructors and Destructors

		#region Public Stuff ///////////////////////////////////////

		#region Public Properties ///////////////////////////////////////

		public short AverageBitRate
		{
			get { return _AverageBitRate; }
		}

		public TimeSpan Duration
		{
			get { return _Duration; }
		}

		public long FrameCount
		{
			get { return _FrameCount; }
		}

		#endregion Public Properties ///////////////////////////////////////

		public override string ToString()
		{
			// Each value goes on its own line, joined with "\r\n" on every platform: for example,
			// "Frame Count: 100." then "Average Bit Rate: 128." then the duration as TimeSpan
			// text.
			return
				String.Format("Frame Count: {0}.", _FrameCount) + "\r\n" +
				String.Format("Average Bit Rate: {0}.", _AverageBitRate) + "\r\n" +
				String.Format("Duration: {0}.", _Duration);
		}
		#endregion Public Stuff ///////////////////////////////////////

		#region Private Members ///////////////////////////////////////

		private long _FrameCount;
		private short _AverageBitRate;
		private TimeSpan _Duration;

		#endregion Private Members ///////////////////////////////////////
	}
}
