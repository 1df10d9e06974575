using System;
using System.IO;
namespace FSLib.Media.TagInfo
{


  /// <summary>
  /// Summary description for MPEGFrameInfo.
  /// </summary>
  public class MPEGFrameInfo:MetaData
  {
    private TimeSpan _duration;
    private short _bitrate;
    private int _frequency;
    private LevelTypes _level;
    private LayerTypes _layer;
    private bool _protectionFlag;
    private ModeTypes _channelMode;
    private bool _copyRightFlag;
    private bool _originalFlag;
    private EmphasisTypes _emphasis;
    private bool _paddingFlag;
    private bool _privateFlag;
    private long _firstAudioFrameIndex;
    private VBRInfo _vbrInfo;
    private MPEGInfoException _exception;

    /// <summary>
    /// Creates a new MPEGFrameInfo object.
    /// </summary>
    /// <param name="reader">The System.IO.BinaryReader representing the audio file</param>
    /// <param name="lastAudioFrameOffset">The MP3 audio frame length of the last audio frame</param>
    internal MPEGFrameInfo(BinaryReader reader,int lastAudioFrameOffset)
    {
      _duration=TimeSpan.Zero;
      _level=LevelTypes.Unknown;
      _layer=LayerTypes.Unknown;
      _channelMode=ModeTypes.Unknown;
      _emphasis=EmphasisTypes.Unknown;

      try
      {

        do
        {
          
        }while(reader.ReadByte()!=0xFF || reader.ReadByte()<0xE0);
        

        // The position is moved back over the two sync bytes so Read starts at the 0xFF.
        _firstAudioFrameIndex=reader.BaseStream.Position-2;


        // The audio length excludes anything before the first frame and lastAudioFrameOffset bytes
        // at the end.
        long length=GetAudioDataLength(reader.BaseStream.Length,_firstAudioFrameIndex,lastAudioFrameOffset);
        Read(reader,length,_firstAudioFrameIndex);
      }
      catch(EndOfStreamException)
      {
        _firstAudioFrameIndex=-1;
        _vbrInfo=new VBRInfo();
        // If no sync is found before the end of the stream, an empty file throws. A non-empty file
        // only records MPEGInfoNotFoundException, and FirstAudioFrameIndex is -1.
        if(reader.BaseStream.Length<=0)
        {
          throw new ID3ZeroLengthFileException();
        }
        else
        {
          _exception=new MPEGInfoNotFoundException(this);
        }
      }
    }

    /// <summary>
    /// Creates a new MPEGFrameInfo object.
    /// </summary>
    /// <param name="reader">The System.IO.BinaryReader representing the audio file</param>
    /// <param name="length">The length of the audio data</param>
    /// <param name="startPosition">The position where the audio data starts</param>
    internal MPEGFrameInfo(BinaryReader reader,long length,long startPosition)
    {
      _duration=TimeSpan.Zero;
      _level=LevelTypes.Unknown;
      _layer=LayerTypes.Unknown;
      _channelMode=ModeTypes.Unknown;
      _emphasis=EmphasisTypes.Unknown;

      Read(reader,length,startPosition);
    }

    private static EmphasisTypes GetEmphasis(byte value)
    {
      EmphasisTypes emphasis=EmphasisTypes.None;
      switch(GetValueFromBits(value, 0, 2))
      {
        case 0x00:
          return EmphasisTypes.None;
        case 0x01:
          return EmphasisTypes.Emphasis5015ms;
        case 0x02:
          return EmphasisTypes.None; //reserved
        case 0x03:
          return EmphasisTypes.CCITTj17;
        default:
          return emphasis;
      }
    }

