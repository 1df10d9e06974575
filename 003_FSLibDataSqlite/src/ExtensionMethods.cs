/*
 * Extension methods for SQLite connections and commands. They build commands either by putting
 * quote-escaped values into the SQL text or by attaching positional parameters, and they also run
 * VACUUM and read the last inserted rowid. RunAsInsertMode ties these together: it opens the
 * connection if needed, runs the insert, and reads the rowid on that same connection before
 * closing it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data.SQLite;

namespace FSLib.Data.Sqlite
{
    /// <summary>
    /// SQlite 的扩展方法
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class ExtensionMethods
    {
        /// <summary>
        /// 清除无用的磁盘占用内容 (彻底删除Sqlite中无用信息(一般是delete删除的数据)以及索引等,减少数据库占用的空间)
        /// </summary>
        public static void Vacuum(this SQLiteConnection connection)
        {
            // The command has no arguments, so the text is used with no values put into it.
            connection.CreateCommand("Vacuum;").RunCommandNonQuery();
        }

        /// <summary>
        /// 获取最后一次插入的ID (select last_insert_rowid())
        /// </summary>
        public static long GetLastInsertID(this SQLiteConnection connection)
        {
            // Only the Closed state is rejected; any other state goes on to the query.
            if (connection.State == ConnectionState.Closed)
                throw new InvalidOperationException("连接已关闭, 无法查询");
            // last_insert_rowid() is per connection, so this must be the connection that ran the
            // insert.
            return connection.CreateCommand("SELECT last_insert_rowid()").RunCommandScalar<long>(true);
        }

        /// <summary>
        /// 创建一个拥有特殊处理机制的SQL语句 (即处理双引号情况)
        /// 使用 {0}、{1}、{2} 代表参数.....
        /// </summary>
        public static SQLiteCommand CreateCommand(this SQLiteConnection connection, string sql, params object[] param)
        {
            SQLiteCommand comm = connection.CreateCommand();
            // Null becomes an empty string, and every single quote is doubled, so O'Brien becomes
            // O''Brien.
            comm.CommandText = sql.FormatWith(param.Select(value => value == null ? "" : value.ToString().Replace("'", "''")).ToArray());
            return comm;
        }
        /// <summary>
        /// 创建一个命令,完整创建参数内容,不存在双引号处理机制
        /// </summary>
        public static SQLiteCommand CreateCommandParam(this SQLiteConnection connection, string sql, params object[] param)
        {
            SQLiteCommand cmd = connection.CreateCommand(sql);
            if (param != null)
                param.ForEach(value =>
                {
                    // Parameters are unnamed and added in array order, so they match the
                    // positional placeholders in the SQL.
                    var parameter = cmd.CreateParameter();
                    parameter.Value = value;
                    cmd.Parameters.Add(parameter);
                });
            return cmd;
        }

        /// <summary>
        /// 运行插入命令,并母鸡自动开关连接,如果在事务中请勿使用
        /// 并正常返回最后一次插入行的ID
        /// </summary>
        public static long RunAsInsertMode(this SQLiteCommand command)
        {
            bool wasOpen = command.Connection.IsOpen();
            if (!wasOpen) command.Connection.Open();
            try
            {
                command.ExecuteNonQuery();
                // The rowid is read here, before the finally block can close the connection.
                return command.Connection.GetLastInsertID();
            }
            finally
            {
                // The connection is closed only if this method opened it.
                if (!wasOpen) command.Connection.Close();
            }
        }
    }
}
