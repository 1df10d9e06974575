using System;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo
{

  /// <summary>
  /// Summary description for ID3v1Tag.
  /// </summary>
  public class ID3v1Tag:MetaData,ITag
  {
    private const int ID3V1TAGLENGTH=128;
    private const byte ID3V1TRACKNUM=9;
    private const byte ID3V1NULL=0;




    private string _artist=string.Empty;
    private string _title=string.Empty;
    private string _album=string.Empty;
    private System.Nullable<short> _year;
    private string _comments=string.Empty;
    private System.Nullable<byte> _trackNumber;
    private byte _genre=GenreInfoCollection.UnknownID3v1GenreNum;
    private bool _writeFlag;
    private bool _foundTag;
    private bool _lyrics3v2FoundFlag;
    private int _lyricsLength;
    private ID3TagExceptionCollection _exception=new ID3TagExceptionCollection();

    private Encoding _stringEncode=Encoding.ASCII;


    private string _fileName;
    internal ID3v1Tag(BinaryReader reader,string fileName)
    {
      _fileName=fileName;
      long length=reader.BaseStream.Length;
      if(length>=ID3V1TAGLENGTH)
      {
        // The ID3v1 tag is the last 128 bytes. Files shorter than that are treated as having no
        // tag.
        reader.BaseStream.Seek(ID3V1TAGLENGTH*-1,SeekOrigin.End);

        // ReadChars depends on the reader's encoding. Its byte count here assumes a single-byte
        // encoding.
        string tag=new string(reader.ReadChars(3));

        if(tag=="TAG")
        {

          byte[] strBuff=new byte[30];

          System.Nullable<short> tempYear=null;

          _foundTag=true;
          //Tag found so set write flag
          _writeFlag=true;

          //the 'TAG' ID3V1Identifier should have already been pulled off by the previous check for'TAG',
          //i. hence the 30 byte array size


          //Read the Song Title from the tag
          int count=reader.Read(strBuff,0,30);
          _title=GetTrimedString(ID3Helper.GetNativeEncoding().GetString(strBuff,0,count));

          //Read the Artist from the tag
          count=reader.Read(strBuff,0,30);
          _artist=GetTrimedString(ID3Helper.GetNativeEncoding().GetString(strBuff,0,count));

          //Read the Album from the tag
          count=reader.Read(strBuff,0,30);
          _album=GetTrimedString(ID3Helper.GetNativeEncoding().GetString(strBuff,0,count));

          //Read the Year from the tag
          count=reader.Read(strBuff,0,4);

          
          string tempYearText=GetTrimedString(ID3Helper.GetNativeEncoding().GetString(strBuff,0,count));
          
          try
          {            
            // A bad year is recorded in the exceptions collection rather than thrown, so the tag
            // can still load.
            tempYear=ID3Helper.ConvertStringToShort(tempYearText);
          }
          catch(FormatException)
          {
            _exception.Add(new ID3YearFormatException(this,tempYearText));
          }
          catch(OverflowException)
          {
            _exception.Add(new ID3YearFormatException(this,tempYearText));
          }

          try
          {
            Year=tempYear;
          }
          catch(ID3YearFormatException ex)
          {
            _exception.Add(ex);
          }


          //Read the Comment from the tag
          count=reader.Read(strBuff,0,30);
          //only the first count chars of strBuff are from the last read, so this ensures we don't get bad chars at the end from a longer read
          if(strBuff[28]!=ID3V1NULL)
          {
            _comments=ID3Helper.GetNativeEncoding().GetString(strBuff,0,count);
          }
          else
          {
              _comments = GetTrimedString(ID3Helper.GetNativeEncoding().GetString(strBuff, 0, 28));
              // The track is assigned through the property, so a value of 0 becomes null. The
              // comment stops at its first zero, as the other fields do.
              TrackNum = strBuff[29];
          }


          //Read the Genreand and conver it to a human readable genre with genreInfo
          _genre=reader.ReadByte();
          if(!GenreInfoCollection.IsValidGenre(_genre))
          {
            _exception.Add(new ID3InvalidGenreException(this,_genre));
          }


          //a file too short for the marker and its size (128+15=143) holds no Lyrics3V2 tag
          if(length>=143)
          {
            //move the internal positing 9 bytes back from the start of the tag, 128+9=137
            reader.BaseStream.Position=length-137;
            //read 9 bytes in, should just get the text for Lyrics200
            string Lyrics200=new string(reader.ReadChars(9));
            //if it's Lyrics200 then there are more Lyrics tags. . .see the documenation for
            //Lyrics3V2Tag
            _lyrics3v2FoundFlag=(Lyrics200=="LYRICS200");
          }

          //if there are lyrics tags, then we read six 0-9 chars that give the length of the Lyrics tag
          if(_lyrics3v2FoundFlag)
          {
            // The 6-digit size comes before the marker: 128 + 9 + 6 = 143. A non-digit value makes
            // int.Parse throw.
            reader.BaseStream.Position=length-143;
            string strLyricsLength=new string(reader.ReadChars(6));
            _lyricsLength=int.Parse(strLyricsLength);
          }




        }
      }
      else
      {
        _foundTag=false;
        _writeFlag=false;
      }
    }

    internal void ClearID3V1Tag()
    {
      if(_foundTag)
      {
        FileStream source=new FileStream(_fileName,FileMode.Open);
        //non-destructively 'clears' the tag by just changing the length
        //information
        source.SetLength(source.Length-ID3V1TAGLENGTH);
        source.Close();
      }
    }

    private static string GetTrimedString(string str)
    {
      int index=str.IndexOf('\0');

      if(index>-1)
      {
        return str.Substring(0,index);
      }
      else
      {
        return str;
      }
    }

    /// <summary>
    /// Gets the length of the ID3V1Tag
    /// </summary>
    /// <returns>The size of the ID3V1Tag including Lyrics3V2 data if found</returns>
    internal int GetID3V1TagLength()
    {
      if(!_foundTag) 
      {
        return 0;
      }
      int length=ID3V1TAGLENGTH;
      if(_lyrics3v2FoundFlag)
      {
        // The 15 bytes are the 6-digit size plus the 9-byte "LYRICS200" marker.
        length+=_lyricsLength+15;//_lyricsLength should be the length of the lyrics just between the Lyrics200 tag and the 5-9 length chars
      }
      return length;
    }

    public void Clear()
    {
      _album=string.Empty;
      _artist=string.Empty;
      _comments=string.Empty;
      _genre=GenreInfoCollection.UnknownID3v1GenreNum;
      _title=string.Empty;
      _trackNumber=null;
      _year=null;
    }

    public void SetGenre(string genreName)
    {
      if(genreName==string.Empty)
      {
        _genre=GenreInfoCollection.UnknownID3v1GenreNum;
      }
      else
      {
        int index=GenreInfoCollection.IndexOfName(genreName);
        if(index>-1)
        {

          // The genre's position in GenreInfoCollection becomes its byte code, so the list order
          // must match the ID3v1 numbering.
          _genre=(byte)index;
        }
        else
        {
          throw new ID3v1InvalidGenreStringException(this,genreName);
        }
      }
    }

    public void SetTrackNum(string trackNumText)
    {
      System.Nullable<byte> tempTrackNum;
      try
      {
        tempTrackNum=ID3Helper.ConvertStringToByte(trackNumText);
      }
      catch(FormatException)
      {
        throw new ID3TrackNumFormatException(this,trackNumText);
      }
      catch(OverflowException)
      {
        throw new ID3TrackNumFormatException(this,trackNumText);
      }

      TrackNum=tempTrackNum;
    }


    public void SetYear(string yearText)
    {
      System.Nullable<short> tempYear;
      try
      {
        //read as a short, as the tag's own year is read, so a year such as 2003 fits
        tempYear=ID3Helper.ConvertStringToShort(yearText);
      }
      catch(FormatException)
      {
        throw new ID3YearFormatException(this,yearText);
      }
      catch(OverflowException)
      {
        throw new ID3YearFormatException(this,yearText);
      }
      Year=tempYear;
    }

    public void Write()
    {
      long startLocation;

      FileStream fs=new FileStream(_fileName,FileMode.Open,FileAccess.ReadWrite);

      BinaryWriter br=new BinaryWriter(fs,ID3Helper.GetISOEncoding());
      if(_foundTag)
      {
        // An existing tag is overwritten in place. Otherwise the new tag is appended at the end of
        // the file.
        startLocation=br.BaseStream.Length-ID3V1TAGLENGTH;
      }
      else
      {
        startLocation=br.BaseStream.Length;
      }
      br.BaseStream.Position=startLocation;
      byte[] tag={(byte)'T',(byte)'A',(byte)'G'};
      br.Write(tag); //tag
      // PadRight only adds padding and never truncates. The setters are what keep each field
      // within its 30 or 28 characters.
      br.Write(ID3Helper.GetISOEncoding().GetBytes(_title.PadRight(30,'\0')));
      br.Write(ID3Helper.GetISOEncoding().GetBytes(_artist.PadRight(30,'\0')));
      br.Write(ID3Helper.GetISOEncoding().GetBytes(_album.PadRight(30,'\0')));
      // A null year prints as empty text, so four zero bytes are written.
      br.Write(ID3Helper.GetISOEncoding().GetBytes(_year.ToString().PadRight(4,'\0')));
      if(_trackNumber==null)
      {
        //fill out the comment as usual
        br.Write(ID3Helper.GetISOEncoding().GetBytes(_comments.PadRight(30,'\0')));
      }
      else
      {
        br.Write(ID3Helper.GetISOEncoding().GetBytes(_comments.PadRight(28,'\0')));
        // BinaryWriter.Write(char) encodes with the writer's encoding. With this single-byte
        // encoding it writes one zero byte.
        br.Write('\0');
        br.Write((byte)_trackNumber);
      }

      br.Write(_genre);
      br.Close();
      fs.Close();
      //the file holds a tag now, so the next Write overwrites it
      _foundTag=true;
    }


    public string Album
    {
      get
      {
        return _album;
      }
      set
      {
        if(value.Trim().Length>30)
        {
          throw new ID3v1AlbumTooLongException(this,value);
        }
        else
        {
          _album=value.Trim();
        }
      }
    }

    public string Artist
    {
      get
      {
        return _artist;
      }
      set
      {
        if(value.Trim().Length>30)
        {
          throw new ID3v1ArtistTooLongException(this,value);
        }
        else
        {
          _artist=value.Trim();
        }
      }
    }

    public string Comments
    {
      get
      {
        return _comments;
      }
      set
      {
        value=value.Trim();

        // The comment is trimmed before the check and before storing. Once a track number is set,
        // only 28 characters fit.
        if(value.Length>30)
        {
          throw new ID3v1CommentsTooLong30Exception(this,value);
        }
        else if(_trackNumber!=null && value.Length>28)
        {
          throw new ID3v1CommentsTooLong28Exception(this,value);
        }
        _comments=value;
      }
    }

    public ID3TagExceptionCollection Exceptions
    {
      get
      {
        return _exception;
      }
    }

    public bool FoundFlag
    {
      get
      {
        return _foundTag;
      }
    }

    public byte Genre
    {
      get
      {
        return _genre;
      }
      set
      {
        _genre=value;
      }
    }

    public string GenreName
    {
      get
      {
        return GenreInfoCollection.GetGenreName(_genre);
      }
    }

    public bool Lyrics3v2FoundFlag
    {
      get
      {
        return _lyrics3v2FoundFlag;
      }
    }

    public string Title
    {
      get
      {
        return _title;
      }
      set
      {
        if(value.Trim().Length>30)
        {
          throw new ID3v1TitleTooLongException(this,value);
        }
        _title=value.Trim();
      }
    }

    public System.Nullable<byte> TrackNum
    {
      get
      {
        return _trackNumber;
      }
      set
      {
        // This runs before the null check, so clearing the track number also throws while the
        // comment is longer than 28 characters.
        if(_comments.Length>28)
        {
          throw new ID3v1TrackNumberConflictWithCommentsException(this,_comments.Length);
        }
        else
        {
          if(value!=null)
          {
            // A track number of 0 is stored as null, because 0 means no track in ID3v1.1.
            if(value>0)
            {
              _trackNumber=value;
            }
            else
            {
              _trackNumber=null;              
            }
          }
          else
          {
            _trackNumber=null;          
          }
        }
      }
    }


    public bool WriteFlag
    {
      get
      {
        return _writeFlag;
      }
      set
      {
        _writeFlag=value;
      }
    }

    public System.Nullable<short> Year
    {
      get
      {
        return _year;
      }
      set
      {
        
        if(ID3Helper.CheckValueRange(value))
        {
          throw new ID3YearFormatException(this,value);
        }
        _year=value;
      }
    }
  }
}
