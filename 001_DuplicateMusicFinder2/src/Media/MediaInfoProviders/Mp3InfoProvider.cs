/*
 * Reads the ID3 tag of an MP3 file and turns it into a MediaInfo record for the duplicate scan.
 * Title and artist are stored both as the original strings and as one-item arrays that later
 * plugins can filter.
 */
using FSLib.Media.TagInfo;
using DuplicateMusicFinder2.Task;

namespace DuplicateMusicFinder2.Media.MediaInfoProviders
{
    using Task;
    /// <summary>
    ///     MP3信息提取器
    /// </summary>
    internal class Mp3InfoProvider : MediaBase, IMediaInfoProvider
    {
        public override string[] SupportedExtensions
        {
            get { return new string[] { "mp3" }; }
        }

        /// <summary>
        /// 从目标文件获取媒体信息
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public MediaInfo GetInfo(string fullPath)
        {
            var tag = new UltraID3();
            // A failed read is not caught here, so its exception reaches the caller.
            tag.Read(fullPath);
            var info = new MediaInfo
                           {
                               Album = tag.Album,
                               OrginalTitle = tag.Title,
                               OrginalArtist = tag.Artist,
                               FilePath = tag.FileName,
                               FileSize = (int) tag.Size.Value,
                               IsSelected = false,
                               IsLoseless = false
                           };
            // Wrapping each value in a one-item array lets plugins such as the track-number filter
            // drop it later while the original stays intact.
            info.Title = new[] { info.OrginalTitle };
            info.Artist = new[] { info.OrginalArtist };
            return info;
        }
    }
}
