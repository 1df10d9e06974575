using System.Linq;
using System.Text.RegularExpressions;


namespace DuplicateMusicFinder2.Media.Plugins
{
    using Task;

    /// <summary>
    ///     过滤纯数字的信息
    /// </summary>
    public class TrackNumberFilter : PluginBase, IPlugin
    {
        #region IMediaInfoProcessor 成员

        /// <summary>
        /// Matches text that is only digits with optional surrounding whitespace, e.g. " 07 "
        /// matches but "7th" does not.
        /// </summary>
        private static Regex _numberFilterReg = new Regex(@"^\s*\d+\s*$");

        public bool ProcessInfo(MediaInfo media)
        {
            // Removes numeric entries from Artist and Title; if every entry is numeric the result
            // is an empty array, and a null one is left as it is. Always reports success.
            if (media.Artist != null)
                media.Artist = (from s in media.Artist
                                where !_numberFilterReg.IsMatch(s)
                                select s).ToArray();
            if (media.Title != null)
                media.Title = (from s in media.Title
                               where !_numberFilterReg.IsMatch(s)
                               select s).ToArray();
            return true;
        }

        public override string Name
        {
            get { return "过滤纯数字信息（如轨道号）"; }
        }


        public PluginPriority Priority
        {
            get { return PluginPriority.After; }
        }

        #endregion
    }
}
