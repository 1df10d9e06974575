/*
 * Reads the stream properties and the Vorbis comment block of a FLAC file, and writes an edited
 * comment block back. Read checks the four-byte marker and decodes sample rate, channels, bit
 * depth and sample count from fixed offsets. It then walks the metadata block headers to the
 * comment block, parses its vendor string and NAME=value entries into the tag list, and records
 * where that block starts and ends. The properties and tag methods read and change only that
 * in-memory list, and nothing reaches disk until SaveTag. SaveTag rebuilds the block with
 * PackVorbisComment and copies the file around it through a temporary file, relying on the offsets
 * and header byte that a successful Read of the same file recorded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections.ObjectModel;

namespace FSLib.Media.TagInfo.FLAC
{
    public class FlacTagger : IVorbisComment
    {
        /// <summary>
        /// Path given to Read; SaveTag later reopens, replaces and renames this same path.
        /// </summary>
        private string filename;
        private byte channels;
        private int sample_rate;
        private string vendor;
        /// <summary>
        /// Size in bytes of the whole file at the time of Read, metadata included; SaveTag does not
        /// update it.
        /// </summary>
        private long length;
        /// <summary>
        /// Sample count taken from a 36-bit field of the stream header, which is why it needs a
        /// long.
        /// </summary>
        private long samples;
        private byte bits_per_sample;

        /// <summary>
        /// File position of the comment block's one-byte header; everything before it is copied
        /// unchanged on save.
        /// </summary>
        private long offsetStart;
        /// <summary>
        /// File position just past the comment block's data; copying of the rest of the file
        /// resumes here on save.
        /// </summary>
        private long offsetEnd;
        /// <summary>
        /// Header byte of the comment block as read, including its last-block flag; SaveTag writes
        /// it back unchanged so the block keeps its type and flag.
        /// </summary>
        private byte startHeader;

        /// <summary>
        /// Values by tag name, ordered by the default string comparer, which is also the order
        /// PackVorbisComment writes them in; one name may hold several values.
        /// </summary>
        private SortedList<string, List<string>> tags = new SortedList<string, List<string>>();

        private readonly byte[] fLaC = new byte[] { (byte)'f', (byte)'L', (byte)'a', (byte)'C' };

        /// <summary>
        /// Parsing happens at construction, so a file without the marker or without a comment block
        /// throws FormatException from the constructor.
        /// </summary>
        public FlacTagger(string filename)
        {
            Read(filename);
        }
        public void Read(string filename)
        {
            //reset;
            this.filename = filename;
            // Only the tag list is cleared up front; if parsing throws later, the tags read so far
            // and the fields already assigned remain.
            tags.Clear();

            FileStream fs = null;
            try
            {
                fs = new FileStream(this.filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                this.length = fs.Length;

                BinaryReader br = new BinaryReader(fs);

                // The first four bytes must equal the marker held in fLaC.
                if (!Helper.EqualArray(br.ReadBytes(4), this.fLaC))
                {
                    throw new FormatException(
                        string.Format("The file '{0}' is not a valid FLAC file.",filename));
                }

                // Offset 18 skips the marker (4), the first block's header (4) and its
                // minimum/maximum block and frame sizes (2+2+3+3), landing on the packed
                // sample-rate field; this assumes the stream-info block comes first.
                fs.Position = 18; //offset

                // These 8 bytes pack, big-endian, 20 bits of sample rate, 3 bits of channels minus
                // one, 5 bits of bits per sample minus one and 36 bits of sample count.
                byte[] tempByte = br.ReadBytes(8);

                //other information;
                this.sample_rate = tempByte[0];
                this.sample_rate = (this.sample_rate << 8) | tempByte[1];
                // Example: bytes 0x0A, 0xC4 and the high nibble 4 of byte 2 give 0x0AC4, then
                // 0xAC44 = 44100 Hz.
                this.sample_rate = (this.sample_rate << 4) | (tempByte[2] >> 4);
                // Bits 3 to 1 of byte 2 store channels minus one, so 001 gives 2 channels.
                this.channels = (byte)(((tempByte[2] >> 1) & 7) + 1);
                // The top bit of the 5-bit field is the low bit of byte 2 and the rest is the high
                // nibble of byte 3; 0 and 1111 give 15 + 1 = 16 bits.
                this.bits_per_sample = (byte)((((tempByte[2] & 1) << 4 | (tempByte[3] >> 4)) & 31) + 1);
                // The low nibble of byte 3 starts the 36-bit sample count and the next four bytes
                // are shifted in behind it.
                this.samples = (tempByte[3] & 15);
                this.samples = (this.samples << 8) | tempByte[4];
                this.samples = (this.samples << 8) | tempByte[5];
                this.samples = (this.samples << 8) | tempByte[6];
                this.samples = (this.samples << 8) | tempByte[7];

                // 42 = 4 marker bytes + 4 header bytes + 34 bytes of stream info, which is the
                // header byte of the second metadata block.
                fs.Position = 42; //offset

                while (true)
                {
                    this.startHeader = br.ReadByte();
                    // The top bit of a block header marks the last metadata block; the low seven
                    // bits are the block type.
                    bool isLast = (this.startHeader >> 7) == 1;
                    int type = this.startHeader & 0x7F;
                    // The type is tested before the last-block flag, so a comment block that is
                    // itself the last block is still found.
                    if (type == 4) //Vorbis Comment
                    {
                        break;
                    }

                    if (isLast)
                    {
                        throw new FormatException(
                            string.Format("Vorbis comment header not found in file '{0}'.", filename));
                    }

                    // Block lengths in headers are 24-bit big-endian; this local length shadows
                    // the field, which keeps the file size.
                    tempByte = br.ReadBytes(3);
                    int length = tempByte[0];
                    length = (length << 8) | tempByte[1];
                    length = (length << 8) | tempByte[2];
                    // Skips the block's body so the next ReadByte lands on the following header.
                    fs.Position += length;
                }

                // Minus one steps back over the header byte just read.
                this.offsetStart = fs.Position - 1;

                tempByte = br.ReadBytes(3);
                int commentBlockLength = tempByte[0];
                commentBlockLength = (commentBlockLength << 8) | tempByte[1];
                commentBlockLength = (commentBlockLength << 8) | tempByte[2];
                // offsetEnd uses the declared length even if it runs past the end of a truncated
                // file; blockEnd clamps to the real file length for the bounds checks below.
                this.offsetEnd = fs.Position + commentBlockLength;
                long blockEnd = Math.Min(this.offsetEnd, fs.Length);

                // Vorbis comment lengths are little-endian, which is what BinaryReader.ReadInt32
                // reads, unlike the big-endian block header.
                int vendorLength = br.ReadInt32();
                if (vendorLength < 0 || vendorLength > blockEnd - fs.Position)
                {
                    throw new FormatException(
                        string.Format("Invalid vendor string length in file '{0}'.", filename));
                }
                tempByte = br.ReadBytes(vendorLength);

                UTF8Encoding utf8 = new UTF8Encoding();

                this.vendor = utf8.GetString(tempByte);

                int commentCount = br.ReadInt32();
                // Each entry needs at least its 4-byte length field, so more than remaining/4
                // entries cannot fit; with 100 bytes left, 25 is the limit.
                if (commentCount < 0 || commentCount > (blockEnd - fs.Position) / 4)
                {
                    throw new FormatException(
                        string.Format("Invalid comment count in file '{0}'.", filename));
                }
                for (int i = 0; i < commentCount; i++)
                {
                    int commentLength = br.ReadInt32();
                    if (commentLength < 0 || commentLength > blockEnd - fs.Position)
                    {
                        throw new FormatException(
                            string.Format("Invalid comment length in file '{0}'.", filename));
                    }
                    tempByte = br.ReadBytes(commentLength);
                    string temp = utf8.GetString(tempByte);
                    // Only the first '=' splits, so TITLE=a=b gives name TITLE and content a=b;
                    // one entry without '=' rejects the whole file.
                    int split = temp.IndexOf('=');
                    if (split < 0)
                    {
                        throw new FormatException(
                            string.Format("Invalid comment field in file '{0}'.", filename));
                    }
                    string name = temp.Substring(0, split);
                    string content = temp.Substring(split + 1);
                    Helper.AddTag(tags, name, content);
                }

            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        public void SaveTag()
        {
            FileStream fs = null;
            FileStream fs2 = null;
            try{
                // FileShare.None keeps other openers out while the old content is copied.
                fs = new FileStream(this.filename, FileMode.Open, FileAccess.Read, FileShare.None);
                BinaryReader br = new BinaryReader(fs);

                // The marker and every metadata block before the comment block are copied byte for
                // byte.
                byte[] befTag = br.ReadBytes((int)this.offsetStart);

                byte[] vorTag = PackVorbisComment();
                // Four extra bytes for the block header: the saved header byte and a 24-bit
                // length.
                byte[] vorTagHeader = new byte[vorTag.Length + 4];

                vorTagHeader[0] = this.startHeader;
                // The shifts write the length big-endian: 300 bytes (0x00012C) become 0x00, 0x01,
                // 0x2C.
                vorTagHeader[1] = (byte)(vorTag.Length >> 16);
                vorTagHeader[2] = (byte)(vorTag.Length >> 8);
                vorTagHeader[3] = (byte)(vorTag.Length);

                vorTag.CopyTo(vorTagHeader, 4);

                // The new file is built beside the original under the same name plus .tmp;
                // FileMode.Create overwrites any file already there.
                fs2 = new FileStream(this.filename + ".tmp",
                    FileMode.Create, FileAccess.ReadWrite, FileShare.None);

                fs2.Write(befTag, 0, befTag.Length);
                fs2.Write(vorTagHeader, 0, vorTagHeader.Length);

                // Skips the old comment block; later metadata blocks and all audio are copied
                // unchanged, so the file size changes by the difference in block size.
                fs.Position = this.offsetEnd;

                int readCount = 4096;
                // vorTag is reused as a 4096-byte copy buffer.
                vorTag = new byte[readCount];
                while ((readCount = fs.Read(vorTag, 0, vorTag.Length)) > 0)
                {
                    fs2.Write(vorTag, 0, readCount);
                }

                // Both streams must be closed before the original can be deleted and the temporary
                // file renamed over it.
                fs.Close();
                fs2.Close();

                // Clearing attributes lets Delete succeed on a read-only file.
                File.SetAttributes(filename, FileAttributes.Normal);
                File.Delete(filename);

                File.Move(filename + ".tmp",filename);
                // The new comment block now ends here, so a later SaveTag copies from the right
                // place without another Read.
                this.offsetEnd = this.offsetStart + vorTagHeader.Length;
            }finally{

                // Closing again after the Close in the try block is harmless; these calls matter
                // when an exception skipped it.
                if (fs != null)
                {
                    fs.Close();
                }
                if (fs2 != null)
                {
                    fs2.Close();
                }
            }
        }

        private byte[] PackVorbisComment()
        {
            // This local list shadows the field; this.tags is the source and tags collects the
            // flattened entries.
            List<string> tags = new List<string>();

            // Entries come out in key order and, within a key, in value order: ARTIST:[X],
            // TITLE:[A,B] gives ARTIST=X, TITLE=A, TITLE=B.
            foreach (KeyValuePair<string, List<string>> pair in this.tags)
            {
                foreach (string str in pair.Value)
                {
                    tags.Add(pair.Key + "=" + str);   
                }
            }

            MemoryStream ms = new MemoryStream();

            BinaryWriter bw = new BinaryWriter(ms);

            UTF8Encoding utf8=new UTF8Encoding();

            byte[] temp = utf8.GetBytes(vendor);

            // BinaryWriter writes the Int32 lengths and count little-endian, the same layout Read
            // parses; each length is the UTF-8 byte count, not the character count.
            bw.Write(temp.Length);
            bw.Write(temp);

            bw.Write(tags.Count);

            for (int i=0;i<tags.Count;i++)
            {
                temp = utf8.GetBytes(tags[i]);
                bw.Write(temp.Length);
                bw.Write(temp);
            }

            return ms.ToArray();
        }

        #region Property
        public string FileName
        {
            get
            {
                return this.filename;
            }
        }

        public byte Channels
        {
            get
            {
                return this.channels;
            }
        }

        public int SampleRate
        {
            get
            {
                return this.sample_rate;
            }
        }
               

        public string Vendor
        {
            get
            {
                return this.vendor;
            }
        }

        /// <summary>
        /// Only 1, 2 and 6 channels have names; any other count gives Unknown.
        /// </summary>
        public string ChannelsMode
        {
            get
            {
                switch (this.channels)
                {
                    case 1:
                        return "Mono";
                    case 2:
                        return "Stereo";
                    case 6:
                        return "5.1";
                    default:
                        return "Unknown";
                }
            }
        }

        /// <summary>
        /// Returns the third space-separated word of the vendor string, so 'one two three' gives
        /// 'three'; a vendor with fewer than three words throws IndexOutOfRangeException.
        /// </summary>
        public string CodecVersion
        {
            get
            {
                string[] words = this.vendor.Split(' ');

                return words[2];
            }
        }

        public long Length
        {
            get
            {
                return this.length;
            }
        }

        public long Samples
        {
            get
            {
                return this.samples;
            }
        }

        /// <summary>
        /// Seconds as samples divided by sample rate, rounded to three decimals: 441000 samples at
        /// 44100 Hz give 10.0.
        /// </summary>
        public float Duration
        {
            get
            {
                return (float)Math.Round((double)this.samples / this.sample_rate, 3);
            }
        }

        /// <summary>
        /// Bits per second over the whole file, metadata included: 1,000,000 bytes over 10 s give
        /// 800000.
        /// </summary>
        public int BitrateAverage
        {
            get
            {
                return (int)Math.Round(this.length * 8.0 / this.Duration,0);
            }
        }

        /// <summary>
        /// Compressed size over the estimated uncompressed size; 1,000,000 / 1,764,044 is about
        /// 0.567.
        /// </summary>
        public float Ratio
        {
            get
            {
                return (float)this.length / (float)this.PCMFileLength;
            }
        }

        public byte BitsPerSample
        {
            get
            {
                return this.bits_per_sample;
            }
        }

        /// <summary>
        /// Estimates PCM bytes from the rounded Duration plus a fixed 44: 10 s × 44100 × 16 × 2 / 8
        /// = 1,764,000, plus 44 gives 1,764,044.
        /// </summary>
        public long PCMFileLength
        {
            get
            {
                return (long)Math.Round(
                      (this.Duration * this.sample_rate * 
                      this.bits_per_sample * this.channels / 8f) + 44.0
                      , 0);
            }
        }
  
	    #endregion Property

        #region Tag objects

        /// <summary>
        /// Each named tag property from here to the end of the region works the same way with its
        /// own upper-case key: get returns the first value or null, and set removes every value of
        /// that key before adding the new one, so assigning null deletes the tag.
        /// </summary>
        public string Title
        {
            get
            {
                if (this.tags.ContainsKey("TITLE"))
                {
                    return this.tags["TITLE"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("TITLE");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "TITLE", value);
                }
            }
        }

        public string Version
        {
            get
            {
                if (this.tags.ContainsKey("VERSION"))
                {
                    return this.tags["VERSION"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("VERSION");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "VERSION", value);
                }
            }
        }

        public string Album
        {
            get
            {
                if (this.tags.ContainsKey("ALBUM"))
                {
                    return this.tags["ALBUM"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("ALBUM");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "ALBUM", value);
                }
            }
        }

        public string TrackNumber
        {
            get
            {
                if (this.tags.ContainsKey("TRACKNUMBER"))
                {
                    return this.tags["TRACKNUMBER"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("TRACKNUMBER");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "TRACKNUMBER", value);
                }
            }
        }

        public string Artist
        {
            get
            {
                if (this.tags.ContainsKey("ARTIST"))
                {
                    return this.tags["ARTIST"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("ARTIST");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "ARTIST", value);
                }
            }
        }

        public string Performer
        {
            get
            {
                if (this.tags.ContainsKey("PERFORMER"))
                {
                    return this.tags["PERFORMER"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("PERFORMER");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "PERFORMER", value);
                }
            }
        }

        public string Copyright
        {
            get
            {
                if (this.tags.ContainsKey("COPYRIGHT"))
                {
                    return this.tags["COPYRIGHT"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("COPYRIGHT");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "COPYRIGHT", value);
                }
            }
        }

        public string License
        {
            get
            {
                if (this.tags.ContainsKey("LICENSE"))
                {
                    return this.tags["LICENSE"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("LICENSE");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "LICENSE", value);
                }
            }
        }

        public string Organization
        {
            get
            {
                if (this.tags.ContainsKey("ORGANIZATION"))
                {
                    return this.tags["ORGANIZATION"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("ORGANIZATION");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "ORGANIZATION", value);
                }
            }
        }

        public string Description
        {
            get
            {
                if (this.tags.ContainsKey("DESCRIPTION"))
                {
                    return this.tags["DESCRIPTION"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("DESCRIPTION");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "DESCRIPTION", value);
                }
            }
        }

        public string Genre
        {
            get
            {
                if (this.tags.ContainsKey("GENRE"))
                {
                    return this.tags["GENRE"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("GENRE");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "GENRE", value);
                }
            }
        }

        public string Date
        {
            get
            {
                if (this.tags.ContainsKey("DATE"))
                {
                    return this.tags["DATE"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("DATE");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "DATE", value);
                }
            }
        }

        public string Location
        {
            get
            {
                if (this.tags.ContainsKey("LOCATION"))
                {
                    return this.tags["LOCATION"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("LOCATION");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "LOCATION", value);
                }
            }
        }

        public string Contact
        {
            get
            {
                if (this.tags.ContainsKey("CONTACT"))
                {
                    return this.tags["CONTACT"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("CONTACT");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "CONTACT", value);
                }
            }
        }

        public string ISRC
        {
            get
            {
                if (this.tags.ContainsKey("ISRC"))
                {
                    return this.tags["ISRC"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("ISRC");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "ISRC", value);
                }
            }
        }

        public string Comment
        {
            get
            {
                if (this.tags.ContainsKey("COMMENT"))
                {
                    return this.tags["COMMENT"][0];
                }
                return null;
            }
            set
            {
                this.tags.Remove("COMMENT");
                if (value != null)
                {
                    Helper.AddTag(this.tags, "COMMENT", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// Keys are collected first because removing from a SortedList while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public void ClearNonOfficialTag()
        {
            List<string> keys=new List<string>();

            foreach (KeyValuePair<string, List<string>> pair in this.tags)
            {
                // A name is dropped with all its values when Helper.IsOfficialVorbisTag returns
                // false for it.
                if (!Helper.IsOfficialVorbisTag(pair.Key))
                {
                    keys.Add(pair.Key);   
                }
            }

            foreach (string str in keys)
            {
                this.tags.Remove(str);
            }
        }

        public void ClearAllTag()
        {
            this.tags.Clear();
        }

        /// <summary>
        /// Counts values, not names: TITLE with two values and ARTIST with one give 3.
        /// </summary>
        public int TagsCount
        {
            get
            {
                int count = 0;
                foreach (KeyValuePair<string, List<string>> pair in this.tags)
                {
                    count += pair.Value.Count;
                }
                return count;

            }
        }

        public ReadOnlyCollection<string> this[string key]
        {
            get
            {
                // Trimming and upper-casing first lets ' title' find TITLE; the result wraps the
                // live list, so later changes to that tag show through it, and a missing key gives
                // null.
                key = key.Trim().ToUpperInvariant();
                if (this.tags.ContainsKey(key))
                {
                    return this.tags[key].AsReadOnly();
                }
                return null;
            }
        }

        public void AddTag(string name, string content)
        {
            Helper.AddTag(this.tags ,name, content);
        }

        public bool RemoveTag(string name)
        {
            // Removes every value of the normalised name; returns false if the name was absent.
            return this.tags.Remove(name.Trim().ToUpperInvariant());
        }

        public bool RemoveTag(string name,int index)
        {
            name = name.Trim().ToUpperInvariant();

            // An unknown name or an index outside the value list changes nothing and returns
            // false.
            if ((this.tags.ContainsKey(name)) && (index >= 0) && (index < this.tags[name].Count))
            {
                this.tags[name].RemoveAt(index);
                // A name without values is dropped, as the properties expect a first value.
                if (this.tags[name].Count == 0)
                {
                    this.tags.Remove(name);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SetTag(string name, string content)
        {
            name = name.Trim().ToUpperInvariant();

            // Works only on names that already exist, replacing all their values with one trimmed
            // value; an unknown name is not added and gives false, so new names go through AddTag.
            if (this.tags.ContainsKey(name))
            {
                this.tags[name] = new List<string>(new string[] { content.Trim() });
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SetTag(string name, string content, int index)
        {
            name = name.Trim().ToUpperInvariant();

            if ((this.tags.ContainsKey(name)) && (index >= 0) && (index < this.tags[name].Count))
            {
                // Replaces only the value at index, trimmed; the other values of the name stay.
                this.tags[name][index] = content.Trim();
                return true;
            }
            else
            {
                return false;
            }
        }

        public SortedList<string, List<string>> GetAllTags()
        {
            // The copy has its own key set, but each value list is the same List instance as in
            // this tagger, so changing a list through the result changes what SaveTag writes.
            return new SortedList<string, List<string>>(this.tags);
        }
    }
}
