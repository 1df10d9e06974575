/*
 * Reads FLAC tags into a MediaInfo record, returning null when the tagger cannot open the file.
 */
using System;
using FSLib.Media.TagInfo.FLAC;
using FSLib.Media.TagInfo;
using System.Web;
namespace DuplicateMusicFinder2.Media.MediaInfoProviders
{
    /// <summary>
    /// FLAC媒体信息提供者。
    /// 支持解析FLAC标签数据块
    /// </summary>
    public class FlacTagProvider  : MediaBase, IMediaInfoProvider
    {
        #region IMediaInfoProvider 成员

        public MediaInfo GetInfo(string fullPath)
        {
            FlacTagger tag = null;
            try
            {
                // Any exception while building the tagger is logged and turned into a null result,
                // which ScanFiles in the task executor skips.
                tag = new FlacTagger(fullPath);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());

                return null;
            }

            // Missing tags become empty strings, and FileSize is the tagger's Length cast to int.
            MediaInfo info = new MediaInfo()
            {
                Album = tag.Album ?? "",
                OrginalTitle = tag.Title ?? "",
                OrginalArtist = tag.Artist ?? "",
                FilePath = fullPath,
                FileSize = (int)tag.Length,
                IsLoseless = true
            };

            // Title and Artist start as one-item arrays of the raw tag values, which plugins may
            // later expand.
            info.Title = new string[] { info.OrginalTitle };
            info.Artist = new string[] { info.OrginalArtist };

            return info;
        }



        public override string[] SupportedExtensions
        {
            // The extension has no leading dot, which matches how CheckExtension trims the dot
            // before comparing.
            get { return new string[] { "flac" }; }
        }

        #endregion
    }
}
