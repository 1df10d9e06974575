/*
 * Expands each artist and title into the pieces a regular expression finds and keeps the full
 * value too, so that part of a compound name can match another record.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace DuplicateMusicFinder2.Media.Plugins
{
    /// <summary>
    /// 对媒体信息进行多级分割，例如另一视界（Lost Horizon）
    /// </summary>
    public class MediaNameSpliterPlugin:PluginBase,IPlugin
    {
        /// <summary>
        /// Null arrays are left as they are, and the plugin never rejects a record.
        /// </summary>
        public override bool ProcessInfo(MediaInfo media)
        {

            if (media.Artist != null)
            {
                media.Artist = media.Artist.SelectMany(s => ProcessString(s)).ToArray();
            }
            if (media.Title != null)
            {
                media.Title = media.Title.SelectMany(s => ProcessString(s)).ToArray();

            }

            return true;
        }

        /// <summary>
        /// Group 1 repeats, and each repetition takes a run of \x00–\xff characters or, failing
        /// that, a run of non-letters; Captures keeps every repetition.
        /// </summary>
        private static Regex _splitReg = new Regex(@"([\x00-\xff]+|[^a-z]+)+", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        private string[] ProcessString(string value)
        {

            // For "Lost Horizon (另一视界)" the captures are "Lost Horizon (" and "另一视界)", and the
            // original is added as well. An empty value fails to match and is returned alone.
            Match match = _splitReg.Match(value);
            if (!match.Success)
            {
                return new string[]{value}; 
            }
            // Union drops a capture equal to the whole value, so plain ASCII text stays a single
            // item.
            return match.Groups[1].Captures.Cast<Capture>().Select(s =>s.Value)
                .Union(new string[] { value }).ToArray();


        }

        public override string Name
        {
            get { return "媒体信息分解 - 支持处理符合一定规则的复合信息（如“英文 (中文翻译)”）"; }
        }

        public PluginPriority Priority
        {
            get { return PluginPriority.Spliter; }
        }
    }
}
