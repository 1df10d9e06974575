/*
 * Holds one group of scan results: an artist and title string with the MediaInfo entries grouped
 * under them, set through the constructor.
 */
using DuplicateMusicFinder2.Media;

namespace DuplicateMusicFinder2.Task
{
    public class ScanResultItem
    {
        public string Artist { get; set; }
        public string Title { get; set; }
        
        public MediaInfo[] Subitems { get; set; }

        public ScanResultItem(string artist, string title, MediaInfo[] subitems)
        {
            this.Artist = artist;
            this.Title = title;
            this.Subitems = subitems;
        }
    }
}
