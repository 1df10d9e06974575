/*
 * Base class for media tag readers: it gives each subclass a logger named after its concrete type,
 * holds the storage provider handed to it at Startup, and decides from the file extension whether
 * a path is supported. Subclasses supply SupportedExtensions, and ToString, Name and Desc all
 * build their text from that list.
 */
using DuplicateMusicFinder2.IOSys;
using DuplicateMusicFinder2.Properties;
using FSLib;
using FSLib.Media.TagInfo;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Web;

namespace DuplicateMusicFinder2.Media
{
    /// <summary>
    /// 定义了所有媒体信息提供器的基础类
    /// </summary>
    public abstract class MediaBase
    {
        protected log4net.ILog Log;
        /// <summary>
        /// 存储提供器等待访问存储时需要用到的存储提供器
        /// </summary>
        /// <remarks>这个方法由MediaInfoManager统一设置</remarks>
        /// <para>
        /// 理论上，媒体信息提供器应当是无状态的保存状态是一件不好并且危险的事情
        /// </para>
        public IStorageProvider StorageProvider
        {
            get;
            set;
        }

        public MediaBase()
        {
            // GetType returns the concrete subclass, so each provider logs under its own type
            // name.
            Log = log4net.LogManager.GetLogger(this.GetType());
        }

        public virtual void Startup(IStorageProvider storageProvider)
        {
            this.StorageProvider = storageProvider;
        }
        /// <summary>
        /// 是否支持
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns></returns>
        public bool IsSupport(string url)
        {
            // GetExtension returns ".ape" for "x.APE", the dot is trimmed, and the comparison
            // ignores case, so "APE" matches "ape"; a path with no extension yields "" and matches
            // nothing.
            var ext = System.IO.Path.GetExtension(url).Trim('.');
            return SupportedExtensions.Contains(ext,StringComparer.OrdinalIgnoreCase);
        }

        public virtual void Shutdown()
        {
        }
        /// <summary>
        /// 支持的扩展
        /// </summary>
        public virtual string[] SupportedExtensions
        {
            // Subclasses override this; ToString, Name and Desc read it.
            get { return null; }
        }

        public override string ToString()
		{
			// For ["ape","tak","tta"] this gives "APE , TAK , TTA (ApeTagProvider)".
			return this.SupportedExtensions.Join(" , ").ToUpper()+" ("+this.GetType().Name+")";
		}


		#region 插件接口的实现
		public Image Image
		{
			get
			{
				return Resources.audio;
			}
		}

		public virtual string Author
		{
			get
			{
				return "示例作者";
			}
		}

		public virtual string Name
		{
			get
			{
				return this.SupportedExtensions.Select(s => s.ToUpper()).Join("/") + " 标签读取插件";
			}
		}

		public virtual string Desc
		{
			get
			{
				return "用于提供对 {0} 标签读取的支持".FormatWith(this.SupportedExtensions.Select(s => s.ToUpper()).Join("/"));
			}
		}

		public virtual string Version
		{
			get
			{
				// The executing assembly is the one holding this class, so every provider in it
				// reports that file's version.
				return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString();
			}
		}
		#endregion
    }
}
