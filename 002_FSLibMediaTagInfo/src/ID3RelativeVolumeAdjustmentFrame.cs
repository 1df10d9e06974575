using System;
using System.IO;


namespace FSLib.Media.TagInfo
{

	/// <summary>A relative volume adjustment frame.</summary>
	/// <remarks>This class represents a "RVAD" id3 frame.</remarks>
	public class ID3RelativeVolumeAdjustmentFrame : ID3Frame
	{
		private const string frameID = "RVAD";


		private RelativeVolumeAdjustmentType _rightChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _rightChannelRelativeVolumeChange = 0;
		private short _rightChannelPeakVolume = 0;

		private RelativeVolumeAdjustmentType _leftChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _leftChannelRelativeVolumeChange = 0;
		private short _leftChannelPeakVolume = 0;

		private RelativeVolumeAdjustmentType _rightBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _rightBackChannelRelativeVolumeChange = 0;
		private short _rightBackChannelPeakVolume = 0;

		private RelativeVolumeAdjustmentType _leftBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _leftBackChannelRelativeVolumeChange = 0;
		private short _leftBackChannelPeakVolume = 0;

		private RelativeVolumeAdjustmentType _centerChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _centerChannelRelativeVolumeChange = 0;
		private short _centerChannelPeakVolume = 0;

		private RelativeVolumeAdjustmentType _bassChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
		private short _bassChannelRelativeVolumeChange = 0;
		private short _bassChannelPeakVolume = 0;

		/// <summary>
		/// This is the bit width of every volume and peak field that follows; the parser accepts
		/// only 16, and a new frame starts at 16, the width GetFrameBytes writes.
		/// </summary>
		private byte bitsRepresentingPeakVolume = 16;

		
		/// <summary>Constructs an "empty" instance of the ID3RelativeVolumeAdjustmentFrame class.</summary>
		public ID3RelativeVolumeAdjustmentFrame()
		{
		}


		/// <summary>Creates a new ID3RelativeVolumeAdjustmentFrame with the specified attributes.</summary>
		/// <param name="bytes">A byte array from an ID3 tag that will be used to populate this frame's properties.</param>
		/// <exception cref="System.NullReferenceException"><paramref name="value">bytes</paramref> is is null (Nothing in Visual Basic).</exception>
		internal ID3RelativeVolumeAdjustmentFrame(byte[] bytes)
		{
			// At least two bytes are required: the flag byte and the bit-width byte. Anything
			// shorter is recorded as unsupported and every channel keeps its default.
			if (bytes.Length < 2)
			{
				this.Exceptions.Add(new ID3v2UnsupportedRelativeVolumeAdjustmentFormatException(this));
				return;
			}

			// Each bit of this byte gives one channel's direction: bit 0 right, bit 1 left, bit 2
			// right back, bit 3 left back, bit 4 center, bit 5 bass. A set bit means Increment.
			byte incrementDecrementValues = bytes[0];
			this.bitsRepresentingPeakVolume = bytes[1];
		   
            //' 4.12
			//' the bitsRepresentingPeakVolume field must equal 16 (0x10)
            //' otherwise the frame is reported as unsupported
			if (this.bitsRepresentingPeakVolume == 16)
			{
				// 16 bits divided by 8 gives numBytes = 2, so each field takes two bytes.
				byte numBytes = (byte)(Math.Round((double)(this.bitsRepresentingPeakVolume / (double)8)));
				//' 4.12

				if (bytes.Length < 2 + (4 * numBytes))
				{
					this.Exceptions.Add(new ID3v2UnsupportedRelativeVolumeAdjustmentFormatException(this));
					return;
				}

				if ((incrementDecrementValues & 0x1) == 0x1)
				{
					this._rightChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
				}
				else
				{
					this._rightChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
				}

                //' 4.12
                //' read the rightChannelRelativeVolumeChange field
				byte[] rightChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2, numBytes);
				this._rightChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(rightChannelRelativeVolumeChangeBytes);
				//' 4.12

                //' 4.12
                //' read the rightChannelPeakVolume field
				byte[] rightChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 2 + (2 * numBytes), numBytes);
				this._rightChannelPeakVolume = ID3Helper.ConvertByteToShort(rightChannelPeakVolumeBytes);
				//' 4.12

                
                //' 4.12
				if ((incrementDecrementValues & 0x2) == 0x2)
				{
					this._leftChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
				}
				else
				{
					this._leftChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
				}

				// The left change sits at offset 2 + 2 = 4, between the right change and the right
				// peak.
				byte[] leftChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2 + (1 * numBytes), numBytes);
				this._leftChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(leftChannelRelativeVolumeChangeBytes);

