/*
 * Keeps a track duration as hours and minutes in a text frame. The parsing constructor turns the
 * frame's text into a TimeSpan, and GetText rebuilds the text from that TimeSpan before each
 * serialization or string conversion, so Duration is the value that counts.
 */
namespace FSLib.Media.TagInfo
{
	using FSLib.Media.TagInfo;
	using System;
	using System.Runtime.CompilerServices;
	public class ID3DurationHoursMinutesFrame : ID3TextEncodingFrame
	{
		private const string FRAME_ID = "TIME";
		private TimeSpan _duration;

		internal ID3DurationHoursMinutesFrame(byte[] A_0) : base(A_0)
		{
			// The stored text is split on ':' and read as hours then minutes, so "2:05" gives 2 h
			// 5 min. The standard four digits "0205" are read the same way, and empty text leaves
			// the duration at zero. Non-numeric parts throw here.
			string text = this.Text;
			if (!string.IsNullOrEmpty(text))
			{
				if (text.IndexOf(':') < 0 && text.Length == 4)
					text = text.Insert(2, ":");
				string[] parts = text.Split(new char[] { ':' });
				int hours = int.Parse(parts[0]);
				int minutes = int.Parse(parts[1]);
				this._duration = new TimeSpan(hours, minutes, 0);
			}
		}

		public ID3DurationHoursMinutesFrame(TextEncodingTypes textEncodingType) : base(textEncodingType)
		{
		}

		public ID3DurationHoursMinutesFrame(TimeSpan duration) : base(default(TextEncodingTypes))
		{
			this._duration = duration;
		}

		/// <summary>
		/// Writes whole hours and minutes with no padding, so 2 h 5 min 30 s becomes "2:5" and the
		/// seconds are dropped. A zero duration gives empty text.
		/// </summary>
		private void GetText()
		{
			if (!this._duration.Equals(TimeSpan.Zero))
			{
				base.Text = ((int)this._duration.TotalHours).ToString() + ":" + this._duration.Minutes.ToString();
			}
			else
			{
				base.Text = string.Empty;
			}
		}

		internal override byte[] GetFrameBytes()
		{
			// Setting the text from the current Duration first means a changed Duration shows up
			// in the frame bytes.
			this.GetText();
			return base.GetFrameBytes();
		}

		public override string ToString()
		{
			this.GetText();
			return base.ToString();
		}

		public TimeSpan Duration
		{
			get
			{
				return this._duration;
			}
			set
			{
				this._duration = value;
			}
		}

		public override string FrameDescription
		{
			get
			{
				return "Duration of the track in HH:MM format";
			}
		}

		public override string FrameID
		{
			get
			{
				return "TIME";
			}
		}

		public override string FrameName
		{
			get
			{
				return "Duration (HH:MM)";
			}
		}

		public override FrameTypes FrameType
		{
			get
			{
				return FrameTypes.DurationHoursMinutes;
			}
		}

		public override bool IsSet
		{
			get
			{
				// Only a positive duration counts as set; zero and negative ones do not.
				return (this._duration.CompareTo(TimeSpan.Zero) > 0);
			}
		}
	}
}
