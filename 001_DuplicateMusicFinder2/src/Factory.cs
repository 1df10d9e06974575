/*
 * Lazily creates the single cache and storage providers from type names held in Config, using
 * reflection. Each instance is created on first access and then returned on every later access.
 */
using DuplicateMusicFinder2.Cache;
using DuplicateMusicFinder2.IOSys;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.Task;
using System;

namespace DuplicateMusicFinder2
{
    /// <summary>
    /// 工厂
    /// </summary>
    static class Factory
    {
        /// <summary>
        /// 得到实例的缓存
        /// </summary>
        public static ICacheProvider CacheProvider
        {
            get
            {
                if (_cache == null)
                {
                    // Type.GetType needs an assembly-qualified name for types outside this
                    // assembly; if the created type does not implement the interface, `as` gives
                    // null and the next access tries again.
                    _cache = Activator.CreateInstance(Type.GetType(Config.Instance.CacheTypeName)) as ICacheProvider;

                }
                return _cache;
            }
        }

        private static ICacheProvider _cache;


        public static IStorageProvider StorageProvider
        {
            get
            {
                if (_storage == null)
                {
                    _storage = Activator.CreateInstance(Type.GetType(Config.Instance.StorageTypeName)) as IStorageProvider;
                }
                return _storage;
            }
        }
        private static IStorageProvider _storage;
    }
}
