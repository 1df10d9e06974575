// Stand-in for the maker's general library (FSLib core extension methods), which can't be had
// here: only the members that the program calls, written from their callers.
using System.Collections.Generic;
using System.Data;
using System.Linq;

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

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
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
}
