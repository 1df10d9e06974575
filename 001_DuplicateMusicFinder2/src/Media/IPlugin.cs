using System;

namespace DuplicateMusicFinder2.Media
{
    /// <summary>
    /// 媒体信息过滤器接口
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// 过滤媒体数据
        /// </summary>
        /// <param name="media">媒体信息</param>
        /// <returns>处理结果</returns>
        bool ProcessInfo(MediaInfo media);

        /// <summary>
        /// 过滤器优先级。
        /// 插件按 Pre、Spliter、After、Filter 的顺序执行。
        /// 如果返回 PluginPriority.Filter 则表示你所编写的插件就是一个过滤插件。
        /// </summary>
        PluginPriority Priority { get; }

        string Author { get;  }
        string Name { get; }
        string Version { get;  }
    }




    /// <summary>
    /// 过滤插件优先级。
    /// </summary>
    public enum PluginPriority
    {
        /// <summary>
        /// 过滤：最后执行，用于过滤无效的媒体信息
        /// </summary>
        Filter = 0,
        /// <summary>
        /// 后期处理：在分解处理之后执行
        /// </summary>
        After = 10,
        /// <summary>
        /// 分解处理：拆分媒体信息，生成新的匹配名字
        /// </summary>
        Spliter = 20,

        /// <summary>
        /// 预处理：最先执行
        /// </summary>
        Pre = 30,
    }
}
