/*
 * Static helpers for settings persistence and plugin discovery. Each configuration object is
 * stored as an XML file named after its type inside a per-user folder; for example, Config is
 * stored as Config.config. GetConfig reads that file, or creates, saves and returns a default
 * instance. SaveConfig writes an object back to its file. GetAllTypeInstanceFromAssembly loads
 * every dll and exe beside the entry assembly and instantiates each non-abstract type that
 * FilterType selects.
 */
using System;
using System.Linq;
using System.IO;
using FSLib.Extension;
using System.Xml.Serialization;
using System.Reflection;

namespace DuplicateMusicFinder2 {
	/// <summary>
	/// 工具
	/// </summary>
	static class Utility {
		static Utility() {
			// The path is expanded against %APPDATA%, so each Windows user gets a separate
			// settings folder. The static constructor runs before any member is used, which
			// guarantees the folder exists before any read or write.
			ConfigRoot = Environment.ExpandEnvironmentVariables(@"%APPDATA%\FishGarden\DuplicateMusicFinder\");
			if (!Directory.Exists(ConfigRoot))
				Directory.CreateDirectory(ConfigRoot);
		}

		/// <summary>
		/// 配置文件的根目录
		/// </summary>
		public readonly static string ConfigRoot;

		/// <summary>
		/// 获取配置文件
		/// </summary>
		public static string GetConfigFilePath(string path) {
			return Path.Combine(ConfigRoot, path);
		}

		/// <summary>
		/// 取得一个类
		/// </summary>
		public static T GetConfig<T>() where T : class {
			var ret = default(T);
			string file = GetConfigFilePath(typeof(T).Name + ".config");
			if (File.Exists(file)) {
				ret = FSLib.XMLSerializeHelper.XmlDeserializeFromFile<T>(file);
			} else {
				// The type needs a public parameterless constructor. The new default is saved at
				// once so the file exists on the next load.
				ret = Activator.CreateInstance(typeof(T)) as T;
				SaveConfig(ret);
			}
			return ret;
		}

		/// <summary>
		/// 保存一个配置文件
		/// </summary>
		public static void SaveConfig(object config) {
			// Appending .config after combining produces the same path that GetConfig reads.
			string path = GetConfigFilePath(config.GetType().Name) + ".config";
			FSLib.XMLSerializeHelper.XmlSerilizeToFile(config, path);
		}

        /// <summary>
        /// 取得从本机程序集中设计的一些类型的实例
        /// </summary>
        public static T[] GetAllTypeInstanceFromAssembly<T>()
        {
            var dir = Assembly.GetEntryAssembly().Location.AsPathInfo().DirectoryName.AsDirectoryInfo();
            // Every selected type must have a public parameterless constructor; otherwise
            // Activator.CreateInstance throws.
            return (from f in dir.GetFiles("*.dll").Union(dir.GetFiles("*.exe"))
                    select Assembly.LoadFile(f.FullName) into ass
                    from s in ass.GetTypes().FilterType<T>()
                    where !s.IsAbstract
                    select Activator.CreateInstance(s)).Cast<T>().ToArray();
        }

	}
}
