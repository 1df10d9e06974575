/*
 * Runs one duplicate scan for a ScanProject as a fixed chain of steps started by ExecuteStep. It
 * walks the source folders into a list of files with accepted extensions, splits that list against
 * the cache into unchanged records and files to read again, reads those files, and passes every
 * record through four plugin stages. Records are then grouped by artist/title pairs, and only
 * groups with two or more members are kept as Result. The steps hand data to each other through
 * private fields, so they only work in ExecuteStep's order. Progress is published through property
 * setters that raise change events, with MaxCount set to -1 in phases that have no counted total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using FSLib;
using DuplicateMusicFinder2.Media;
using DuplicateMusicFinder2.IOSys;



namespace DuplicateMusicFinder2.Task
{
    /// <summary>
    /// 任务执行器。
    /// 负责搜索重复项
    /// </summary>
    class TaskExecutor
    {
        /// <summary>
        /// Matches a path whose first folder under a drive root is recycle, recycler or
        /// recycle.bin, with an optional leading $, compared without regard to case, and followed
        /// by a backslash.
        /// </summary>
        private static Regex _recycleBin = new Regex(@"^[A-Z]:\\\$?recycle(r|\.bin)?\\", RegexOptions.IgnoreCase);

        /// <summary>
        /// 任务信息。
        /// 这是执行的数据来源
        /// </summary>
        public ScanProject Project { get; set; }

        /// <summary>
        /// Taken from the factory once, when the executor is created.
        /// </summary>
        private IStorageProvider _storage = Factory.StorageProvider;

        /// <summary>
        /// 任务执行器构造器。
        /// </summary>
        /// <param name="project">任务信息</param>
        public TaskExecutor(ScanProject project)
        {
            this.Project = project;
            this._allMediaInfo = new List<MediaInfo>();

        }

        /// <summary>
        /// Global white lists are read from config when the executor is built;
        /// Project.IgnoreGlobalWhiteList turns them off for a project.
        /// </summary>
        List<string> _fileWhiteList = Config.Instance.FileWhiteList;
        List<string> _directoryWhiteList = Config.Instance.DirectoryWhiteList;

        #region Properities

        private string _detailMessage;
        /// <summary>
        /// 详细信息
        /// </summary>
        public string DetailMessage
        {
            get { return _detailMessage; }
            private set
            {
                // The event fires only on a real change, so setting the same path twice raises
                // nothing.
                if (_detailMessage != value)
                {
                    _detailMessage = value;
                    OnDetailMessageChanged();
                }
            }
        }

        private int _maxCount;
        /// <summary>
        /// 最大工作量
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
            private set
            {
                if (_maxCount != value)
                {
                    _maxCount = value;
                    OnMaxCountChanged();
                }
            }
        }

        private int _currentCount;
        /// <summary>
        /// 当前进度计数
        /// </summary>
        public int CurrentCount
        {
            get { return _currentCount; }
            private set
            {
                // Unlike DetailMessage and MaxCount, this setter raises its event on every
                // assignment, even when the value is unchanged.
                _currentCount = value;
                OnCurrentCountChanged();
            }
        }

        private string _information;
        /// <summary>
        /// 主要状态信息
        /// </summary>
        public string Information
        {
            get { return _information; }
            private set
            {
                // Raises InformationChanged on every assignment.
                _information = value;
                OnInformationChanged();
            }
        }

        private string _counterText;
        /// <summary>
        /// 居中显示的计数文字（若为空则显示进度条）
        /// </summary>
        public string CounterText
        {
            get { return _counterText; }
            set
            {
                if (value != _counterText)
                {
                    _counterText = value;
                    OnCounterTextChanged();
                }
            }
        }
        /// <summary>
        /// 扫描结果
        /// </summary>
        public Dictionary<string, List<MediaInfo>> Result { get; private set; }

        #endregion Properities

        #region Events
        /// <summary>
        /// 发生于详细信息发生变化之后
        /// </summary>
        public event EventHandler DetailMessageChanged;
        /// <summary>
        /// 发生于最大工作量发生变化之后
        /// </summary>
        public event EventHandler MaxCountChanged;
        /// <summary>
        /// 发生于当前工作量发生变化之后
        /// </summary>
        public event EventHandler CurrentCountChanged;
        /// <summary>
        /// 发生于主要状态文字发生变化之后
        /// </summary>
        public event EventHandler InformationChanged;

        /// <summary>
        /// 发生于详细信息发生变化之后
        /// </summary>
        public virtual void OnDetailMessageChanged()
        {
            // Handlers run synchronously on whatever thread is executing the current step.
            if (DetailMessageChanged != null)
            {
                DetailMessageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 发生于最大工作量发生变化之后
        /// </summary>
        public virtual void OnMaxCountChanged()
        {
            if (MaxCountChanged != null)
            {
                MaxCountChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 发生于当前工作量发生变化之后
        /// </summary>
        public virtual void OnCurrentCountChanged()
        {
            if (CurrentCountChanged != null)
            {
                CurrentCountChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 发生于主要状态文字发生变化之后
        /// </summary>
        public virtual void OnInformationChanged()
        {
            if (InformationChanged != null)
            {
                InformationChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 发生于计数字符串发生变化之后
        /// </summary>
        public event EventHandler CounterTextChanged;

        /// <summary>
        /// 发生于计数字符串发生变化之后
        /// </summary>
        public virtual void OnCounterTextChanged()
        {
            if (CounterTextChanged != null)
            {
                CounterTextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 发生于结果生成之后
        /// </summary>
        public event EventHandler ResultCreated;

        /// <summary>
        /// 发生于结果生成之后
        /// </summary>
        public virtual void OnResultCreated()
        {
            if (ResultCreated != null)
            {
                ResultCreated(this, EventArgs.Empty);
            }
        }

        #endregion Events

        #region Private Methods
        internal void ExecuteStep()
        {
            // Prepare must run first, because CheckExtension in GenerateFileList reads the
            // extension list it builds.
            Prepare();
            GenerateFileList();
            LoadCache();
            // Needs both _allFiles and the cache map, so it must follow GenerateFileList and
            // LoadCache.
            CheckCacheValidity();

            // Stale cache entries are deleted before their files are read again, and SavingCache
            // later adds the fresh records.
            RemoveUnvalidCacheItems();
            ScanFiles();
            // The four plugin stages share one CurrentCount, which climbs toward the MaxCount set
            // in the Pre stage.
            ProcessInformation_Pre();
            ProcessInformation_Main();
            ProcessInformation_After();
            ProcessInformation_Finalize();

            // CreateResult raises ResultCreated only after ComputeItems has set Result, and the
            // cache is saved after that.
            ComputeItems();
            CreateResult();
            SavingCache();

            Information = "正在刷新列表.....";
        }

        private void Prepare()
        {
            MaxCount = -1;
            Information = "准备中....";

            // Providers whose full type name appears in Project.FileExtensions contribute their
            // extensions; for example, listing FlacTagProvider's type name makes "flac" accepted.
            _acceptedFileExtensions = MediaInfoManager.Instance.Providers
                .Where(s => Project.FileExtensions.Contains(s.GetType().FullName))
                .SelectMany(s=>s.SupportedExtensions)
                .ToArray();

            // Providers and plugins are set up with the project before any file is read.
            MediaInfoManager.InitializeProvider(Project);
            PluginManager.InitializePlugin(Project);
        }

        private void GenerateFileList()
        {
            Information = "扫描文件夹中.....";
            List<string> fileList = new List<string>(10000);
            int count = 0;
            MaxCount = -1;

            // Declared as null first so the anonymous method can call itself for subfolders.
            Action<string> recursive = null;
            recursive = delegate(string path)
            {
                // Counts every folder visited, including ones that are then skipped.
                CounterText = (++count).ToString();
                //回收站
                if (CheckInRecycleBin(path) ||
                    CheckInDirectoryWhiteList(path)) 
                {
                    // Returning here skips the folder and everything below it.
                    return;
                }
                DetailMessage = "正在扫描：" + path;

                // Subfolders are walked before the files of the current folder, so the list is
                // filled depth first.
                _storage.GetDirectories(path).ForEach(recursive);

                _storage.GetFiles(path).ForEach(
                    delegate(string f)
                    {
                        if (CheckInFileWhiteList(f) ||
                            !CheckExtension(f))
                        {
                            return;
                        }
                        // Paths are kept as found, since the file system may be case-sensitive.
                        // The cache map in LoadCache matches them without regard to case.
                        fileList.Add(f);
                    });
            };

            // Each source folder is a root of the walk; a file reached from two overlapping roots
            // is added once per root.
            Project.SourceFolders.ForEach(recursive);
            this._allFiles = fileList;
            CounterText = "";
            GC.Collect();
        }

        private bool CheckInDirectoryWhiteList(string path)
        {
            // Returns false when the project ignores the global list or the list is null or empty;
            // otherwise the whole path must equal an entry, compared without regard to case.
            if (Project.IgnoreGlobalWhiteList || _directoryWhiteList == null || _directoryWhiteList.Count == 0)
            {
                return false;
            }
            else
            {
                return _directoryWhiteList.Contains(path, StringComparer.OrdinalIgnoreCase);
            }
        }

        private bool CheckInFileWhiteList(string path)
        {
            // Same rule as the folder check, applied to the file's full path.
            if (Project.IgnoreGlobalWhiteList ||_fileWhiteList == null || _fileWhiteList.Count == 0)
            {
                return false;
            }
            else
            {
                return _fileWhiteList.Contains(path, StringComparer.OrdinalIgnoreCase);
            }
        }

        private bool CheckInRecycleBin(string path)
        {
            return _recycleBin.IsMatch(path);
        }

        private bool CheckExtension(string path)
        {
            // "Song.FLAC" gives ".FLAC", trimmed to "FLAC", which matches "flac" without regard to
            // case.
            string extension = Path.GetExtension(path).Trim(new char[] { '.' });
            return  _acceptedFileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);

        }

        

        private void LoadCache()
        {
            Information = "等待载入缓存.....";
            MaxCount = -1;
            DetailMessage = Information;
            // Every cached record is loaded at once, before any file is checked.
            _allMediaCaches = Factory.CacheProvider.LoadCacheItems();

            // Paths match without regard to case. ToDictionary throws if two cached items share a
            // FilePath.
            _allMediaHashMap = _allMediaCaches.ToDictionary(s => s.FilePath, StringComparer.OrdinalIgnoreCase);
        }

        private void CheckCacheValidity()
        {
            Information = "正在检查缓存是否有效.....";
            MaxCount = this._allFiles.Count;
            // Every file is placed either in _newFiles or in the valid list, and changed files are
            // also put in the invalid list. Cached records whose files were not found in this walk
            // are in none of these lists and stay in the cache untouched.
            int max = MaxCount;
            CurrentCount = 0;
            //全部file——>newfile，旧的cache，初步分为两类有效的无效的

            this._newFiles = new List<string>(MaxCount);
            this._unvalidMediaCaches = new List<MediaInfo>(MaxCount);
            this._validMediaCaches = new List<MediaInfo>(MaxCount);

            for (int i = 0; i < max; i++)
            {
                CurrentCount = (i + 1);
                CounterText = CurrentCount.ToString();
                string path = _allFiles[i];
                DetailMessage = "正在检查：" + path;
                // A null from the lookup means the cache has no record for this path.
                MediaInfo media = _allMediaHashMap.GetValue(path);

                if (media == null)
                {
                    _newFiles.Add(path);
                }
                else
                {
                    //检查尺寸和修改日期
                    long size;
                    DateTime modifyTime;
                    // Example: a record cached with size 5000000 at 10:00 is kept if the file is
                    // still 5000000 bytes at 10:00, but is rescanned if the size differs or the
                    // time is now 10:05.
                    _storage.GetInfo(path, out size, out modifyTime);

                    // A file is treated as unchanged only if its size matches and it is no newer
                    // than the cached time. Any other case sends it to be deleted and rescanned.
                    if (size == media.FileSize && modifyTime <= media.LastModifyTime)
                    {
                        //文件未更改
                        _validMediaCaches.Add(media);
                    }
                    else
                    {
                        //文件已经更改了，删除Cache后重新进行扫描
                        _unvalidMediaCaches.Add(media);
                        // The path is queued for reading again, so a changed file gets a fresh
                        // record.
                        _newFiles.Add(path);
                    }

                }
            }
        }

        private void RemoveUnvalidCacheItems()
        {
            MaxCount = -1;
            CounterText = "";
            Information = "正在删除失效的缓存...";

            // Only entries for files that were found and had changed are deleted here.
            Factory.CacheProvider.Delete(_unvalidMediaCaches);
        }

        /// <summary>
        /// Reads every queued file through the media info manager and stamps the record with the
        /// storage's size and time, so the next run's validity check compares like with like.
        /// </summary>
        private void ScanFiles()
        {
            MaxCount = _newFiles.Count;
            CurrentCount = 0;
            this._newMediaInfos = new List<MediaInfo>(MaxCount);
            Information = "正在读取文件信息……";
            for (int i = 0; i < MaxCount; i++)
            {
                CurrentCount = (i + 1);
                CounterText = CurrentCount.ToString();
                DetailMessage = "正在读取：" + _newFiles[i];
                MediaInfo media = MediaInfoManager.GetMediaInfo(_newFiles[i]);
                // A null record is dropped, so the file is neither in the results nor cached.
                if (media != null)
                {
                    long size;
                    DateTime lastModifyTime;
                    _storage.GetInfo(_newFiles[i], out size, out lastModifyTime);
                    media.FileSize = size;
                    media.LastModifyTime = lastModifyTime;
                    _newMediaInfos.Add(media);
                }
            }

            DetailMessage = "";
            // The full file list is not needed after this point.
            _allFiles = null;

            //把前期的释放掉，呼吁GC干活
            GC.Collect();
        }

        /// <summary>
        /// Working list shared by the four plugin stages; a rejected record is set to null in place
        /// and removed at the end of the last stage.
        /// </summary>
        List<MediaInfo> allmedias;

        /// <summary>
        /// Union joins freshly read and still-valid cached records and drops repeats according to
        /// MediaInfo's equality.
        /// </summary>
        private void ProcessInformation_Pre()
        {
            //进行信息整理和归纳（预阶段）
            allmedias = _newMediaInfos.Union(_validMediaCaches).ToList();
            // Each of the four stages advances CurrentCount once per record, so 100 records give a
            // MaxCount of 400.
            MaxCount = allmedias.Count * 4;
            CurrentCount = 0;
            this.Information = "正在预处理媒体信息……";
            for (int i = 0; i < allmedias.Count; i++)
            {

                CounterText = (++CurrentCount).ToString();

 

                // A false result rejects the record for the rest of the run.
                if (!PluginManager.ProcessMediaInfoPre(allmedias[i]))
                {
                    allmedias[i] = null;
                }

            }
        }

        private void ProcessInformation_Main()
        {
            this.Information = "正在分析媒体信息……";
            for (int i = 0; i < allmedias.Count; i++)
            {

                CounterText = (++CurrentCount).ToString();

                // Entries set to null by an earlier stage are still handed to this call.
                if (!PluginManager.ProcessMediaInfoSpliter(allmedias[i]))
                {
                    allmedias[i] = null;
                }

            }
        }

        private void ProcessInformation_After()
        {
            this.Information = "正在完成处理媒体信息……";
            for (int i = 0; i < allmedias.Count; i++)
            {

                CounterText = (++CurrentCount).ToString();

                if (!PluginManager.ProcessMediaInfoAfter(allmedias[i]))
                {
                    allmedias[i] = null;
                }

            }
        }

        private void ProcessInformation_Finalize()
        {
            this.Information = "正在过滤无效媒体信息……";
            for (int i = 0; i < allmedias.Count; i++)
            {

                CounterText = (++CurrentCount).ToString();

                // A rejected record is skipped before Distinct, and the others lose the repeats
                // that splitting may have produced.
                if (!PluginManager.ProcessMediaInfoFilter(allmedias[i]))
                {
                    allmedias[i] = null;
                    continue;
                }
                allmedias[i].Artist = allmedias[i].Artist.Distinct().ToArray();
                allmedias[i].Title = allmedias[i].Title.Distinct().ToArray();

            }
            // Drops the rejected entries, so later steps see only accepted records.
            allmedias = allmedias.Where(s => s != null).ToList();
            MaxCount = -1;

            GC.Collect();
        }

        /// <summary>
        /// Groups records by every artist/title pair they carry. A record appears in each group it
        /// matches and, since its arrays are distinct, at most once per group.
        /// </summary>
        private void ComputeItems()
        {
            Information = "正在扫描重复.....";

            MaxCount = -1;

            // The square of the record count is only an estimate; CurrentCount counts the actual
            // artist/title pairs.
            MaxCount = allmedias.Count * allmedias.Count;
            CounterText = "";
            CurrentCount = 0;

            CounterText = "";
            Dictionary<string,List<MediaInfo>> result = new Dictionary<string, List<MediaInfo>>(allmedias.Count);

            List<string> ignores = Config.Instance.IgnoreWords;

            foreach (MediaInfo item in allmedias)
            {
                string[] artists = item.Artist;
                string[] titles = item.Title;

                foreach (string artist in artists)
                {
                    foreach (string title in titles)
                    {
                        CurrentCount++;
                        // Empty values and values that equal an ignore word exactly,
                        // case-sensitively, give no key.
                        if (string.IsNullOrEmpty(artist) || string.IsNullOrEmpty(title)
                            || ignores.Contains(artist)
                            || ignores.Contains(title))
                        {
                            //至少需要歌手和标题
                            continue;
                        }


                        // Artists {"Lost Horizon", "另一视界"} with title {"A"} give the keys "Lost
                        // Horizon/A" and "另一视界/A".
                        string tag = artist + "/" + title;
                        List<MediaInfo> mis = result.GetValue(tag);
                        if (mis == null)
                        {
                            mis = new List<MediaInfo>();
                            result.Add(tag, mis);
                        }
                        mis.Add(item);

                     }
                }

            }

            // Keys are copied to an array first, because a dictionary cannot be changed while its
            // Keys are being enumerated; removing groups with one member leaves only duplicates.
            string[] keys = result.Keys.Where(s => result[s].Count < 2).ToArray();
            keys.ForEach(s => result.Remove(s));

            this.Result = result;
            GC.Collect();

        }

        private void CreateResult()
        {
            Information = "正在创建结果列表.....";
            MaxCount = -1;

            CounterText = "";
            // Listeners can read Result here, since ComputeItems has already set it.
            OnResultCreated();

        }

        private void SavingCache()
        {
            Information = "正在保存信息缓存.....";
            MaxCount = -1;

            CounterText = "";
            // These are the same objects the plugin stages changed, so the cache stores their
            // processed Artist and Title arrays, including records a stage rejected.
            Factory.CacheProvider.Add(_newMediaInfos);
        }

        private List<string> _allFiles;
        private List<MediaInfo> _allMediaCaches;
        /// <summary>
        /// Keyed by FilePath without regard to case, as built in LoadCache.
        /// </summary>
        private Dictionary<string, MediaInfo> _allMediaHashMap;
        /// <summary>
        /// Holds files with no cache record plus files whose record no longer matches.
        /// </summary>
        private List<String> _newFiles;
        private List<MediaInfo> _unvalidMediaCaches;
        /// <summary>
        /// Records whose cached size and time still match the file, used without reading the file
        /// again.
        /// </summary>
        private List<MediaInfo> _validMediaCaches;
        private List<MediaInfo> _newMediaInfos;
        List<MediaInfo> _allMediaInfo;
        string[] _acceptedFileExtensions;
        #endregion Private Methods
    }



}
