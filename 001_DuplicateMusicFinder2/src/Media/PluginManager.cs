/*
 * Holds one shared set of all discovered IPlugin instances and sorts the ones a scan project
 * enables into four stages by Priority. InitializePlugin must run before any ProcessMediaInfo
 * method, because the stage arrays are static fields left null until then and a foreach over null
 * throws. Each stage method passes the same MediaInfo through its plugins in array order and stops
 * at the first one that returns false.
 */
using System;
using System.Linq;
using DuplicateMusicFinder2.Media;

namespace DuplicateMusicFinder2.Media
{
    public class PluginManager
    {
        private PluginManager()
        {
            // The array is fetched once, in the singleton's constructor, and reused by every call
            // to InitializePlugin.
            _plugins = Utility.GetAllTypeInstanceFromAssembly<IPlugin>();
        }

        public static PluginManager Instance { get; private set; }

        static PluginManager()
        {
            Instance = new PluginManager();
        }

        private IPlugin[] _plugins;
        static IPlugin[] _enabledPlugins_Pre;
        static IPlugin[] _enabledPlugins_Spliter;
        static IPlugin[] _enabledPlugins_After;

        static IPlugin[] _enabledPlugins_Filter;

        public IPlugin[] AllPlugins
        {
            get { return this._plugins; }
        }

        public static void InitializePlugin(Task.ScanProject project)
        {
            // A plugin is enabled when its full type name appears in the project's list, e.g.
            // DuplicateMusicFinder2.Media.Plugins.CharTrimPlugin; an enabled plugin whose Priority
            // matches none of the four stages is never run. Calling again replaces every stage
            // array.
            var plugins =
                Instance.AllPlugins
                .Where(s => project.EnabledMediaInfoProcessor.Contains(s.GetType().FullName))
                .ToArray();

            _enabledPlugins_After =
                plugins
                .Where(s => s.Priority == PluginPriority.After)
                .ToArray();

            _enabledPlugins_Pre =
                plugins
                .Where(s => s.Priority == PluginPriority.Pre)
                .ToArray();

            _enabledPlugins_Spliter =
                plugins
                .Where(s => s.Priority == PluginPriority.Spliter)
                .ToArray();

            _enabledPlugins_Filter =
                plugins
                .Where(s => s.Priority == PluginPriority.Filter)
                .ToArray();
        }

        /// <summary>
        /// 在分割字符串之前的处理
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        public static bool ProcessMediaInfoPre(MediaInfo media)
        {
            // An empty stage returns true, so with nothing enabled the media passes unchanged.
            foreach (var s in _enabledPlugins_Pre)
            {
                if (!s.ProcessInfo(media))
                {
                    // Later plugins in the stage are skipped once the media is rejected.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 在分割字符串之后的处理
        /// </summary>
        /// <param name="media"></param>
        /// <returns></returns>
        public static bool ProcessMediaInfoAfter(MediaInfo media)
        {
            foreach (var s in _enabledPlugins_After)
            {
                if (!s.ProcessInfo(media))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool ProcessMediaInfoSpliter(MediaInfo media)
        {
            foreach (var s in _enabledPlugins_Spliter)
            {
                if (!s.ProcessInfo(media))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool ProcessMediaInfoFilter(MediaInfo media)
        {
            foreach (var s in _enabledPlugins_Filter)
            {
                if (!s.ProcessInfo(media))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
