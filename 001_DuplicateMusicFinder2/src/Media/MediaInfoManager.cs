/*
 * Holds one shared set of media info providers and picks which of them a scan uses. The singleton
 * gathers all provider instances when it is created. Startup and Shutdown pass through to each
 * provider. InitializeProvider must run for a project before GetMediaInfo, which asks the enabled
 * providers in turn and returns the first result that is not null.
 */
using System;
using System.Linq;
using FSLib;
namespace DuplicateMusicFinder2.Media
{
    /// <summary>
    /// 媒体信息管理器
    /// </summary>
    public class MediaInfoManager
    {
        public static MediaInfoManager Instance
        {
            get;private set;
        }

        static MediaInfoManager()
        {
            Instance = new MediaInfoManager();
            _log = log4net.LogManager.GetLogger(typeof(MediaInfoManager));
        }

        static log4net.ILog _log;
        private IMediaInfoProvider[] _providers;
        /// <summary>
        /// Static and set per project by InitializeProvider; GetMediaInfo reads only this array,
        /// not all providers.
        /// </summary>
        private static IMediaInfoProvider[] _enabledProvider;

        private MediaInfoManager()
        {
            _providers = Utility.GetAllTypeInstanceFromAssembly<IMediaInfoProvider>();
        }

        /// <summary>
        /// 获得所有可用的媒体信息提供器
        /// </summary>
        public IMediaInfoProvider[] Providers
        {
            get
            {
                return _providers;
            }
        }


        public void Startup(IOSys.IStorageProvider storage)
        {
            Providers.ForEach(s => s.Startup(storage));
        }

        public void Shutdown()
        {
            Providers.ForEach(s => s.Shutdown());
        }

        /// <summary>
        /// 获得指定项目的处理器
        /// </summary>
        /// <param name="project"></param>
        public static void InitializeProvider(Task.ScanProject project)
        {
            // A provider is enabled when the project's FileExtensions list holds its full type
            // name, not a file extension.
            _enabledProvider = (from s in Instance.Providers
                                where project.FileExtensions.Contains(s.GetType().FullName)
             select s).ToArray();
        }
        /// <summary>
        /// 获取媒体文件的信息
        /// </summary>
        /// <param name="uri">资源位置</param>
        /// <returns>媒体信息，如果无法读取，则返回null</returns>
        public static MediaInfo GetMediaInfo(string uri)
        {
			// Before InitializeProvider the array is null, so the loop throws; that exception,
			// like one from any provider, is logged here and null is returned without trying the
			// remaining providers.
			try
			{
				foreach (var provider in _enabledProvider)
				{
					if (provider.IsSupport(uri))
					{
						var result = provider.GetInfo(uri);
						// A null result lets the next provider that supports the path try.
						if (result != null)
						{
							return result;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_log.Error("读取媒体(" + uri + ")信息出错：" + ex.Message + " 详细信息：" + ex.ToString());
			}
            return null;
        }
    }
}
