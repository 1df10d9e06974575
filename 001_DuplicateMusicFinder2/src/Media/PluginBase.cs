/*
 * Base class for media-info plugins that rewrite a MediaInfo's Artist and Title arrays.
 * ProcessInfo sends each non-null array through ProcessArtist or ProcessTitle, which by default
 * map every string through ProcessString, an identity step here, so a subclass can change a whole
 * array or single strings. It returns false, rejecting the item, when media is null or a processed
 * array is judged empty by IsEmpty; a null field is skipped.
 */
using System;
using System.Linq;

using DuplicateMusicFinder2.Media;
using System.Diagnostics;
using System.Reflection;

namespace DuplicateMusicFinder2.Media
{
    public abstract class PluginBase
    {
        public override string ToString()
        {
            return this.Name;
        }

        public virtual bool ProcessInfo(MediaInfo media)
        {
            if (media == null)
            {
                return false;
            }

            if (media.Artist != null)
            {
                media.Artist = this.ProcessArtist(media.Artist);

                if (media.Artist.IsEmpty())
                {
                    return false;
                }
            }

            if (media.Title != null)
            {
                media.Title = this.ProcessTitle(media.Title);

                if (media.Title.IsEmpty())
                {
                    return false;
                }

            }

            return true;
        }

        protected virtual string[] ProcessArtist(string[] artist)
        {
            return artist.Select(s => this.ProcessString(s)).ToArray();
        }

        protected virtual string[] ProcessTitle(string[] title)
        {
            return title.Select(s => this.ProcessString(s)).ToArray();
        }

        /// <summary>
        /// 处理信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual string ProcessString(string value)
        {
            return value;
        }

        /// <summary>
        /// 扩展名称
        /// </summary>
        public abstract string Name
        {
            get;
        }

        public virtual string Author
        {
            get { return "青石"; }
        }

        public virtual string Version
        {
            // Reads the file version of the assembly that holds this base class, not of a
            // subclass's own assembly, unless a subclass overrides it.
            get { return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion.ToString(); }
        }

    }
}
