/*
 * Checks a file's first 16 bytes against a fixed signature, then walks the header that follows.
 * Each sub-block whose 16-byte identifier StandardTagFrame or ExtTagFrame recognises goes to that
 * reader, and every other sub-block is skipped. ReadTag sets IsValidWMAFile and fills both frame
 * objects, which Artist, Album and Title read from.
 */
using System;
using System.Text;
using System.IO;
namespace FSLib.Media.TagInfo.WMA
{
    public class WMATagger
    {
        public static byte[] FileHeader { get; set; }
        public static string FileHeaderString { get; set; }

        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public bool IsValidWMAFile { get; set; }
        /// <summary>
        /// Tag size + 24 bytes (tag header)
        /// </summary>
        public UInt64 TagSize { get; set; }

        public StandardTagFrame StandardTagFrame { get; set; }
        public ExtTagFrame ExtTagFrame { get; set; }

        /// <summary>
        /// StandardTagFrame and ExtTagFrame stay null until ReadTag passes the signature check, so
        /// these throw NullReferenceException on a tagger that has not read a file.
        /// </summary>
        public string Artist { get { return StandardTagFrame.Artist; } }
        public string Album { get { return ExtTagFrame.Album; } }
        public string Title { get { return StandardTagFrame.Title; } }

        static WMATagger()
        {
            FileHeader = new byte[] { 0x30, 0x26, 0xb2, 0x75, 0x8e, 0x66, 0xcf, 0x11, 0xa6, 0xd9, 0x00, 0xAA, 0x00, 0x62, 0xCE, 0x6C };
            // The string form is built once here, so each ReadTag compares against the same
            // decoded value.
            FileHeaderString = System.Text.Encoding.ASCII.GetString(FileHeader);
        }

        public WMATagger()
        {

        }

        public WMATagger(string filepath)
        {
            ReadTag(filepath);
        }

        /// <summary>
        /// Read WMA tag
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public bool ReadTag(string filepath)
        {
            // Reset first so that a failed read on a reused instance never reports the previous
            // file as valid.
            IsValidWMAFile = false;

            if (!File.Exists(filepath))
                return false;
            FileStream fs = null;
            try
            {
                // Read access is enough, so a read-only file or one that another reader holds
                // opens; a file locked against reading returns false.
                fs = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (Exception)
            {
                return false;
            }
            
            FilePath = filepath;
            FileSize = fs.Length;
            // Thirty bytes covers the 16-byte signature, the 8-byte size and the 6 bytes skipped
            // below, the least the frame loop needs before it starts.
            if (fs.Length < 30)
            {
                fs.Close();
                return false;
            }
            byte[] buffer = new byte[16];
            fs.Read(buffer, 0, 16);
            if (System.Text.Encoding.ASCII.GetString(buffer) != FileHeaderString)
            {
                fs.Close();
                return false;
            }
            // A truncated frame throws inside the loop; the file is closed all the same.
            try
            {
                BinaryReader binread = new BinaryReader(fs);
                TagSize = binread.ReadUInt64();
                StandardTagFrame = new StandardTagFrame();
                ExtTagFrame = new ExtTagFrame();
                // Skips 6 bytes so the stream stands at offset 30, where the loop reads the first
                // sub-block identifier.
                fs.Seek(6, SeekOrigin.Current);
                string headerString;
                // Stops at TagSize, which counts from the file start, or at the end of the file.
                // Each reader or SkipFrame must move the position forward, or the loop never ends.
                while (fs.Position < (long)TagSize && fs.Position < FileSize)
                {
                    binread.Read(buffer, 0, 16);
                    headerString = System.Text.Encoding.ASCII.GetString(buffer);
                    if (StandardTagFrame.IsValidFrame(headerString))
                    {
                        StandardTagFrame.ReadFrameInfo(binread);
                    }
                    else if (ExtTagFrame.IsValidFrame(headerString))
                    {
                        ExtTagFrame.ReadFrameInfo(binread);
                    }
                    else
                    {
                        FrameBase.SkipFrame(binread);
                    }
                }
                IsValidWMAFile = true;
                fs.Close();
                return true;
            }
            finally
            {
                fs.Close();
            }
        }
    }
}
