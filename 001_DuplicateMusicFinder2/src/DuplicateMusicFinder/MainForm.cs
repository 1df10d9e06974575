/*
 * Finds music files that share a title and artist across the chosen folders and lets the user
 * recycle the extra copies. A scan click hands bgw to an OperationForm dialog; DoWork runs four
 * stages that pass work along through the fields fileList, duplicateList and listItems, and
 * reports one shared ScanStatus as progress. After the dialog returns, the list view is refilled
 * on the UI thread. In each group, the copy that wins by lossless first and then by size starts
 * unchecked. Deleting copies the check marks back into MediaInfo, asks for confirmation, recycles
 * the files and can append a log beside each one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;

using FSLib;
using FSLib.App.SimpleUpdater;
using FSLib.Media.TagInfo;
using FSLib.Media.TagInfo.APEV2;
using FSLib.Media.TagInfo.FLAC;

namespace DuplicateMusicFinder
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Full paths found by ScanFiles, with no duplicates, in the order in which they were
        /// found; ComputeMediaInfo reads them in that order.
        /// </summary>
        List<string> fileList;// 需扫描的文件列表
        /// <summary>
        /// Keyed by title + "\n" + artist; each value is the group's shared Owner list. After
        /// PreProcess it holds only groups of two or more.
        /// </summary>
        Dictionary<string, List<MediaInfo>> duplicateList;//重复文档列表
        /// <summary>
        /// Rows are built on the worker thread and added to dupList by btnScan_Click after the
        /// dialog closes.
        /// </summary>
        List<ListViewItem> listItems;


        FolderBrowserDialog folderDlg = new FolderBrowserDialog() { Description = "请选择要扫描的文件夹" };

        /// <summary>
        /// The same worker is used for every scan; its progress events carry the ScanStatus object
        /// as userState.
        /// </summary>
        BackgroundWorker bgw = new BackgroundWorker() { WorkerReportsProgress = true };

        //进度报表
        public class ScanStatus
        {
            /// <summary>
            /// One instance is created per scan and mutated in place, so every ReportProgress call
            /// passes the same object with its current counters; each stage redefines what the
            /// counters mean.
            /// </summary>
            public int TotalCount { get; set; }
            public int CurrentCount { get; set; }
            public string CurrentFolder { get; set; }
            public string CurrentFile { get; set; }
            public int SuccRead { get; set; }
            public int ErrorCount { get; set; }
            public string Operation { get; set; }
        }

        //音乐文件
        public class MediaInfo
        {
            public string Title { get; set; }
            public string Artist { get; set; }
            public string Album { get; set; }
            public string FilePath { get; set; }
            public int FileSize { get; set; }
            public bool IsSelected { get; set; }
            public bool IsLoseless { get; set; }

            /// <summary>
            /// The group list this copy belongs to, shared by every copy with the same key.
            /// </summary>
            public List<MediaInfo> Owner { get; set; }

            public bool IsChecked { get; set; }
            /// <summary>
            /// The row shown for this copy; StartDelete reads its check mark back into IsChecked.
            /// </summary>
            public ListViewItem ListItem { get; set; }

            /// <summary>
            /// When exactly one of the two is lossless, that one wins. Otherwise the larger file
            /// wins.
            /// </summary>
            public static bool operator >(MediaInfo d1, MediaInfo d2)
            {
                //优先选择较大的、无损的
                if (d1.IsLoseless ^ d2.IsLoseless)
                    return d1.IsLoseless;//只有一个是无损压缩
                // Example: two MP3s of 4,000,000 and 6,000,000 bytes, neither lossless, so the
                // 6,000,000-byte one is greater.
                return d1.FileSize > d2.FileSize;
            }
            /// <summary>
            /// This is not a strict less-than: for two lossy copies of equal size, both a &lt; b
            /// and b &lt; a are true.
            /// </summary>
            public static bool operator <(MediaInfo d1, MediaInfo d2) { return !(d1 > d2); }
        }

        private delegate void VoidDelegate(object para);

        public MainForm()
        {
            InitializeComponent();
            InitInterface();
            InitWorker();
        }

        void InitInterface()
        {
            // Folders are not checked for repeats here; AddFileToFileList later skips any file
            // already collected.
            btnAdd.Click += (sender, e) =>
            {
                if (folderDlg.ShowDialog() == DialogResult.OK)
                    folderList.Items.Add(folderDlg.SelectedPath);
            };
            // SelectedIndex is -1 when nothing is selected, so the click then does nothing.
            btnDelete.Click += (sender, e) =>
            {
                if(folderList.SelectedIndex!=-1)
                    folderList.Items.RemoveAt(folderList.SelectedIndex);
            };
            btnScan.Click += btnScan_Click;
            dupList.DoubleClick += dupList_DoubleClick;
            deleteMusic.Click += (sender, e) => StartDelete();
            btnAbout.Click += btnAbout_Click;
            // The update check runs once, when the form first loads.
            Load+=(s,e)=>Updater.CheckUpdateSimple();
        }

        #region 窗体的事件函数

        void btnAbout_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        void dupList_DoubleClick(object sender, EventArgs e)
        {
            if (dupList.FocusedItem != null)
            {
                try
                {
                    // Tag holds the MediaInfo set in AddItemToList; the file is opened with the
                    // shell's associated program.
                    Process.Start((dupList.FocusedItem.Tag as MediaInfo).FilePath);
                }
                catch (Exception)
                {
                    MessageBox.Show("无法打开文件“"
                        + (dupList.FocusedItem.Tag as MediaInfo).FilePath + "”，可能因为您的系统中没有关联！", "错误",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The check mark is flipped whether or not the file opened.
                dupList.FocusedItem.Checked = !dupList.FocusedItem.Checked;
            }
        }

        void folderDroper_PathDroped(object sender, FSLib.Windows.Components.FileDropHelper.PathDropedEventArgs e)
        {
            folderList.Items.Add(e.Path);
        }

        void StartDelete()
        {
            // Before any scan, and after a delete clears the view, dupList is empty, so this exits
            // before duplicateList is used.
            if (dupList.CheckedIndices.Count == 0)
            {
                MessageBox.Show("尚未选择任何要删除的文件", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bool writeLog = this.chkWriteLog.Checked;//是否写日志
            foreach (var key in duplicateList.Keys)//查看是否出现全部选中
            {
                var files = duplicateList[key];
                // This pass must finish over every group before the deletion loop below, which
                // reads only IsChecked and not the rows.
                files.ForEach(item => item.IsChecked = item.ListItem.Checked);
                if ((from s in files
                     where !s.IsChecked
                     select s).Count() == 0)
                {
                    // Focuses and scrolls to the group's first row so the user can see which song
                    // the warning is about. Answering anything but Yes cancels the whole delete,
                    // not just this group.
                    dupList.EnsureVisible((dupList.FocusedItem = files[0].ListItem).Index);
                    // The key "Title\nArtist" is shown as "Title(Artist)".
                    if(MessageBox.Show("警告：歌曲“"+key.Replace("\n","(")+")”您选择了所有的文件，这将会导致删除所有的同首歌曲，确定要继续吗？",
                   "提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning)!=DialogResult.Yes)
                        return;
                }
                // Keeps the form repainting while a long list of groups is checked.
                Application.DoEvents();
            }
            if (MessageBox.Show("确定要把选中的 " + dupList.CheckedItems.Count + " 首音乐删除到回收站吗？强烈建议您在清空回收站之前确认里面的文件。",
                    "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                int count = 0;
                foreach (var key in duplicateList.Keys)
                {
                    List<MediaInfo> files = duplicateList[key];
                    // The copies being kept in this group; they are listed in the log of every
                    // file deleted from it. If every copy is checked, the log part is empty.
                    var other = (from s in files
                                 where !s.IsChecked
                                 select s).ToArray();
                    StringBuilder sb = new StringBuilder();
                    other.ForEach(s => sb.AppendLine(string.Format("\t==>  {0}", s.FilePath)));
                    string log = sb.ToString();
                    foreach (var item in files)
                    {
                        if (item.IsChecked)
                        {
                            // The prompt above tells the user that files go to the Recycle Bin.
                            FSLib.Windows.IOSys.FileOperation.Delete(item.FilePath, true, true);
                            if (writeLog)
                            {
                                // One log file in each folder that had a deletion; several
                                // deletions in the same folder append to the same file.
                                string lf = Path.Combine(Path.GetDirectoryName(item.FilePath), "_重复音乐删除日志.log");
                                string c = "文件【" + Path.GetFileName(item.FilePath) + "】因为记录重复被删除，选定保留的文件位置："
                                    + Environment.NewLine + log + Environment.NewLine + Environment.NewLine;
                                // Encoding.Unicode writes UTF-16 little-endian text.
                                File.AppendAllText(lf, c, Encoding.Unicode);
                            }
                            count++;
                            Application.DoEvents();
                        }
                    }
                }
                MessageBox.Show("共删除了 " + count + " 个文件到回收站。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The rows are cleared, but duplicateList remains; the check at the top then
                // blocks another delete until the next scan.
                dupList.Items.Clear();
            }
        }

        #endregion
        #region 背景动作

        void InitWorker()
        {
            bgw.DoWork += bgw_DoWork;
        }

        void btnScan_Click(object sender, EventArgs e)
        {
            if (folderList.Items.Count == 0)
            {
                MessageBox.Show("请先选择文件夹", "没有文件夹", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return; 
            }

            // The dialog receives the worker; the results are read only after ShowDialog returns.
            OperationForm f = new OperationForm(bgw);
            f.ShowDialog();
            dupList.Items.Clear();
            // listItems is filled by AddItemToList, the last step of bgw_DoWork, and is read only after
            // the dialog returns.
            dupList.Items.AddRange(listItems.ToArray());
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {            
            ScanStatus st = new ScanStatus();
            // The steps must run in this order: each reads or replaces what the one before filled
            // (fileList, then duplicateList, then the filtered duplicateList, then listItems).
            ScanFiles(st);//扫描文档
            ComputeMediaInfo(st);//计算文档
            PreProcess(st);//进行预处理
            AddItemToList(st);
        }

        void ScanFiles(ScanStatus st)//扫描文件
        {
            st.Operation = "正在准备需要分析的音乐文件列表，请稍候……";
            // The list starts with room for 10,240 paths; it grows past that as needed.
            fileList = new List<string>(1024 * 10);
            foreach (string folder in folderList.Items)
            {
                ScanFiles(st, folder);
            }
        }

        void ScanFiles(ScanStatus st, string folderPath)
        {
            st.CurrentFolder = folderPath;
            bgw.ReportProgress(0, st);

            //获取子文件夹
            string[] subFolders = null;
            // If a folder's subfolders cannot be listed, that folder and its whole subtree are
            // skipped and no files are added from them.
            try
            {
                subFolders = Directory.GetDirectories(folderPath);
            }
            catch (Exception)
            {
                return; //读不到文件夹则直接跳出；
            }
            //读取文件夹中的指定类型文件
            string[] files;
            // The extensions are collected in the order ape, flac, wma, mp3, ogg. This order
            // becomes the order within each group, and JudgeMediaLevel keeps the earlier copy on a
            // tie. For example, an APE and a FLAC of equal size in one folder keep the APE.
            if (ckAPE.Checked)
            {
                // With a three-letter extension pattern, GetFiles also matches longer extensions
                // that start with it, such as "x.ape1". ReadMediaInfo returns null for these, so
                // they count as errors.
                files = Directory.GetFiles(folderPath, "*.ape");
                foreach (string file in files)
                {
                    AddFileToFileList(st, file);
                }
            }
            if (ckFLAC.Checked)
            {
                files = Directory.GetFiles(folderPath, "*.flac");
                foreach (string file in files)
                {
                    AddFileToFileList(st, file);
                }
            }
            if (ckWMA.Checked)
            {
                files = Directory.GetFiles(folderPath, "*.wma");
                foreach (string file in files)
                {
                    AddFileToFileList(st, file);
                }
            }
                if (ckMP3.Checked)
            {
                files = Directory.GetFiles(folderPath, "*.mp3");
                foreach (string file in files)
                {
                    AddFileToFileList(st, file);
                }
            }
            if (ckOGG.Checked)
            {
                files = Directory.GetFiles(folderPath, "*.ogg");
                foreach (string file in files)
                {
                    AddFileToFileList(st, file);
                }
            }

            //递归处理子文件夹
            foreach (var subFolder in subFolders)
            {
                ScanFiles(st, subFolder);
            }
        }

        void AddFileToFileList(ScanStatus st, string file)
        {
            // Skips a file found twice, for example when both C:\Music and C:\Music\Pop are in the
            // list. The Contains check searches the whole list, so it takes longer as the list
            // grows.
            if (fileList.Contains(file))
                return;
            // TotalCount counts unique files only, and it serves as the denominator for
            // CurrentCount in the next stage.
            st.TotalCount++;
            bgw.ReportProgress(0, st);
            fileList.Add(file);
        }



        void ComputeMediaInfo(ScanStatus st)
        {
            st.Operation = "正在收集音乐文件信息并查找重复项，请稍候……";
            bgw.ReportProgress(0, st);

            // CurrentCount is still 0 here, because ScanFiles never changes it.
            duplicateList = new Dictionary<string, List<MediaInfo>>(fileList.Count);
            foreach (var item in fileList)
            {
                st.CurrentFolder = Path.GetDirectoryName(item);
                st.CurrentFile = Path.GetFileName(item);
                st.CurrentCount++;

                MediaInfo media = ReadMediaInfo(item);

                // Files that could not be read, or that have no title or no artist, are counted as
                // errors and kept out of every group.
                if (media == null||string.IsNullOrEmpty(media.Title)||string.IsNullOrEmpty(media.Artist))
                {
                    st.ErrorCount++;
                }
                else
                {
                    st.SuccRead++;
                    // Matching is exact and case-sensitive on title and artist; the album is
                    // ignored. For example, "Song"/"Singer" and "song"/"Singer" form separate
                    // groups.
                    string key = media.Title + "\n" + media.Artist;
                    if (!duplicateList.ContainsKey(key))
                    {
                        // A single copy never goes through JudgeMediaLevel, so it keeps the
                        // IsSelected value set by its reader.
                        media.Owner = new List<MediaInfo>(20) { media };//首次出现，新建列表
                        duplicateList.Add(key, media.Owner);
                    }
                    else//重复出现了，判断是否已加入列表
                    {
                        var list = duplicateList[key];
                        list.Add(media);
                        // The ranking is recomputed each time a copy is added. With three copies,
                        // the best is decided after the third one arrives.
                        media.Owner = list;
                        //判断此首歌曲相关项的优先级
                        JudgeMediaLevel(list);
                    }
                }
                bgw.ReportProgress(0, st);
            }
        }
        /// <summary>
        /// Recomputes the whole group on each addition. Exactly one copy, the best by operator
        /// &gt;, keeps IsSelected false, and every other copy is marked as suggested for deletion.
        /// Example: an MP3 of 5 MB and a FLAC of 30 MB have one lossless side, so the FLAC is kept
        /// and the MP3 selected.
        /// </summary>
        void JudgeMediaLevel(List<MediaInfo> list)
        {
            foreach (var item in list)
            {
                item.IsSelected = false;
            }
            // An empty list is never passed in: the method is only called after at least two
            // copies have been added.
            var best = list[0];
            for (int i = 1; i < list.Count; i++)
            {
                var r = list[i];
                // Between two lossy or two lossless copies the larger one is best; on equal sizes
                // the earlier one stays.
                if (r > best)
                {
                    best=r;
                }
            }
            foreach (var item in list)
            {
                // Compares references, so only the one winning object stays unselected, even if
                // another copy has the same values.
                item.IsSelected = item != best;
            }
        }

        #region 读文件信息

        MediaInfo ReadMediaInfo(string filepath)
        {
            // The extension is lowercased, so ".MP3" and ".mp3" use the same reader.
            string ext = Path.GetExtension(filepath).ToLower();
            MediaInfo m = null;
            try
            {
                switch (ext)
                {
                    case ".mp3": m = GetMusicFileInfo_MP3(filepath); break;
                    case ".ape": m = GetMusicFileInfo_APE(filepath); break;
                    case ".ogg": m = GetMusicFileInfo_OGG(filepath); break;
                    case ".flac": m = GetMusicFileInfo_FLAC(filepath); break;
                    case ".wma": m = GetMusicFileInfo_WMA(filepath); break;
                    default:
                        return null;
                }
            }
            catch (Exception)
            {
                // Any exception from a tag reader makes the file count as unreadable, not stop the
                // scan.
                return null;
            }
            // Removes NUL padding from tag fields, so "Song\0\0" and "Song" produce the same key.
            m.Title = m.Title.Replace("\0", "");
            m.Artist = m.Artist.Replace("\0", "");
            m.Album = m.Album.Replace("\0", "");
            m.IsChecked = false;
            return m;
        }

        #region 一些文件格式

        MediaInfo GetMusicFileInfo_MP3(string filepath)
        {
            UltraID3 mp3 = new UltraID3();
            mp3.Read(filepath);

            MediaInfo info = new MediaInfo()
            {
                Album = mp3.Album,
                Title = mp3.Title,
                Artist = mp3.Artist,
                FilePath = mp3.FileName,
                FileSize = (int)mp3.Size,
                IsSelected = false,
                IsLoseless = false,
            };
            // When a valid APEv2 tag is present, its album, title and artist replace the ID3
            // values.
            if (mp3.APEV2Tag.HasValidAPEV2Tag)
            {
                info.Album = mp3.APEV2Tag.Album;
                info.Title = mp3.APEV2Tag.Title;
                info.Artist = mp3.APEV2Tag.Artist;
            }
            return info;
        }

        MediaInfo GetMusicFileInfo_APE(string filepath)
        {
            APEV2Tag ape = new APEV2Tag(filepath);
            MediaInfo info = new MediaInfo()
            {
                Album = ape.Album,
                Title = ape.Title,
                Artist = ape.Artist,
                FilePath = filepath,
                FileSize = ape.FileLength,
                IsLoseless = true
            };
            return info;
        }

        MediaInfo GetMusicFileInfo_FLAC(string filepath)
        {
            // Tag fields that come back null become empty strings. A FLAC without a title or
            // artist is then counted as an error in ComputeMediaInfo.
            FlacTagger flac = new FlacTagger(filepath);
            MediaInfo info = new MediaInfo()
            {
                Album = flac.Album??"",
                Title = flac.Title??"",
                Artist = flac.Artist??"",
                FilePath = filepath,
                FileSize = (int)flac.Length,
                IsLoseless = true
            };
            return info;
        }
        MediaInfo GetMusicFileInfo_OGG(string filepath)
        {
            OggTagger ogg=new OggTagger(filepath);
            MediaInfo info = new MediaInfo()
            {
                Album = ogg.Album,
                Title = ogg.Title,
                Artist = ogg.Artist,
                FilePath = filepath,
                FileSize = (int)ogg.Length,
                IsLoseless = false
            };
            return info;
        }
        MediaInfo GetMusicFileInfo_WMA(string filepath)
        {
            FSLib.Media.TagInfo.WMA.WMATagger wma = new FSLib.Media.TagInfo.WMA.WMATagger(filepath);
            MediaInfo info = new MediaInfo()
            {
                Album = wma.Album,
                Title = wma.Title,
                Artist = wma.Artist,
                FilePath = filepath,
                FileSize = (int)wma.FileSize,
                IsLoseless = false
            };
            return info;
        }
        #endregion

        #endregion

        void PreProcess(ScanStatus st)//对库文件进行预处理,去掉不重复的部分,和判断歌曲是否一样
        {
            st.Operation = "正在扫描列表并清除非重复项，请稍候……";
            st.CurrentCount=0;
            st.CurrentFile="";
            st.CurrentFolder="";
            // Progress now counts groups, not files: SuccRead counts groups dropped as unique, and
            // ErrorCount grows by one for each group kept. ErrorCount is not reset, so it still
            // includes the unreadable-file count from the previous stage.
            st.TotalCount= duplicateList.Count;
            st.SuccRead=0;
            bgw.ReportProgress(0, st);

            Dictionary<string, List<MediaInfo>> list = new Dictionary<string, List<MediaInfo>>(duplicateList.Count);
            foreach (var key in duplicateList.Keys)
            {
                st.CurrentCount++;
                // Groups of one are dropped. Groups of two or more are copied to the new
                // dictionary, which then replaces the old one.
                if (duplicateList[key].Count < 2)
                {
                    st.SuccRead++;
                    bgw.ReportProgress(0, st);
                    continue;//不重复的，直接去掉
                }
                list.Add(key, duplicateList[key]);
                st.ErrorCount++;
                bgw.ReportProgress(0, st);
            }
            duplicateList = list;
        }

        void AddItemToList(ScanStatus st)//添加到列表中去
        {
            st.Operation = "正在刷新界面……";
            st.TotalCount = duplicateList.Count;
            st.CurrentCount = 0;
            st.ErrorCount = st.SuccRead = 0;
            // Capacity is the total number of copies across all kept groups, which is one row per
            // copy.
            listItems = new List<ListViewItem>(duplicateList.Values.Sum(s => s.Count));
            foreach (var key in duplicateList.Keys)
            {
                var files = duplicateList[key];
                st.CurrentCount++;
                st.CurrentFile = key.Replace("\n", " - ");
                bgw.ReportProgress(0, st);
                // Colors alternate by group: the first group (count 1) gets LightSteelBlue, the
                // second gets LavenderBlush, and so on.
                Color classColor = (st.CurrentCount % 2 == 0) ? Color.LavenderBlush : Color.LightSteelBlue;
                foreach (var item in files)
                {
                    ListViewItem li = new ListViewItem(item.Title);
                    li.SubItems.Add(item.Artist);
                    li.SubItems.Add(item.Album);
                    li.SubItems.Add(FSLib.ValueExtract.ToSizeDescription(item.FileSize));
                    li.SubItems.Add(item.FilePath);
                    // A row starts checked only if it is not the group's best copy and the
                    // auto-check option is on.
                    li.Checked = item.IsSelected&&autoCheck.Checked;
                    li.Tag = item;
                    li.BackColor = classColor;
                    li.UseItemStyleForSubItems = true;
                    // This link back to the row lets StartDelete read the user's final check
                    // marks.
                    item.ListItem = li;
                    listItems.Add(li);
                }
            }
        }

        #endregion
    }
}