    private static int GetFrequency(LevelTypes lvType, byte byteValue)
    {
      int frequency=0;
      byte searchValue=GetValueFromBits(byteValue, 2, 2);
      switch(lvType)
      {
        //defined in the Mpeg Header Documentation
        case LevelTypes.MPEG1:
          switch(searchValue)
          {
            case 0x00:
              return 44100;
            case 0x01:
              return 48000;
            case 0x02:
              return 32000;
            case 0x03:
              return 0; //reserved
            default:
              return frequency;
          }
        case LevelTypes.MPEG2_5:
          //MPEG 2.5 rates are half of the MPEG 2 ones: 11025, 12000 and 8000
          return GetFrequency(LevelTypes.MPEG2, byteValue)/2;
        case LevelTypes.MPEG2:
          switch(searchValue)
          {
            case 0x00:
              return 22050;
            case 0x01:
              return 24000;
            case 0x02:
              return 16000;
            case 0x03:
              return 0; //reserved
            default:
              return frequency;
          }
        default:
          return frequency;
      }
    }

    /// <summary>
    /// Gets a bit rate from its coded value
    /// </summary>
    /// <param name="lvType">The mpeg audio level</param>
    /// <param name="lyType">The mpeg audio layer</param>
    /// <param name="byteValue">The coded value</param>
    /// <returns>The bit rate</returns>
    private static short GetBitRate(LevelTypes lvType,LayerTypes lyType,byte byteValue)
    {
      short bitrate=0; //will return this value if no corresponding case is foud
      byte searchValue=GetValueFromBits(byteValue, 4, 4);

      //switches should stay this way for better visibility 
      switch(lvType)
      {
        case LevelTypes.MPEG1:
          switch(lyType)
          {
            case LayerTypes.MPEGLayer1:
              //Each case is a value that is defined in the Mpeg header documentation
              switch(searchValue)
              {
                case 0x00:
                  return 0;
                case 0x01:
                  return 32;
                case 0x02:
                  return 64;
                case 0x03:
                  return 96;
                case 0x04:
                  return 128;
                case 0x05:
                  return 160;
                case 0x06:
                  return 192;
                case 0x07:
                  return 224;
                case 0x08:
                  return 256;
                case 0x09:
                  return 288;
                case 0x0A:
                  return 320;
                case 0x0B:
                  return 352;
                case 0x0C:
                  return 384;
                case 0x0D:
                  return 416;
                case 0x0E:
                  return 448;
                case 0x0F:
                  return 0; //reserved
                default:
                  return bitrate;
              }
            case LayerTypes.MPEGLayer2:
              switch(searchValue)
              {
                case 0x00:
                  return 0;
                case 0x01:
                  return 32;
                case 0x02:
                  return 48; 
                case 0x03:
                  return 56;
                case 0x04:
                  return 64;
                case 0x05:
                  return 80;
                case 0x06:
                  return 96;
                case 0x07:
                  return 112;
                case 0x08:
                  return 128;
                case 0x09:
                  return 160;
                case 0x0A:
                  return 192;
                case 0x0B:
                  return 224;
                case 0x0C:
                  return 256;
                case 0x0D:
                  return 320;
                case 0x0E:
                  return 384;
                case 0x0F:
                  return 0; //reserved
                default:
                  return bitrate;
              }
            case LayerTypes.MPEGLayer3:
              switch(searchValue)
              {
                case 0x00:
                  return 0;
                case 0x01:
                  return 32;
                case 0x02:
                  return 40;
                case 0x03:
                  return 48;
                case 0x04:
                  return 56;
                case 0x05:
                  return 64;
                case 0x06:
                  return 80;
                case 0x07:
                  return 96;
                case 0x08:
                  return 112;
                case 0x09:
                  return 128;
                case 0x0A:
                  return 160;
                case 0x0B:
                  return 192;
                case 0x0C:
                  return 224;
                case 0x0D:
                  return 256;
                case 0x0E:
                  return 320;
                case 0x0F:
                  return 0; //reserved
                default:
                  return bitrate;
              }
            default:
              return bitrate;
          }
        case LevelTypes.MPEG2:
        case LevelTypes.MPEG2_5:
          switch(lyType)
          {
            case LayerTypes.MPEGLayer1:

              switch(searchValue)
              {
                case 0x00:
                  return 0;
                case 0x01:
                  return 32;
                case 0x02:
                  return 48;
                case 0x03:
                  return 56;
                case 0x04:
                  return 64;
                case 0x05:
                  return 80;
                case 0x06:
                  return 96;
                case 0x07:
                  return 112;
                case 0x08:
                  return 128;
                case 0x09:
                  return 144;
                case 0x0A:
                  return 160;
                case 0x0B:
                  return 176;
                case 0x0C:
                  return 192;
                case 0x0D:
                  return 224;
                case 0x0E:
                  return 256;
                case 0x0F:
                  return 0; //forbidden
                default:
                  return bitrate;
              }
              break;
            case LayerTypes.MPEGLayer2:
            case LayerTypes.MPEGLayer3:
              switch(searchValue)
              {
                case 0x00:
                  return 0;
                case 0x01:
                  return 8;
                case 0x02:
                  return 16;
                case 0x03:
                  return 24;
                case 0x04:
                  return 32;
                case 0x05:
                  return 40;
                case 0x06:
                  return 48;
                case 0x07:
                  return 56;
                case 0x08:
                  return 64;
                case 0x09:
                  return 80;
                case 0x0A:
                  return 96;
                case 0x0B:
                  return 112;
                case 0x0C:
                  return 128;
                case 0x0D:
                  return 144;
                case 0x0E:
                  return 160;
                case 0x0F:
                  return 0; //forbidden
                default:
                  return bitrate;
              }
              break;
            default:
              return bitrate;
          }
        default:
          return bitrate;
      }
    }

