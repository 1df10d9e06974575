/*
 * Holds the application's persisted settings as one lazily loaded shared instance. Instance asks
 * Utility.GetConfig for it on first access, which reads the XML file or creates and saves a
 * default. ConfigWizard edits this same object and writes it back with Utility.SaveConfig. The
 * constructor supplies the defaults for a fresh instance, and UpdateStat is built on first read so
 * callers never receive null.
 */
using System;
using System.Collections.Generic;
using FSLib.Windows.Studio;
using System.Windows.Forms;
using FSLib.Extension;
using FSLib;
using DuplicateMusicFinder2.IOSys;
using DuplicateMusicFinder2.Cache.Sqlite;

namespace DuplicateMusicFinder2 {
	/// <summary>
	/// 配置文件
	/// </summary>
	[Serializable]
	public  class Config {
		/// <summary>
		/// Null until Instance is first read; after that every caller shares this one object.
		/// </summary>
		private static Config _instance = null;

		/// <summary>
		/// 实例
		/// </summary>
		public static Config Instance {
			get {
				// The first access loads from disk or creates and saves defaults. Later reads
				// return the cached object, so changes made through it are visible everywhere even
				// before they are saved.
				if (_instance == null) _instance = Utility.GetConfig<Config>();
				return _instance;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public Config() {
			// Provider types are kept as assembly-qualified name strings so they can be written to
			// the XML file as plain text.
			this.CacheTypeName = typeof(SQLiteCacheProvider).GetTypeFullNameWithAssembly();
			this.StorageTypeName = typeof(FileSystemStorageProvider).GetTypeFullNameWithAssembly();
			// The lists start empty rather than null, so ConfigWizard can call Clear and AddRange
			// on them without null checks.
			this.FileWhiteList = new List<string>();
			this.DirectoryWhiteList = new List<string>();
			this.IgnoreWords = new List<string>();
		}

		/// <summary>
		/// 缓存提供程序的类型名称
		/// </summary>
		public string CacheTypeName { get; set; }

		/// <summary>
		/// 存储提供程序的类型名称
		/// </summary>
		public string StorageTypeName { get; set; }

		/// <summary>
		/// 文件白名单
		/// </summary>
		public List<string> FileWhiteList { get; set; }

		/// <summary>
		/// 文件夹白名单
		/// </summary>
		public List<string> DirectoryWhiteList { get; set; }

		/// <summary>
		/// 忽略的关键字.
		/// </summary>
		public List<string> IgnoreWords { get; set; }

		/// <summary>
		/// 指示是否已经启动过.
		/// </summary>
		public bool IsAlreadyRun { get; set; }

        /// <summary>
        /// 指示是否写入删除日志
        /// </summary>
        public bool WriteDeleteLog { get; set; }

		private UpdateStat _updateStat;

		/// <summary>
		/// 更新状况
		/// </summary>
		public UpdateStat UpdateStat {
			get {
				// When nothing was loaded, this creates a daily-interval default on first read, so
				// UpdateStat never returns null.
				return _updateStat ?? (_updateStat = new UpdateStat() { UpdateInterval = UpdateInterval.Day });
			}
			set {
				_updateStat = value;
			}
		}
	}
}
