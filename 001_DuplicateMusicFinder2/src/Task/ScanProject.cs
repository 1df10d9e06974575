using System;
using FSLib.IO.SerializeHelper;
using FSLib.Media.TagInfo;
using System.Xml.Serialization;

namespace DuplicateMusicFinder2.Task
{
    /// <summary>
    /// 扫描进度保存
    /// </summary>
    [Serializable]
    public class ScanProject
    {
        public string Name { get; set; }

        /// <summary>
        /// Folders to scan; the other arrays here may be null when a project has not set them.
        /// </summary>
        public string[] SourceFolders { get; set; }

        /// <summary>
        /// 添加允许处理的文件扩展名
        /// </summary>
        public string[] FileExtensions { get; set; }

        /// <summary>
        /// 启用的媒体处理引擎
        /// </summary>
        public string[] EnabledMediaInfoProcessor { get; set; }

        /// <summary>
        /// 媒体类型优先级
        /// </summary>
        public string[] MediaTypePreferMode { get; set; }

        /// <summary>
        /// 是否启用缓存
        /// </summary>
        public bool EnableCache { get; set; }

        /// <summary>
        /// 启用文件夹白名单
        /// </summary>
        public string[] FolderWhiteList { get; set; }

        /// <summary>
        /// 启用文件白名单
        /// </summary>
        public string[] FileWhiteList { get; set; }

        /// <summary>
        /// 全局白名单设置在此无效，强行扫描
        /// </summary>
        public bool IgnoreGlobalWhiteList { get; set; }


        /// <summary>
        /// FilePath is excluded from XML, so it must be set again after loading a project from
        /// disk.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// 处理器配置
        /// </summary>
        public SerializableDictionary<string, string> ProcessorConfiguration { get; set; }
    }
}
