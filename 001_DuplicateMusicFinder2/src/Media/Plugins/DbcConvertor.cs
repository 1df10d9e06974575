/*
 * Plugin that converts each Title and Artist entry with ToDBC, in place, before other processing.
 */
using DuplicateMusicFinder2.IOSys;
using FSLib.Localize;
namespace DuplicateMusicFinder2.Media.Plugins
{
	/// <summary>
	/// 全角转半角
	/// </summary>
    public class DbcConvertor:PluginBase,IPlugin
    {
		public bool ProcessInfo(MediaInfo media)
		{
			if (media.Title != null)
			{
				for (int i = 0; i < media.Title.Length; i++)
				{
					// Entries are replaced inside the existing array, so the caller's MediaInfo is
					// changed directly; null arrays are skipped.
					media.Title[i] = media.Title[i].ToDBC();
				}
			}
			if (media.Artist != null)
			{

				for (int i = 0; i < media.Artist.Length; i++)
				{
					media.Artist[i] = media.Artist[i].ToDBC();
				}
			}
			return true;
		}

		public override string Name
		{
			get { return "将名称信息中全角的字符转换为半角"; }
		}

		public PluginPriority Priority
		{
			get { return PluginPriority.Pre; }
		}
    }
}