				// The offset and length are fixed (8, 2) instead of derived from numBytes; with 16
				// bits this matches 2 + 3*2 = 8.
				byte[] leftChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 8, 2);
				this._leftChannelPeakVolume = ID3Helper.ConvertByteToShort(leftChannelPeakVolumeBytes);
                //' 4.12

                //' 4.12
				//' read the right back, left back, and center blocks if they
                //' are in the file
				if (bytes.Length >= 2 + (8 * numBytes))
				{
					if ((incrementDecrementValues & 0x4) == 0x4)
					{
						this._rightBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
					}
					else
					{
						this._rightBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
					}

                    //' 4.12
					byte[] rightBackChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2 + (4 * numBytes), numBytes);
					this._rightBackChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(rightBackChannelRelativeVolumeChangeBytes);

					byte[] rightBackChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 2 + (6 * numBytes), numBytes);
					this._rightBackChannelPeakVolume = ID3Helper.ConvertByteToShort(rightBackChannelPeakVolumeBytes);
                    //' 4.12

                    //' 4.12
					if ((incrementDecrementValues & 0x8) == 0x8)
					{
						this._leftBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
					}
					else
					{
						this._leftBackChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
					}

                    //' 4.12 
					byte[] leftBackChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2 + (5 * numBytes), numBytes);
					this._leftBackChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(leftBackChannelRelativeVolumeChangeBytes);

					byte[] leftBackChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 2 + (7 * numBytes), numBytes);
					this._leftBackChannelPeakVolume = ID3Helper.ConvertByteToShort(leftBackChannelPeakVolumeBytes);
                    //' 4.12

                    //' 4.12
					if (bytes.Length >= 2 + (10 * numBytes))
					{
						if ((incrementDecrementValues & 0x10) == 0x10)
						{
							this._centerChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
						}
						else
						{
							this._centerChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
						}

                        //' 4.12
						byte[] centerChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2 + (8 * numBytes), numBytes);
						this._centerChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(centerChannelRelativeVolumeChangeBytes);

						byte[] centerChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 2 + (9 * numBytes), numBytes);
						this._centerChannelPeakVolume = ID3Helper.ConvertByteToShort(centerChannelPeakVolumeBytes);
                        //' 4.12

                        //' 4.12
						if (bytes.Length >= 2 + (12 * numBytes))
						{
							if ((incrementDecrementValues & 0x20) == 0x20)
							{
								this._bassChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Increment;
							}
							else
							{
								this._bassChannelRelativeVolumeAdjustmentType = RelativeVolumeAdjustmentType.Decrement;
							}

                            //' 4.12
							byte[] bassChannelRelativeVolumeChangeBytes = ID3Helper.BufferCopy(bytes, 2 + (10 * numBytes), numBytes);
							this._bassChannelRelativeVolumeChange = ID3Helper.ConvertByteToShort(bassChannelRelativeVolumeChangeBytes);

							byte[] bassChannelPeakVolumeBytes = ID3Helper.BufferCopy(bytes, 2 + (11 * numBytes), numBytes);
							this._bassChannelPeakVolume = ID3Helper.ConvertByteToShort(bassChannelPeakVolumeBytes);
                            //' 4.12
						}
						//' If bytes.Length >= 2 + (12 * numBytes) Then
					}
					//' If bytes.Length >= 2 + (10 * numBytes) Then
				}
				//' If bytes.Length >= 2 + (8 * numBytes) Then
			}
			else
			{
				// Any bit width other than 16 is recorded as unsupported, and all channels keep
				// their defaults.
				this.Exceptions.Add(new ID3v2UnsupportedRelativeVolumeAdjustmentFormatException(this));
			}
			//' (Me.bitsRepresentingPeakVolume = 16)
		}


		/// <summary>
		/// The arguments pack into bits 5 down to 0, so v1 ends up in bit 5 and v6 in bit 0. For
		/// example, v6=1 and v5=1 give 3.
		/// </summary>
		private byte GetValue(byte v1, byte v2, byte v3, byte v4, byte v5, byte v6)
		{
			// For the bits to land correctly, each argument must be 0 or 1. The enum's numeric
			// values are cast directly, so the result depends on what those values are.
			int value = v1 * 32 + v2 * 16 + v3 * 8 + v4 * 4 + v5 * 2 + v6;
			return (byte)value;
		}


		/// <summary>See MetaDataFrameV2.GetFrameBytes.</summary>
		internal override byte[] GetFrameBytes()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				BinaryWriter writer = new BinaryWriter(ms);

				byte b1 = (byte)this._rightChannelRelativeVolumeAdjustmentType;
				byte b2 = (byte)this._leftChannelRelativeVolumeAdjustmentType;
				byte b3 = (byte)this._rightBackChannelRelativeVolumeAdjustmentType;
				byte b4 = (byte)this._leftBackChannelRelativeVolumeAdjustmentType;
				byte b5 = (byte)this._centerChannelRelativeVolumeAdjustmentType;
				byte b6 = (byte)this._bassChannelRelativeVolumeAdjustmentType;
				// The arguments are passed in reverse so that the right channel lands in bit 0 and
				// bass in bit 5, matching the bits the parser reads.
				byte value = GetValue(b6, b5, b4, b3, b2, b1);
				// All twelve fields are always written, even when the source frame had only right
				// and left, so the output size does not depend on what was read.
				writer.Write(value);
				writer.Write(this.bitsRepresentingPeakVolume);

				// BinaryWriter writes each short in little-endian order, two bytes per field.
				writer.Write(this._rightChannelRelativeVolumeChange);
				writer.Write(this._leftChannelRelativeVolumeChange);
				writer.Write(this._rightChannelPeakVolume);
				writer.Write(this._leftChannelPeakVolume);

				writer.Write(this._rightBackChannelRelativeVolumeChange);
				writer.Write(this._leftBackChannelRelativeVolumeChange);
				writer.Write(this._rightBackChannelPeakVolume);
				writer.Write(this._leftBackChannelPeakVolume);

				writer.Write(this._centerChannelRelativeVolumeChange);
				writer.Write(this._centerChannelPeakVolume);

				writer.Write(this._bassChannelRelativeVolumeChange);
				writer.Write(this._bassChannelPeakVolume);
				writer = null;

				//' 4.12
				return ms.ToArray();
			}
		}


		/// <summary>See Object.ToString.</summary>
		public override string ToString()
		{
            // Only the right and left channels appear here; the back, center and bass values are
            // not shown.
            string s = "Right Vol: {0} {1}; Right Peak: {2}; Left Vol: {3} {4}; Left Peak: {5}";

            return string.Format(s, this._rightChannelRelativeVolumeAdjustmentType, this._rightChannelRelativeVolumeChange, this._rightChannelPeakVolume, this._leftChannelRelativeVolumeAdjustmentType, this._leftChannelRelativeVolumeChange, this._leftChannelPeakVolume);

		}


		/// <summary>Gets/sets the relative peak volume of the Bass channel.</summary>
		///<returns>A Short.</returns>
		public short BassChannelPeakVolume
		{
			get { return this._bassChannelPeakVolume; }
			set { this._bassChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Bass channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType BassChannelRelativeVolumeAdjustmentType
		{
			get { return this._bassChannelRelativeVolumeAdjustmentType; }
			set { this._bassChannelRelativeVolumeAdjustmentType = value; }
		}

		/// <summary>Gets/sets the relative, or difference,  volume for the Bass channel.</summary>
		///<returns>A Short.</returns>
		public short BassChannelRelativeVolumeChange
		{
			get { return this._bassChannelRelativeVolumeChange; }
			set { this._bassChannelRelativeVolumeChange = value; }
		}


		/// <summary>Gets/sets the relative peak volume of the Center channel.</summary>
		///<returns>A Short.</returns>
		public short CenterChannelPeakVolume
		{
			get { return this._centerChannelPeakVolume; }
			set { this._centerChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Center channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType CenterChannelRelativeVolumeAdjustmentType
		{
			get { return this._centerChannelRelativeVolumeAdjustmentType; }
			set { this._centerChannelRelativeVolumeAdjustmentType = value; }
		}


		/// <summary>Gets/sets the relative, or difference,  volume for the Center channel.</summary>
		///<returns>A Short.</returns>
		public short CenterChannelRelativeVolumeChange
		{
			get { return this._centerChannelRelativeVolumeChange; }
			set { this._centerChannelRelativeVolumeChange = value; }
		}


		/// <summary>See MetaDataFrame.FrameDescription.</summary>
		public override string FrameDescription
		{
			get { return "Relative volume adjustment"; }
		}


		/// <summary>See MetaDataFrame.FrameId.</summary>
		public override string FrameID
		{
			get { return frameID; }
		}


		/// <summary>See MetaDataFrame.FrameName.</summary>
		public override string FrameName
		{
			get { return "Relative Volume Adjustment"; }
		}


		/// <summary>See MetaDataFrame.FrameType</summary>
		public override FrameTypes FrameType
		{
			get { return FrameTypes.RelativeVolumeAdjustment; }
		}


		/// <summary>See MetaDataFrame.IsSet.</summary>
		public override bool IsSet
		{
			get
			{
				// The frame counts as set only when some volume or peak is above zero. A frame
				// with only negative values, or only direction flags, reports false.
				return this._rightChannelRelativeVolumeChange > 0 ||
							this._rightChannelPeakVolume > 0 ||
							this._leftChannelRelativeVolumeChange > 0 ||
							this._leftChannelPeakVolume > 0 ||
							this._rightBackChannelRelativeVolumeChange > 0 ||
							this._rightBackChannelPeakVolume > 0 ||
							this._leftBackChannelRelativeVolumeChange > 0 ||
							this._leftBackChannelPeakVolume > 0 ||
							this._centerChannelRelativeVolumeChange > 0 ||
							this._centerChannelPeakVolume > 0 ||
							this._bassChannelRelativeVolumeChange > 0 ||
							this._bassChannelPeakVolume > 0;
			}
		}


		/// <summary>Gets/sets the relative peak volume of the Left Back channel.</summary>
		///<returns>A Short.</returns>
		public short LeftBackChannelPeakVolume
		{
			get { return this._leftBackChannelPeakVolume; }
			set { this._leftBackChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Left Back channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType LeftBackChannelRelativeVolumeAdjustmentType
		{
			get { return this._leftBackChannelRelativeVolumeAdjustmentType; }
			set { this._leftBackChannelRelativeVolumeAdjustmentType = value; }
		}


		/// <summary>Gets/sets the relative, or difference,  volume for the Left Back channel.</summary>
		///<returns>A Short.</returns>
		public short LeftBackChannelRelativeVolumeChange
		{
			get { return this._leftBackChannelRelativeVolumeChange; }
			set { this._leftBackChannelRelativeVolumeChange = value; }
		}



		/// <summary>Gets/sets the relative peak volume of the Left channel.</summary>
		///<returns>A Short.</returns>
		public short LeftChannelPeakVolume
		{
			get { return this._leftChannelPeakVolume; }
			set { this._leftChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Left channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType LeftChannelRelativeVolumeAdjustmentType
		{
			get { return this._leftChannelRelativeVolumeAdjustmentType; }
			set { this._leftChannelRelativeVolumeAdjustmentType = value; }
		}


		/// <summary>Gets/sets the relative, or difference,  volume for the Left channel.</summary>
		///<returns>A Short.</returns>
		public short LeftChannelRelativeVolumeChange
		{
			get { return this._leftChannelRelativeVolumeChange; }
			set { this._leftChannelRelativeVolumeChange = value; }
		}


		/// <summary>Gets/sets the relative peak volume of the Right Back channel.</summary>
		///<returns>A Short.</returns>
		public short RightBackChannelPeakVolume
		{
			get { return this._rightBackChannelPeakVolume; }
			set { this._rightBackChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Right Back channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType RightBackChannelRelativeVolumeAdjustmentType
		{
			get { return this._rightBackChannelRelativeVolumeAdjustmentType; }
			set { this._rightBackChannelRelativeVolumeAdjustmentType = value; }
		}


		/// <summary>Gets/sets the relative, or difference,  volume for the Right Back channel.</summary>
		///<returns>A Short.</returns>
		public short RightBackChannelRelativeVolumeChange
		{
			get { return this._rightBackChannelRelativeVolumeChange; }
			set { this._rightBackChannelRelativeVolumeChange = value; }
		}

		/// <summary>Gets/sets the relative peak volume of the Right channel.</summary>
		///<returns>A Short.</returns>
		public short RightChannelPeakVolume
		{
			get { return this._rightChannelPeakVolume; }
			set { this._rightChannelPeakVolume = value; }
		}



		/// <summary>Gets/sets whether or not the relative volume of the Right channel should be incremented or decremented.</summary>
		/// <returns>A RelativeVolumeAdjustmentType enumerated value.</returns>
		public RelativeVolumeAdjustmentType RightChannelRelativeVolumeAdjustmentType
		{
			get { return this._rightChannelRelativeVolumeAdjustmentType; }
			set { this._rightChannelRelativeVolumeAdjustmentType = value; }
		}

		/// <summary>Gets/sets the relative, or difference,  volume for the Right channel.</summary>
		///<returns>A Short.</returns>
		public short RightChannelRelativeVolumeChange
		{
			get { return this._rightChannelRelativeVolumeChange; }
			set { this._rightChannelRelativeVolumeChange = value; }
		}
	}
}
