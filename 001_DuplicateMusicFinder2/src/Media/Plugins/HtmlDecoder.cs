using DuplicateMusicFinder2.IOSys;
using System.Linq;
using FSLib;
using System.Web;

namespace DuplicateMusicFinder2.Media.Plugins
{
    /// <summary>
    /// 将所有的项目解码
    /// </summary>
    public class HtmlDecoder : PluginBase, IPlugin
    {
        public override string Name
        {
            get { return "对信息进行预先HTML反编码"; }
        }

        public PluginPriority Priority
        {
            get { return PluginPriority.Pre; }
        }

        protected override string[] ProcessArtist(string[] artist)
        {
            // HTML entities in tags are decoded, e.g. "&amp;" becomes "&"; null elements in the
            // array stay null.
            return artist.Select(s => HttpUtility.HtmlDecode(s)).ToArray();
        }
        /// <summary>
        /// Same decoding for titles; runs in the Pre stage so later plugins compare decoded text.
        /// </summary>
        protected override string[] ProcessTitle(string[] title)
        {
            return title.Select(s => HttpUtility.HtmlDecode(s)).ToArray();
        }
    }
}
