/*
 * Reads an optional Xing or Info header through a BinaryReader and exposes its frame count, byte
 * size, 100-byte table of contents and quality value. The reading constructor moves ahead by an
 * offset chosen from channel mode and level, and checks a four-character identifier. It then reads
 * only the fields whose flag bits are set. Duration comes from the frame count, a per-frame sample
 * count chosen from layer and level, and the caller's length.
 */
using System;
using System.IO;


namespace FSLib.Media.TagInfo
{

	/// <summary>Contains VBR information.</summary>
	public class VBRInfo : MetaData
	{
		private bool _foundFlag;
		private long? _frameCount;
		private long? _size;
		private byte[] _tableOfContents;
		private bool _tableOfContentsExists;
		private int? _qualityRating;
		private TimeSpan _duration;

		internal VBRInfo()
		{
			this._tableOfContents = new byte[101];
			this._foundFlag = false;
			this._frameCount = null;
			this._size = null;
			this._tableOfContentsExists = false;
			this._qualityRating = null;
		}


		internal VBRInfo(BinaryReader reader, int length, ModeTypes channelMode, LayerTypes layer, LevelTypes level)
		{
			this._tableOfContents = new byte[101];
			// GetHeaderStartIndex picks 32, 17 or 9 bytes, or 0 for an unrecognised mode or level,
			// and the reader moves forward from wherever the caller left it.
			int index = this.GetHeaderStartIndex(channelMode, level);
			reader.BaseStream.Position += index;

			string identifier = new string(reader.ReadChars(4));
			if ((identifier == "Xing" | identifier == "Info"))
			{
				this._foundFlag = true;

				//' offset 3
				reader.BaseStream.Position += 3;
				// Bits 0x1 to 0x8 select frames, bytes, table of contents and scale. A value of
				// 0x5, for example, means frames and table of contents, so the reader takes 4 and
				// then 100 bytes.
				byte flags = reader.ReadByte();

				bool framesFlag = ((flags & 0x1) == 0x1);
				bool bytesFlag = ((flags & 0x2) == 0x2);
				this._tableOfContentsExists = ((flags & 0x4) == 0x4);
				bool vbrScaleFlag = ((flags & 0x8) == 0x8);


				// The fields follow one another with no gaps, so each block must read exactly its
				// bytes in this order, or later fields come from the wrong position.
				if (framesFlag)
				{
					byte[] frames = reader.ReadBytes(4);
					this._frameCount = ID3Helper.GetByteValue(frames);
					this._duration = this.GetDuration(this._frameCount.Value, length, layer, level);
				}

				if (bytesFlag)
				{
					byte[] bytes = reader.ReadBytes(4);
					this._size = ID3Helper.GetByteValue(bytes);
				}

				if (this._tableOfContentsExists)
				{
					this._tableOfContents = reader.ReadBytes(100);
				}

				if (vbrScaleFlag)
				{
					byte[] scale = reader.ReadBytes(4);
					this._qualityRating = ID3Helper.GetByteValue(scale);
				}
			}
			else
			{ 
				this._foundFlag = false;
				this._frameCount = null;
				this._size = null;
				this._tableOfContentsExists = false;
				this._qualityRating = null;
			}
		}


		/// <summary>
		/// Returns samples per frame: 384 for Layer 1, 1152 for Layer 2 and for Layer 3 at MPEG1,
		/// 576 for Layer 3 at MPEG2 or 2.5, and otherwise 0, which makes the duration zero.
		/// </summary>
		private int GetFrameSize(LayerTypes layer, LevelTypes level)
		{
			int value = 0;

			switch (layer)
			{
				case LayerTypes.MPEGLayer1:
					return 384;
				case LayerTypes.MPEGLayer2:
					return 1152;
				case LayerTypes.MPEGLayer3:
					switch (level)
					{
						case LevelTypes.MPEG1:
							return 1152;
						case LevelTypes.MPEG2:
						case LevelTypes.MPEG2_5:
							return 576;
						default:
							return value;
					}
				default:
					return value;
			}
		}


		private int GetHeaderStartIndex(ModeTypes channelMode, LevelTypes level)
		{
			int value = 0;
			switch (channelMode)
			{
				case ModeTypes.Stereo:
				case ModeTypes.JointStereo:
				case ModeTypes.DualChannel:
					switch (level)
					{
						case LevelTypes.MPEG1:
							return 32;
						case LevelTypes.MPEG2:
						case LevelTypes.MPEG2_5:
							return 17;
						default:
							return value;
					}
				case ModeTypes.Mono:
					switch (level)
					{
						case LevelTypes.MPEG1:
							return 17;
						case LevelTypes.MPEG2:
						case LevelTypes.MPEG2_5:
							return 9;
						default:
							return value;
					}
				default:
					return value;
			}
		}


		/// <summary>
		/// For example, 1000 frames of Layer 3 MPEG1 with a length of 44100 give 1000 × 1152 /
		/// 44100 ≈ 26.12 seconds. With a zero length the quotient is infinite or NaN, and
		/// TimeSpan.FromMilliseconds throws.
		/// </summary>
		private TimeSpan GetDuration(long framecount, int length, LayerTypes layer, LevelTypes level)
		{
			int frameSize = this.GetFrameSize(layer, level);
			double seconds = (double)(framecount * frameSize) / (double)length;
			return TimeSpan.FromMilliseconds(seconds * 1000);
		}


        /// <summary>Gets the duration.</summary>
        public TimeSpan? Duration
        {
            // _duration is only computed when the frames flag was set, so otherwise this returns
            // null rather than a zero TimeSpan.
            get
            {
                if (this._frameCount != null)
                {
                    return this._duration;
                }
                return null;
            }
        }

		/// <summary>Gets whether or not the info tag was present.</summary>
		///<returns>A Boolean value indicating whether or not the info tag was present.</returns>
		public bool FoundFlag
		{
			get { return this._foundFlag; }
		}


		/// <summary>Gets the frame count.</summary>
		///<returns>A nullable Integer.</returns>
		public long? FrameCount
		{
			get { return this._frameCount; }
		}


		/// <summary>Gets the quality rating.</summary>
		public int? QualityRating
		{
			get { return this._qualityRating; }
		}


		/// <summary>Gets the size.</summary>
		///<returns>A nullable Integer.</returns>
		public long? Size
		{
			get { return this._size; }
		}


		/// <summary>Gets the table of contents.</summary>
		///<returns>
		/// An array of Bytes.  If TableOfContentsExists is false, a VBRInfoFieldDoesNotExistException is thrown.
		///</returns>
		public byte[] TableOfContents
		{
			get
			{
				// When no table was read, this throws instead of returning the placeholder array,
				// so check TableOfContentsExists first.
				if (this._tableOfContentsExists == false)
				{
					throw new VBRInfoFieldDoesNotExistException(this, VBRInfoFields.TableOfContents);
				}

				return this._tableOfContents;
			}
		}


		/// <summary>Gets whether or not the table of contents exists.</summary>
		///<returns>A Boolean value indicating whether or not the table of contents exists.</returns>
		public bool TableOfContentsExists
		{
			get { return this._tableOfContentsExists; }
		}
	}
}
