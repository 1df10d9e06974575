using System;
using DuplicateMusicFinder2.IOSys;

namespace DuplicateMusicFinder2.Media
{
    /// <summary>
    /// 媒体信息提供者接口。
    /// 用于获取指定路径的媒体信息
    /// </summary>
    public interface IMediaInfoProvider
    {
        /// <summary>
        /// 设置存储提供者
        /// </summary>
        IStorageProvider StorageProvider { set; }

        /// <summary>
        /// 检查本服务提供者是否支持指定的文件。
        /// </summary>
        /// <param name="url">表示资源路径的URL字符串。</param>
        /// <returns>如果支持，则返回true；否则返回false。</returns>
        bool IsSupport(string url);

        /// <summary>
        /// 获取媒体信息。
        /// </summary>
        /// <param name="fullPath">完整路径</param>
        /// <returns>媒体信息实例</returns>
        MediaInfo GetInfo(string fullPath);

        /// <summary>
        /// 启动之。
        /// </summary>
        /// <param name="storageProvider">使用的存储提供者</param>
        void Startup(IStorageProvider storageProvider);

        /// <summary>
        /// 终止之。
        /// </summary>
        void Shutdown();

        /// <summary>
        /// 支持的后缀名列表
        /// </summary>
        string[] SupportedExtensions { get; }
        /// <summary>
        /// Provider图标
        /// </summary>
        System.Drawing.Image Image { get; }
        string Author { get;  } 
        string Name {  get;  }
        string Desc {  get;  }
        string Version { get;  }
    }
}
