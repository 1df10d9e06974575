using System;


namespace FSLib.Media.TagInfo
{

	/// <summary>A size frame.</summary>
	/// <remarks>This class represents a "TSIZ" id3 frame.</remarks>
	public class ID3SizeBytesFrame : ID3TextEncodingFrame
	{
		private const string TYERframeID = "TSIZ";

		long? _sizeBytes;


		/// <summary>Constructs an "empty" instance of the ID3SizeBytesFrame class.</summary>
		public ID3SizeBytesFrame() : base(TextEncodingTypes.Latin1)
		{
		}


		/// <summary>Creates a new ID3SizeBytesFrame with the specified size value.</summary>
		/// <param name="value">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		/// <exception cref="System.NullReferenceException"><paramref name="value">value</paramref> is null (Nothing in Visual Basic).</exception>
		internal ID3SizeBytesFrame(byte[] value) : base(value)
		{
			// When parsing fails, iValue stays 0, and the SizeBytes setter then rejects it. A bad
			// value therefore records two exceptions and leaves SizeBytes null.
			long iValue = 0;
			try
			{
				// long.Parse accepts an optional sign and surrounding white space, so " 42"
				// parses; a text of "0" or "-5" parses but is then refused by the setter.
				iValue = long.Parse(this.Text);
			}
			catch (FormatException)
			{
				this.Exceptions.Add(new ID3v2SizeBytesFormatException(this, this.Text));
			}
			catch (OverflowException)
			{
				this.Exceptions.Add(new ID3v2SizeBytesFormatException(this, this.Text));
			}

			// This step is kept separate from the parse so that a value that parses but is not
			// positive is recorded in Exceptions and does not escape the constructor.
			try
			{
				this.SizeBytes = iValue;
			}
			catch (ID3v2SizeBytesFormatException ex)
			{
				this.Exceptions.Add(ex);
			}
		}



		/// <summary>Creates a new ID3SizeBytesFrame with the specified size value.</summary>
		/// <param name="sizeBytes">A whole number greater than zero.</param>
		public ID3SizeBytesFrame(long sizeBytes) : base(TextEncodingTypes.Latin1)
		{
			this.SizeBytes = sizeBytes;
		}



		/// <summary>See Object.ToString.</summary>
		public override string ToString()
		{
			// The number is grouped by thousands, so 1234567 is shown as "1,234,567".
			return string.Format("{0}: {1:#,##0}; Text Encoding: '{2}'", this.FrameName, ID3Helper.GetValueString(this._sizeBytes), this.TextEncodingType);
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Size of audio data in bytes"; }
		}


		/// <summary>See MetaDataFrame.FrameID.</summary>
		public override string FrameID
		{
			get { return TYERframeID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Size (bytes)"; }
		}

		/// <summary>See MetaDataFrame.FrameType.</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.SizeBytes; }
		}


		/// <summary>Gets/sets the size value.</summary>
		public long? SizeBytes
		{
			get { return this._sizeBytes; }
			set
			{
				if (value != null)
				{
					// Only whole numbers above zero are accepted. Zero or a negative value throws,
					// and both the field and Text are left as they were.
					if (value.Value <= 0L)
					{
						throw new ID3v2SizeBytesFormatException(this, value.Value);
					}
					else
					{
						this._sizeBytes = value;
						// Text is kept in step with the number so that the written frame carries
						// the same value.
						this.Text = value.ToString();
					}
				}
				else
				{
					// Clearing the value leaves Text unchanged, so Text can still hold the old
					// number after SizeBytes becomes null.
					this._sizeBytes = null;
				}
			}
		}
	}
}
