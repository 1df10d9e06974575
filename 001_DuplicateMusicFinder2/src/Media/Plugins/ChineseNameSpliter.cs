using System.Text.RegularExpressions;
using System.Linq;

namespace DuplicateMusicFinder2.Media.Plugins
{
    public class ChineseNameSpliter : PluginBase, IPlugin
    {
        #region IPlugin 成员

        public override string Name
        {
            get { return "将以空格或TAB作为分隔符的多个中文名进行分割"; }
        }

        public PluginPriority Priority
        {
            get { return PluginPriority.Spliter; }
        }

        /// <summary>
        /// Matches runs of characters outside the single-byte range together with the whitespace
        /// after them.
        /// </summary>
        static Regex _splitReg = new Regex(@"([^\x00-\xff]+\s*)+", RegexOptions.IgnoreCase);

        protected override string[] ProcessArtist(string[] artist)
        {
            return artist.SelectMany(s => this.ProcessString(s)).ToArray();
        }

        protected override string[] ProcessTitle(string[] title)
        {
            return title.SelectMany(s => this.ProcessString(s)).ToArray();
        }

        private string[] ProcessString(string value)
        {
            var collection = _splitReg.Matches(value);

            // Text with no such characters is returned unchanged as a single element.
            if (collection.Count == 0 || !collection[0].Success)
            {
                return new[] { value };
            }

            // Each name (each capture of the repeated group) and the original are merged with
            // Union, which also removes duplicates, so a value that is one whole name appears once.
            return
                collection
                .Cast<Match>()
                .SelectMany(s => s.Groups[1].Captures.Cast<Capture>())
                .Select(s => s.Value)
                .Union(new[] { value })
                .ToArray();
            
        }




        #endregion
    }
}
