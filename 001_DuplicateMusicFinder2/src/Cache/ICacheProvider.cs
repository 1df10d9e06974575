/*
 * Declares the media-record cache that lets unchanged files skip re-reading: it loads every stored
 * record, adds and deletes records, and reports its size and item count.
 */
using System.Collections.Generic;
using DuplicateMusicFinder2.Media;

namespace DuplicateMusicFinder2.Cache
{
    /// <summary>
    /// 缓存提供者接口。
    /// 用于加快运行速度
    /// </summary>
    public interface ICacheProvider
    {
        void Startup();
        List<MediaInfo> LoadCacheItems();
        void Add(List<MediaInfo> items);
        void Delete(List<MediaInfo> delete);
        void Delete(MediaInfo delete);
        void Clear();
        void Compress();
        long DbSize { get; }
        long ItemCount { get; }
        void Shutdown();
    }
}
