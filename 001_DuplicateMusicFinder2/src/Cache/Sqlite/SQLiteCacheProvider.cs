/*
 * Keeps scanned media info in a local SQLite file so that repeat scans can reuse it. Startup must
 * run first: it finds the database path, builds the schema from an embedded SQL script when the
 * file is missing, and opens one connection. That connection stays open and is shared by every
 * load, add, delete and count call until Shutdown closes it. Title and Artist arrays are stored as
 * single tab-joined text columns and split back when loaded.
 */
using System.IO;

namespace DuplicateMusicFinder2.Cache.Sqlite
{
    using DuplicateMusicFinder2.Media;
    using FSLib;
    using FSLib.Data.Sqlite;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Linq;

    /// <summary>
    /// 数据库缓存
    /// </summary>
    public class SQLiteCacheProvider : ICacheProvider
    {
        /// <summary>
        /// Opened in Startup and closed in Shutdown; every query method uses it directly, so none
        /// of them work before Startup.
        /// </summary>
        SQLiteConnection connection;
        log4net.ILog log = log4net.LogManager.GetLogger(typeof(SQLiteCacheProvider));
        string dbPath;
        string connectionString;
        public void Startup()
        {
            log.Info("正在初始化数据库...");
            dbPath = Utility.GetConfigFilePath("MediaInfoCache.db3");
            connectionString = "Data Source={0};Polling=True;".FormatWith(dbPath);
            // Schema is built only for a new file; an existing file is opened as is, with whatever
            // tables it already holds.
            if (!File.Exists(dbPath))
            {
                this.CreateDataBase();
            }
            connection = new SQLiteConnection(connectionString);
            connection.Open();
            log.Info("缓存数据库初始化完毕");
        }
        void CreateDataBase()
        {
            log.Info("数据库不存在，正在建立");
            SQLiteConnection.CreateFile(dbPath);
            string sql = "";
            // The Type overload scopes the resource name by that type's namespace, so sql.txt must
            // be embedded in the same namespace folder as this class.
            using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(this.GetType(), "sql.txt"))
            using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8))
            {
                sql = reader.ReadToEnd();
            }
            SQLiteConnection conn = new SQLiteConnection(connectionString);
            conn.Open();
            var cmd = conn.CreateCommand();
            // Statements are separated only by ';', so the script must not contain semicolons
            // inside a statement; blank fragments, such as the text after the last ';', are
            // skipped.
            var list = sql.Split(';');
            list.ForEach(s =>
            {
                var t = s.Trim();
                if (t.IsNullOrEmpty())
                {
                    return;
                }
                cmd.CommandText = t;
                cmd.ExecuteNonQuery();
            });
            conn.Close();
            log.Info("数据库已经建立");
        }
        /// <summary>
        /// 读取数据库中的所有媒体信息
        /// </summary>
        /// <returns></returns>
        public List<MediaInfo> LoadCacheItems()
        {
            // The row count is read first only to presize the list, so the second query does not
            // grow it while reading.
            var cmd = connection.CreateCommand("select count(*) from mediainfo;");
            var count = (Int64)cmd.ExecuteScalar();
            var result = new List<MediaInfo>((int)count);
            // Column order here must match the reader indexes below and the column order used in
            // Add.
            cmd.CommandText = "select id,title,otitle,artist,oartist,album,filepath,filesize,lastmodifytime,IsLoseless from mediainfo;";
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Tab-joined text is split back into arrays, e.g. "A\tB" becomes ["A","B"];
                    // IDs come from the table, because Add never writes one.
                    MediaInfo info = new MediaInfo()
                    {
                        ID = reader.GetInt64(0),
                        Title = reader.GetString(1).Split('\t'),
                        OrginalTitle = reader.GetString(2),
                        Artist = reader.GetString(3).Split('\t'),
                        OrginalArtist = reader.GetString(4),
                        Album = reader.GetString(5),
                        FilePath = reader.GetString(6),
                        FileSize = reader.GetInt64(7),
                        LastModifyTime = reader.GetDateTime(8),
                        IsLoseless = reader.GetBoolean(9)
                    };
                    result.Add(info);
                }
            }
            return result;
        }
        /// <summary>
        /// 向数据库中添加缓存
        /// </summary>
        /// <param name="items"></param>
        public void Add(List<MediaInfo> items)
        {
            // All inserts share one transaction; if any insert throws, the transaction is disposed
            // uncommitted and none of the rows are kept.
            using (var trans = connection.BeginTransaction())
            {
                var cmd = connection.CreateCommand("INSERT INTO MediaInfo(Title,OTitle,Artist,OArtist,Album,FilePath,FileSize,LastModifyTime,IsLoseless) VALUES (?,?,?,?,?,?,?,?,?)");
                // Nine positional parameters are created once and reused for every row; index 0 to
                // 8 must follow the column list in the INSERT text.
                cmd.Parameters.AddRange((from s in Enumerable.Repeat(0, 9) select cmd.CreateParameter()).ToArray());
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    // Arrays are stored tab-joined, e.g. ["A","B"] becomes "A\tB"; LoadCacheItems
                    // splits on the same tab.
                    cmd.Parameters[0].Value = item.Title.Join("\t");
                    cmd.Parameters[1].Value = item.OrginalTitle;
                    cmd.Parameters[2].Value = item.Artist.Join("\t");
                    cmd.Parameters[3].Value = item.OrginalArtist;
                    cmd.Parameters[4].Value = item.Album;
                    cmd.Parameters[5].Value = item.FilePath;
                    cmd.Parameters[6].Value = item.FileSize;
                    cmd.Parameters[7].Value = item.LastModifyTime;
                    cmd.Parameters[8].Value = item.IsLoseless;
                    cmd.ExecuteNonQuery();
                }
                trans.Commit();
            }

        }
        /// <summary>
        /// 向数据库中删除缓存
        /// </summary>
        /// <param name="items">要删除的数据项</param>
        public void Delete(List<MediaInfo> items)
        {
            if (items == null || items.Count == 0)
            {
                return;
            }

            // IDs go straight into the text, e.g. IDs 3 and 7 give "delete from mediainfo where id
            // in (3,7)".
            var cmdstr = "delete from mediainfo where id in (" + items.Select(s => s.ID.ToString()).Join(",") + ")";
            var cmd = connection.CreateCommand(cmdstr);
            cmd.ExecuteNonQuery();
        }

        public void Delete(MediaInfo delete)
        {
        }

        /// <summary>
        /// 清空数据库中的数据
        /// </summary>
        public void Clear()
        {
            // Every row is removed but the table stays, so Add still works afterwards.
            var cmd = connection.CreateCommand("DELETE FROM MediaInfo;");
            cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// 整理数据库的空隙
        /// </summary>
        public void Compress()
        {
            connection.Vacuum();
        }
        public void Shutdown()
        {
            log.Info("正在关闭缓存数据库");
            this.connection.Close();
        }
        public long DbSize
        {
            get
            {
                // Size of the database file on disk, read from the file each time rather than from
                // the connection.
                return new FileInfo(dbPath).Length;
            }
        }

        public long ItemCount
        {
            get
            {
                // Counted freshly on each read, so it reflects any Add, Delete or Clear made
                // before it.
                var cmd = connection.CreateCommand("SELECT COUNT(*) FROM MediaInfo;");
                return (long)cmd.ExecuteScalar();
            }
        }
    }
}
