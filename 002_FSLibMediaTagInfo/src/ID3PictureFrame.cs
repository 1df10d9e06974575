/*
 * Reads and writes the attached-picture frame. The internal constructor splits the raw frame bytes
 * into encoding, MIME type, picture type, description and image data, and decodes the image with
 * System.Drawing; GetFrameBytes writes the same fields back in that order. Failures met while
 * decoding inside the try block are added to Exceptions rather than thrown, which leaves the
 * picture null so that IsSet reports false. Setting Picture, including through the public
 * constructor, derives MIMEType from the bitmap's format, so the MIME type that is written matches
 * the saved image bytes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace FSLib.Media.TagInfo
{
    public class ID3PictureFrame : ID3MIMETypeEncodingDescFrame
    {
        #region private consts

        private const string FRAME_ID = "APIC";
        private const string MIMETYPE_PREFIX = "image/";

        #endregion

        #region private member variables

        /// <summary>
        /// Decoded image; it stays null when no picture was given or decoding failed, and IsSet and
        /// ToString both check it.
        /// </summary>
        private Bitmap _picture;
        /// <summary>
        /// Holds the picture-type byte from the frame cast to PictureTypes, so it may carry a value
        /// that has no named member.
        /// </summary>
        private PictureTypes _pictureType;

        #endregion

        #region Constructor

        public ID3PictureFrame()
        {
        }

        /// <summary>
        /// Expects the frame body in this order: byte 0 is the text encoding, then a
        /// zero-terminated MIME type, one picture-type byte, the encoded description with its
        /// terminator, and image data up to the end of the array.
        /// </summary>
        internal ID3PictureFrame(byte[] bytesArray)
        {
            int startOfPictureBytes;
            TextEncodingTypes textEncoding = (TextEncodingTypes) bytesArray[0];
            TextEncodingType = textEncoding;
            // Despite its name this is the index of the zero that ends the MIME type. The
            // picture-type byte follows it and the description starts one byte later. Example: the
            // encoding byte, then 'image/png' at indices 1-9, then a zero gives 10, with the type
            // at 11 and the description from 12.
            int descriptionEndOffset = Array.IndexOf(bytesArray, (byte) 0, 1);
            var pictureTypeCode = bytesArray[descriptionEndOffset + 1];

            // The returned index is used as the exclusive end of the description, where its
            // terminator begins, because the length passed below is this index minus the start.
            int endOfDescriptionIndex = ID3Helper.FindTextEndIndex(bytesArray,
                descriptionEndOffset + 2,
                textEncoding);

            // Steps over the description terminator: one zero byte for ISO-8859-1, and two for
            // Unicode or any other encoding value. With the description ending at 13, the image
            // starts at 14 or at 15.
            switch (textEncoding)
            {
                case TextEncodingTypes.ISO88591:
                    startOfPictureBytes = endOfDescriptionIndex + 1;
                    break;
                case TextEncodingTypes.Unicode:
                    startOfPictureBytes = endOfDescriptionIndex + 2;
                    break;
                default:
                    startOfPictureBytes = endOfDescriptionIndex + 2;
                    break;
            }

            try
            {
                // Decodes bytes 1 up to the MIME terminator with the system default code page,
                // which is the same encoding GetFrameBytes uses to write them.
                MIMEType = Encoding.Default.GetString(bytesArray, 1, descriptionEndOffset - 1);
                _pictureType = (PictureTypes) pictureTypeCode;
                // The length is end minus start; for example, 13 - 10 - 2 = 1 description byte.
                Description = ID3Helper.GetID3FrameString(this,
                    bytesArray,
                    descriptionEndOffset + 2,
                    endOfDescriptionIndex - descriptionEndOffset - 2,
                    textEncoding);
                var tagImageStream = new MemoryStream(bytesArray,
                    startOfPictureBytes,
                    bytesArray.Length - startOfPictureBytes);
                // An empty remainder records a missing-picture error and leaves _picture null.
                if (tagImageStream.Length > 0)
                {
                    _picture = (Bitmap) Image.FromStream(tagImageStream);
                }
                else
                {
                    Exceptions.Add(new ID3v2MissingPictureException(this));
                }
            }
            catch (ID3TagException ex)
            {
                // Library tag exceptions are kept as they are instead of being replaced.
                Exceptions.Add(ex);
            }
            catch (Exception)
            {
                // Any other failure is recorded as an unrecognized picture format. This covers
                // data that System.Drawing cannot read as an image, and a computed picture offset
                // past the end of the array.
                Exceptions.Add(new ID3v2UnrecognizedPictureFormatException(this));
            }
        }

        /// <summary>
        /// The picture must not be null, because the Picture setter reads its RawFormat to set
        /// MIMEType.
        /// </summary>
        public ID3PictureFrame(Bitmap picture,
            PictureTypes type,
            string description,
            TextEncodingTypes textEncodingType)
        {
            Picture = picture;
            _pictureType = type;
            Description = description;
            TextEncodingType = textEncodingType;
        }

        #endregion

        /// <summary>
        /// Maps a System.Drawing format GUID to a MIME type by comparing string forms. Memory
        /// bitmaps and any unlisted format fall back to image/bmp.
        /// </summary>
        private string GetMIMEType(Guid guid)
        {
            string guidString = guid.ToString();
            if (guidString == ImageFormat.Bmp.Guid.ToString()) return "image/bmp";
            if (guidString == ImageFormat.MemoryBmp.Guid.ToString()) return "image/bmp";
            if (guidString == ImageFormat.Emf.Guid.ToString()) return "image/emf";
            if (guidString == ImageFormat.Exif.Guid.ToString()) return "image/exif";
            if (guidString == ImageFormat.Gif.Guid.ToString()) return "image/gif";
            if (guidString == ImageFormat.Icon.Guid.ToString()) return "image/icon";
            if (guidString == ImageFormat.Jpeg.Guid.ToString()) return "image/jpeg";
            if (guidString == ImageFormat.Png.Guid.ToString()) return "image/png";
            if (guidString == ImageFormat.Tiff.Guid.ToString()) return "image/tiff";
            if (guidString == ImageFormat.Wmf.Guid.ToString()) return "image/wmf";

            return "image/bmp";
        }

        /// <summary>
        /// Writes the fields in the order the parsing constructor reads them. A picture must be
        /// present, since _picture is used without a null check.
        /// </summary>
        internal override byte[] GetFrameBytes()
        {
            byte[] mimebytes = Encoding.Default.GetBytes(MIMEType);
            byte[] descriptionBytes = ID3Helper.GetID3FrameStringBytes(this, Description, TextEncodingType);

            var pictureBytesStream = new MemoryStream();
            // A bitmap created in memory has no encoder for its own format, so it is saved as BMP,
            // which matches the image/bmp that GetMIMEType gives it. Other images are re-encoded
            // in their original format.
            if (_picture.RawFormat.Guid != ImageFormat.MemoryBmp.Guid)
                _picture.Save(pictureBytesStream, _picture.RawFormat);
            else
                _picture.Save(pictureBytesStream, ImageFormat.Bmp);

            byte[] pictureByteArray = pictureBytesStream.ToArray();

            var framedata = new MemoryStream();
            var bw = new BinaryWriter(framedata);
            BinaryWriter finalOut = bw;

            finalOut.Write((byte) TextEncodingType);
            finalOut.Write(mimebytes);
            // BinaryWriter writes this char with its default UTF-8 encoding as a single zero byte,
            // which ends the MIME type.
            finalOut.Write('\0');
            finalOut.Write((byte) _pictureType);
            // Any terminator after the description must come from the helper's bytes, because none
            // is written here before the image data.
            finalOut.Write(descriptionBytes);
            finalOut.Write(pictureByteArray);
            finalOut = null;

            return framedata.ToArray();
        }

        /// <summary>
        /// Builds a new list on each call of 21 DictionaryEntry pairs. Each pair is keyed by a
        /// PictureTypes value and holds a readable label, in the order added below rather than by
        /// enum value.
        /// </summary>
        public static ArrayList PictureTypeList()
        {
            var PictureTypeArrayList = new ArrayList();

            DictionaryEntry de;
            de = new DictionaryEntry(PictureTypes.BrightColouredFish, "A bright coloured fish");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Artist, "Artist/performer");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.BandLogo, "Band/artist logotype");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Band, "Band/Orchestra");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Composer, "Composer");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Conductor, "Conductor");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.CoverFront, "Cover (front)");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.CoverBack, "Cover (back)");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.DuringRecording, "During recording");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.DuringPerformance, "During performance");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.FileIcon, "File Icon (32x32 pixel PNG only)");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.OtherFileIcon, "File Icon (Other)");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Illustration, "Illustration");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.LeadArtist, "Lead artist/lead performer/soloist");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Leaflet, "Leaflet page");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Lyricist, "Lyricist/text writer");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Media, "Media (e.g. lable side of CD)");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.VideoScreenCapture, "Movie/video screen capture");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.Other, "Other");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.PublisherLogo, "Publisher/Studio logotype");
            PictureTypeArrayList.Add(de);

            de = new DictionaryEntry(PictureTypes.RecordingLocation, "Recording Location");
            PictureTypeArrayList.Add(de);

            return PictureTypeArrayList;
        }

        /// <summary>
        /// Reports 0x0 when no picture is held, then appends the base class text.
        /// </summary>
        public override string ToString()
        {
            int PictureHeight;
            int PictureWidth;

            if (_picture != null)
            {
                PictureWidth = _picture.Width;
                PictureHeight = _picture.Height;
            }
            else
            {
                PictureWidth = 0;
                PictureHeight = 0;
            }

            return string.Format("Size: {0}x{1}; Type: '{2}'; {3}",
                PictureWidth,
                PictureHeight,
                _pictureType.ToString(),
                base.ToString());
        }

        #region public properties

        public override string FrameDescription
        {
            get { return "Attached picture"; }
        }

        public override string FrameID
        {
            get { return FRAME_ID; }
        }

        public override string FrameName
        {
            get { return "Picture"; }
        }

        public override FrameTypes FrameType
        {
            get { return FrameTypes.Picture; }
        }

        /// <summary>
        /// True only when a bitmap is held, so a frame whose image was empty or failed to decode
        /// counts as unset.
        /// </summary>
        public override bool IsSet
        {
            get { return !(_picture == null); }
        }

        /// <summary>
        /// Setting also refreshes MIMEType from the new bitmap's format; a null value throws when
        /// RawFormat is read.
        /// </summary>
        public Bitmap Picture
        {
            get { return _picture; }
            set
            {
                _picture = value;
                MIMEType = GetMIMEType(_picture.RawFormat.Guid);
            }
        }

        /// <summary>
        /// A plain accessor with no range check on the picture type.
        /// </summary>
        public PictureTypes Type
        {
            get { return _pictureType; }
            set { _pictureType = value; }
        }

        #endregion
    }
}