    //look at the bit rate portion of the following webpage for a breakdown
    /* http://www.datavoyage.com/mpgscript/mpeghdr.htm */

    //the following are just convenience functions


    //this gets the number represented by bitsCount bits of value, starting at lowBitIndex
    //(0 indexed from the right most bit). For instance with a value of 0xF0, a lowBitIndex of 4
    //and a bitsCount of 4 we get 1111, which is returned as 15

    private static byte GetValueFromBits(byte value,int lowBitIndex,int bitsCount)
    {
      // This subtracts the bits above the field, shifted back into place, from value shifted
      // right. For example, value 0xB4, low 2 and count 2 gives 45 - 44 = 1.
      return (byte)((value >> lowBitIndex)-((value >> (lowBitIndex+bitsCount))<<bitsCount));
    }



    private void Read(BinaryReader reader,long length,long startPosition)
    {
        _exception=null;
      reader.BaseStream.Position=startPosition;
      try
      {
        //signifies the beggining of a frame 11111111
        if(reader.ReadByte()==0xFF)
        {
          //check to see if the frame simply blank data, in which case it shouldn't
          //be counted
          byte header2=reader.ReadByte();
          // 224 is 0xE0, the three remaining sync bits of the second header byte.
          if(header2>=224)//11100000
          {
            
            byte header3=reader.ReadByte();
            byte header4=reader.ReadByte();
            
            

            //pass the byte value to each conversion function, to get a corresponding value
            _level=GetLevelType(header2); //get the level
            _layer=GetLayerType(header2); //get the layer
            _protectionFlag=GetProtectionFlag(header2);//get the protection flag
            // Level and Layer must be set before bitrate and frequency, because both lookups
            // depend on them.
            _bitrate=GetBitRate(Level,Layer,header3); //get the bitrate
            _frequency=GetFrequency(Level,header3); //get the frequency
            _paddingFlag=GetPaddingFlag(header3); //get the padding flag
            _privateFlag=GetPrivateFlag(header3); //get the private flag
            _channelMode=GetChannelMode(header4); //get the channel mode
            _copyRightFlag=GetCopyRightFlag(header4); //get the copyright flag
            _originalFlag=GetOriginalFlag(header4);//get the original flag
            _emphasis=GetEmphasis(header4); //get the emphasis
            _duration=GetDuration(_bitrate,length); //get the duration
            if(TimeSpan.Equals(TimeSpan.Zero,_duration))
            {
              _exception=new MPEGInvalidHeaderZeroDurationException(this);
            }

            // VBRInfo continues reading from the reader right after the four header bytes.
            _vbrInfo=new VBRInfo(reader,_frequency,_channelMode,_layer,_level);
          }
          else
          {
            _exception=new MPEGInvalidHeaderFormatException(this,startPosition);
          }
        }
        else
        {
          _exception=new MPEGInvalidHeaderFormatException(this,startPosition);
        }
      }
      catch(EndOfStreamException)
      {
        _exception=new MPEGInfoNotFoundException(this);
      }
    }


