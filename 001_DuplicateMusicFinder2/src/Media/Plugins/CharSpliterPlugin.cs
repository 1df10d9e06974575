/*
 * Splits each artist and title string at separators matched by the regex and keeps the pieces
 * alongside the original strings, with duplicates removed; as a Spliter-stage plugin it runs
 * through PluginBase.ProcessInfo.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DuplicateMusicFinder2.Media.Plugins
{
    public class CharSpliterPlugin : PluginBase, IPlugin
    {
        static readonly Regex _splitReg = new Regex(@"([,/\\@-]|\svs\s|[\s\(]ft[\.\s])");

        protected override string[] ProcessArtist(string[] artist)
        {
            return artist.SelectMany(s => this.Split(s)).Union(artist).Distinct().ToArray();
        }

        protected override string[] ProcessTitle(string[] title)
        {
            return title.SelectMany(s => this.Split(s)).Union(title).Distinct().ToArray();
        }

        private string[] Split(string str)
        {
            // Regex.Split also returns the captured separator, so "A vs B" yields "A", " vs ",
            // "B", and ProcessArtist then adds "A vs B"; matching is case-sensitive.
            return _splitReg.Split(str);
        }

        public PluginPriority Priority
        {
            get { return PluginPriority.Spliter; }
        }

        #region IPlugin 成员

        public override string Name
        {
            get { return "按照一定特定的字符将信息分割为多个字符串"; }
        }

        #endregion
    }
}
