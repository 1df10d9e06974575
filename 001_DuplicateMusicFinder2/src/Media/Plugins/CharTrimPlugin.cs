/*
 * After splitting, trims punctuation and whitespace from both ends of every title and artist
 * string and lowercases it, writing back into the existing arrays and always returning true.
 */
using System;
using DuplicateMusicFinder2.Media;
namespace DuplicateMusicFinder2.Media.Plugins
{
    public class CharTrimPlugin:PluginBase, IPlugin
    {
        #region IPlugin 成员
        public bool ProcessInfo(MediaInfo media)
        {
            if (media.Title != null)
            {
                for (int i = 0; i < media.Title.Length; i++)
                {
                    media.Title[i] = this.ProcessString(media.Title[i].ToDBC());
                }
            }

            if (media.Artist != null)
            {
                for (int i = 0; i < media.Artist.Length; i++)
                {
                    media.Artist[i] = this.ProcessString(media.Artist[i].ToDBC());
                }
            }

            return true;
        }

        private string ProcessString(string value)
        {
            // Only the ends are trimmed: "(Live) " becomes "live", while "a (b) c" keeps its inner
            // brackets; ToLower uses the current culture.
            return value.Trim(tags).ToLower();
        }

        #region IPlugin Members

        public override string Name
        {
            get { return "对信息进行标准化，截断非字符信息"; }
        }

        private char[] tags = new[] { ',', '.', '/', '(', ')', '[', ']', '{', '}',' ', '\t', '-', ' ','&' };

        #endregion

        #endregion

        public PluginPriority Priority
        {
            get {return PluginPriority.After; }
        }
    }
}