    private static bool GetOriginalFlag(byte value)
    {
      return  GetValueFromBits(value, 2, 1) > 0;
    }

    private static bool GetCopyRightFlag(byte value)
    {
      return   GetValueFromBits(value, 3, 1) > 0;
    }

    private static ModeTypes GetChannelMode(byte value)
    {
      ModeTypes mode=ModeTypes.Unknown;

      switch(GetValueFromBits(value, 6, 2))
      {
        case 0x00:
          return ModeTypes.Stereo;
        case 0x01:
          return ModeTypes.JointStereo;
        case 0x02:
          return ModeTypes.DualChannel;
        case 0x03:
          return ModeTypes.Mono;
        default:
          return mode;
      }
    }

    private static bool GetPrivateFlag(byte value)
    {
      return   GetValueFromBits(value, 0, 1) > 0;
    }

    private static bool GetPaddingFlag(byte value)
    {
      return  GetValueFromBits(value, 1, 1) > 0;
    }

    private static bool GetProtectionFlag(byte value)
    {
      // This reads bit 0 of the second header byte. The same bit position is read from the third
      // byte for the private flag.
      return   GetValueFromBits(value, 0, 1) > 0;
    }


    /// <summary>
    /// Gets the length of the audio data without ID3v1 tags, or ID3v2 tags
    /// </summary>
    /// <param name="fileLength">The entire length of the file</param>
    /// <param name="firstAudioFrameIndex">The first MP3 audio frame</param>
    /// <param name="lastAudioFrameOffset">The MP3 audio frame length of the last audio frame</param>
    /// <returns>the length of the audio data without ID3v1 tags, or ID3v2 tags</returns>
    public static long GetAudioDataLength(long fileLength,long firstAudioFrameIndex,int lastAudioFrameOffset)
    {
      return fileLength-firstAudioFrameIndex-lastAudioFrameOffset;
    }

    /// <summary>
    /// Gets the length of the MP3 in TimeSpan
    /// </summary>
    /// <param name="bitrate">The bitrate of the audio data</param>
    /// <param name="audioDataLength">The length of the audio data</param>
    /// <returns>The length of the MP3 in TimeSpan. Will return TimeSpan.Zero if the bitrate is 0.</returns>
    public static TimeSpan GetDuration(int bitrate,long audioDataLength) 
    {
      if(bitrate == 0)
      {
        return TimeSpan.Zero;
      }
      else
      {
        // The bitrate is in kbit/s, so bits divided by kbit/s gives milliseconds. For example,
        // 1,000,000 bytes at 128 gives 8,000,000 / 128 = 62,500 ms.
        return TimeSpan.FromMilliseconds((audioDataLength*8)/(double)bitrate);
      }
    }

