/*
 * Normalises title and artist strings before splitting: each element goes through ToDBC and then
 * TemplateTagReplace with the paired tags and values arrays, turning full-width punctuation into
 * ASCII forms.
 */
using DuplicateMusicFinder2.Media;
namespace DuplicateMusicFinder2.Media.Plugins
{
    public class CharReplacePlugin : PluginBase, IPlugin
    {
        #region IPlugin 成员
        /// <summary>
        /// Called through IPlugin, this method runs instead of PluginBase.ProcessInfo, so it writes
        /// into the existing arrays and always returns true.
        /// </summary>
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
            return value.TemplateTagReplace(this.tags, this.values);
        }

        #region IPlugin Members

        public override string Name
        {
            get { return "字符替换 - 标准化音乐信息的字符以提高比较精确度"; }
        }

        public PluginPriority Priority
        {
            get { return PluginPriority.Pre; }
        }

        /// <summary>
        /// Entries pair by position with values, e.g. index 8 turns "（" into "("; both arrays hold
        /// 14 entries and must stay aligned.
        /// </summary>
        private string[] tags = new[] { "——", "，", "。", "！", "·", "＋", "－", "／", "（", "）", "“", "”", "【", "】" };
        private string[] values = new[] { "-", ",", " ", "!", " ", "+", "-", "/", "(", ")", "\"", "\"", "[", "]" };

        #endregion

        #endregion
    }
}
