/*
 * Reads the tags of an OGG file into a MediaInfo record. On a read failure it logs the error and
 * returns null instead of throwing.
 */
using System;
using FSLib.Media.TagInfo.FLAC;

namespace DuplicateMusicFinder2.Media.MediaInfoProviders
{
    using Task;
    /// <summary>
    /// OGG reader
    /// </summary>
    internal class OggTagProvider : MediaBase, IMediaInfoProvider
    {
        #region IMediaInfoProvider 成员

        public MediaInfo GetInfo(string fullPath)
        {
            OggTagger tag = null;
            // If the tagger constructor throws, the exception text is logged and null is returned,
            // so callers must handle a null result.
            try
            {
                tag = new OggTagger(fullPath);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return null;
            }
            // Missing album, title or artist tags become empty strings. The path is the one passed
            // in, and the length is cast to int.
            var info = new MediaInfo
                           {
                               Album = tag.Album ?? "",
                               OrginalTitle = tag.Title ?? "",
                               OrginalArtist = tag.Artist ?? "",
                               FilePath = fullPath,
                               FileSize = (int) tag.Length,
                               IsLoseless = false
                           };
            // One-item arrays give plugins a list they can filter, while the original fields stay
            // unchanged.
            info.Title = new[] { info.OrginalTitle };
            info.Artist = new[] { info.OrginalArtist };

            return info;
        }

        public override string[] SupportedExtensions
        {
            get { return new string[] { "ogg" }; }
        }

        #endregion
    }
}