    /// <summary>
    /// Returns the length of the audio frame (frame)
    /// </summary>
    /// <returns>the length of the audio frame</returns>
    public int GetFrameLength()
    {
      //uses slightly different formulas for layers 1 and layer 2 and layer 3
      //found at http://www.codeproject.com/useritems/GetFrameLength.asp
      //originally but moved to a different url, this url has the same
      //info though. . .may want to move it to a more centralized
      //location
      //the basic formula is the bitrate (bits per second) * the duration (seconds) equals
      //the number of bits in the frame. Dividing this value by 8 gives us the frame length in bytes
      //microseonds are 1/1000000 of a second
      int paddingSize;
      switch(_layer)
      {
        case LayerTypes.MPEGLayer1:
          if(!_paddingFlag)
          {
            paddingSize=0;
          }
          else
          {
            paddingSize=1;
          }
          // This computes ((12 × bitrate / frequency) + padding) × 4. The padding is one slot,
          // and the Layer 1 slot size is 4 bytes.
          return (int)Math.Round((12*((_bitrate*1000)/(double)_frequency)+paddingSize)*4);
        case LayerTypes.MPEGLayer2:
        case LayerTypes.MPEGLayer3:
          if(!_paddingFlag)
          {
            paddingSize=0;
          }
          else
          {
            paddingSize=1;
          }
          // This computes 144 × bitrate / frequency + padding, or 72 × for Layer 3 of MPEG 2 and
          // 2.5. For example, 128 kbit/s at 44100 Hz gives 417.96 + 0, floored to 417. A
          // frequency of 0 from a reserved code makes the division infinite.
          return (int)Math.Round(Math.Floor((_layer==LayerTypes.MPEGLayer3&&_level!=LevelTypes.MPEG1?72:144)*((_bitrate*1000)/(double)_frequency)+paddingSize));
        default:
          return 0;
      }
    }

    //look at the bit rate portion of the following webpage for a breakdown
    /* http://www.datavoyage.com/mpgscript/mpeghdr.htm */
    private static LayerTypes GetLayerType(byte value)
    {
      LayerTypes layer=LayerTypes.Unknown;
      // The two bits run in reverse order to the layer numbers, so 01 is Layer 3 and 11 is Layer
      // 1.
      switch(GetValueFromBits(value, 1, 2))
      {
          //just opposite
        case 0x00:
          return LayerTypes.Reserved;
        case 0x01:
          return LayerTypes.MPEGLayer3;
        case 0x02:
          return LayerTypes.MPEGLayer2;
        case 0x03:
          return LayerTypes.MPEGLayer1;
        default:
          return layer;
      }
    }

    private static LevelTypes GetLevelType(byte typeID)
    {
      LevelTypes level=LevelTypes.Unknown;
      switch(GetValueFromBits(typeID, 3, 2))
      {
        case 0x00:
          return LevelTypes.MPEG2_5;
        case 0x01:
          // 01 is a reserved version code, so it stays Unknown, and bitrate and frequency come out
          // as 0.
          return level;
        case 0x02:
          return LevelTypes.MPEG2;
        case 0x03:
          return LevelTypes.MPEG1;
        default:
          return level;
      }
    }

    public short Bitrate
    {
      get
      {
        return _bitrate;
      }
    }

    public bool CopyrightFlag
    {
      get
      {
        return _copyRightFlag;
      }
    }

    public TimeSpan Duration
    {
      get
      {
        return _duration;
      }
    }

    public EmphasisTypes Emphasis
    {
      get
      {
        return _emphasis;
      }
    }

    public MPEGInfoException Exception
    {
      get
      {
        return _exception;
      }
    }

    public long FirstAudioFrameIndex
    {
      get
      {
        return _firstAudioFrameIndex;
      }
    }

    public int Frequency
    {
      get
      {
        return _frequency;
      }
    }

    public LayerTypes Layer
    {
      get
      {
        return _layer;
      }
    }

    public LevelTypes Level
    {
      get
      {
        return _level;
      }
    }

    public ModeTypes Mode
    {
      get
      {
        return _channelMode;
      }
    }

    public bool OriginalFlag
    {
      get
      {
        return _originalFlag;
      }
    }

    public bool PaddingFlag
    {
      get
      {
        return _paddingFlag;
      }
    }

    public bool PrivateFlag
    {
      get
      {
        return _privateFlag;
      }
    }

    public bool ProtectionFlag
    {
      get
      {
        return _protectionFlag;
      }
    }


    public VBRInfo VBRInfo
    {
      get
      {
        return _vbrInfo;
      }
    }
    
  }
}
