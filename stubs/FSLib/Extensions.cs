// Stand-in for the maker's general library (FSLib core extension methods), which can't be had
// here: only the members that the program calls, written from their callers.
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace System
{
    /// <summary>
    /// 通用扩展方法
    /// </summary>
    public static class FSLibExtensions
    {
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static string DefaultForEmpty(this string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// 截取到指定长度，被截断时加上 <paramref name="tail"/>
        /// </summary>
        public static string GetSubString(this string value, int length, string tail)
        {
            if (value == null || value.Length <= length)
                return value;
            return value.Substring(0, length) + tail;
        }

        public static PathInfo AsPathInfo(this string path)
        {
            return new PathInfo(path);
        }

        public static DirectoryInfo AsDirectoryInfo(this string path)
        {
            return new DirectoryInfo(path);
        }

        public static T XmlDeserializeFromFile<T>(this string path) where T : class
        {
            return FSLib.XMLSerializeHelper.XmlDeserializeFromFile<T>(path);
        }

        public static void XmlSerilizeToFile(this object obj, string path)
        {
            FSLib.XMLSerializeHelper.XmlSerilizeToFile(obj, path);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static string Join(this IEnumerable<string> source, string separator)
        {
            return string.Join(separator, source);
        }

        public static bool IsEmpty<T>(this T[] array)
        {
            return array == null || array.Length == 0;
        }

        /// <summary>
        /// 可以赋值给 <typeparamref name="T"/> 的类型
        /// </summary>
        public static IEnumerable<Type> FilterType<T>(this IEnumerable<Type> types)
        {
            return types.Where(s => typeof(T).IsAssignableFrom(s));
        }

        /// <summary>
        /// 取得值，键不存在时返回默认值
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        public static string ToSizeDescription(this long size)
        {
            return FSLib.ValueExtract.ToSizeDescription(size);
        }

        /// <summary>
        /// “类型全名, 程序集名”，Type.GetType 可以解析
        /// </summary>
        public static string GetTypeFullNameWithAssembly(this Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        public static bool IsDebugAssembly(this Assembly assembly)
        {
            var attribute = assembly.GetCustomAttributes(typeof(DebuggableAttribute), false).OfType<DebuggableAttribute>().FirstOrDefault();
            return attribute != null && attribute.IsJITOptimizerDisabled;
        }

        public static void CheckAll(this CheckedListBox list)
        {
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, true);
        }

        public static void UnCheckAll(this CheckedListBox list)
        {
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, false);
        }

        public static bool IsOpen(this IDbConnection connection)
        {
            return connection.State == ConnectionState.Open;
        }

        /// <summary>
        /// 执行命令；连接未打开时自动打开，执行后关闭
        /// </summary>
        public static int RunCommandNonQuery(this IDbCommand command)
        {
            bool opened = command.Connection.IsOpen();
            if (!opened) command.Connection.Open();
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (!opened) command.Connection.Close();
            }
        }

        /// <summary>
        /// 执行命令并返回第一行第一列；连接未打开时自动打开，<paramref name="keepOpen"/> 为 false 时执行后关闭
        /// </summary>
        public static T RunCommandScalar<T>(this IDbCommand command, bool keepOpen)
        {
            bool opened = command.Connection.IsOpen();
            if (!opened) command.Connection.Open();
            try
            {
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                    return default(T);
                return (T)Convert.ChangeType(value, typeof(T));
            }
            finally
            {
                if (!opened && !keepOpen) command.Connection.Close();
            }
        }
    }

    /// <summary>
    /// 路径信息
    /// </summary>
    public class PathInfo
    {
        public PathInfo(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public string FileName
        {
            get { return System.IO.Path.GetFileName(Path); }
        }

        public string DirectoryName
        {
            get { return System.IO.Path.GetDirectoryName(Path); }
        }

        /// <summary>
        /// 文件已存在时，在同一文件夹中取一个未使用的名字：“名字(2).扩展名”
        /// </summary>
        public PathInfo AutoAvoidConflict()
        {
            if (!File.Exists(Path) && !Directory.Exists(Path))
                return this;
            string name = System.IO.Path.GetFileNameWithoutExtension(Path), ext = System.IO.Path.GetExtension(Path);
            for (int i = 2; ; i++)
            {
                var candidate = System.IO.Path.Combine(DirectoryName, name + "(" + i + ")" + ext);
                if (!File.Exists(candidate) && !Directory.Exists(candidate))
                    return new PathInfo(candidate);
            }
        }
    }
}

/// <summary>
/// 文本扩展方法；插件不引用任何命名空间就能调用它们
/// </summary>
public static class FSLibTextExtensions
{
    /// <summary>
    /// 全角字符转换为半角
    /// </summary>
    public static string ToDBC(this string value)
    {
        if (value == null)
            return null;
        var chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            if (chars[i] == '\u3000')
                chars[i] = ' ';
            else if (chars[i] >= '\uFF01' && chars[i] <= '\uFF5E')
                chars[i] = (char)(chars[i] - 0xFEE0);
        }
        return new string(chars);
    }

    /// <summary>
    /// 把每个 <paramref name="tags"/>[i] 替换为 <paramref name="values"/>[i]
    /// </summary>
    public static string TemplateTagReplace(this string value, string[] tags, string[] values)
    {
        var sb = new System.Text.StringBuilder(value);
        for (int i = 0; i < tags.Length; i++)
            sb.Replace(tags[i], values[i]);
        return sb.ToString();
    }
}
