using System;

namespace DuplicateMusicFinder2.Media
{
    /// <summary>
    /// 媒体信息。
    /// 排序时较大的文件在前，大小相同时无损的在前（优先选择较大的、无损的）
    /// </summary>
    public class MediaInfo : IComparable<MediaInfo>
    {
        /// <summary>
        /// 缓存中的编号
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 用于比较的标题（插件可能将其拆分为多个）
        /// </summary>
        public string[] Title { get; set; }

        /// <summary>
        /// 用于比较的歌手（插件可能将其拆分为多个）
        /// </summary>
        public string[] Artist { get; set; }

        /// <summary>
        /// 标签中原始的标题
        /// </summary>
        public string OrginalTitle { get; set; }

        /// <summary>
        /// 标签中原始的歌手
        /// </summary>
        public string OrginalArtist { get; set; }

        public string Album { get; set; }
        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public DateTime LastModifyTime { get; set; }

        /// <summary>
        /// 是否无损
        /// </summary>
        public bool IsLoseless { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// 是否在结果列表中被勾选
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// A null other sorts before any instance. Size decides first, and on equal size false &lt;
        /// true, so a lossless file compares greater. Example: 5 MB lossy vs 5 MB lossless gives
        /// -1; 6 MB lossy vs 5 MB lossless gives 1.
        /// </summary>
        public int CompareTo(MediaInfo other)
        {
            if (other == null)
                return 1;
            int result = FileSize.CompareTo(other.FileSize);
            return result != 0 ? result : IsLoseless.CompareTo(other.IsLoseless);
        }
    }
}
