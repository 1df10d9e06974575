using System;
using System.Collections.Generic;

namespace FSLib.Media.TagInfo.FLAC
{
    /// <summary>
    /// Vorbis 注释的辅助方法
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// 标准的 Vorbis 注释字段
        /// </summary>
        static readonly string[] OfficialTags = { "TITLE", "VERSION", "ALBUM", "TRACKNUMBER", "ARTIST", "PERFORMER", "COPYRIGHT", "LICENSE", "ORGANIZATION", "DESCRIPTION", "GENRE", "DATE", "LOCATION", "CONTACT", "ISRC", "COMMENT" };

        public static bool EqualArray(byte[] a, byte[] b)
        {
            // Two null arrays are unequal here.
            if (a == null || b == null || a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 添加一个值；字段名去空格并转为大写，同名字段的值依次保存
        /// </summary>
        public static void AddTag(SortedList<string, List<string>> tags, string name, string content)
        {
            // Example: " title " and "Title" both go under "TITLE", so repeated fields collect
            // their values in reading order.
            name = name.Trim().ToUpperInvariant();
            List<string> values;
            if (!tags.TryGetValue(name, out values))
            {
                values = new List<string>();
                tags.Add(name, values);
            }
            values.Add(content);
        }

        public static bool IsOfficialVorbisTag(string name)
        {
            // Normalized the same way as AddTag, so untrimmed or lower-case names still match.
            return Array.IndexOf(OfficialTags, name.Trim().ToUpperInvariant()) >= 0;
        }
    }
}
