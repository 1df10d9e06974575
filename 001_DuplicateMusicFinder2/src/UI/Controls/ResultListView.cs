/*
 * Shows groups of duplicate tracks, with one list group per key of a result dictionary and one row
 * per MediaInfo, each row carrying its MediaInfo in Tag. AttachResult fills the view and keeps the
 * dictionary by reference. The ignore actions for a word, a folder or a file save Config, then
 * remove the matching entries from both that dictionary and the view. Check state lives in
 * MediaInfo.IsChecked, and _suppressItemCheck stops the ItemChecked handler while the control sets
 * boxes itself. Logging, icons and menu handlers are set up only when Program.IsRunning is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FSLib;
using log4net;
using System.Collections.Generic;
using FSLib.Windows.Interactive;
using DuplicateMusicFinder2.Media;
namespace DuplicateMusicFinder2.UI.Controls
{
    /// <summary>
    /// 显示结果的列表控件
    /// </summary>
    public class ResultListView : ListView
    {
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ImageList imgList;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip ctxMain;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_Open;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_OpenFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_Ignore;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_IgnoreFile;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_IgnoreFolder;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_IgnoreW;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_IgnoreW1;
        private System.Windows.Forms.ToolStripMenuItem ctxMain_IgnoreW2;

        /// <summary>
        /// Assigned only when Program.IsRunning is true; otherwise it stays null.
        /// </summary>
        ILog _log;
        /// <summary>
        /// True while AttachResult or RefreshCheckStatus set Checked from MediaInfo, so ItemChecked
        /// does not write those values back or spread them to other rows.
        /// </summary>
        Boolean _suppressItemCheck = false;
        /// <summary>
        /// The dictionary passed to AttachResult, held by reference, so ignore actions change the
        /// caller's object as well. Keys double as group names and are split on '/' by the menu
        /// code.
        /// </summary>
        Dictionary<String, List<MediaInfo>> _result;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultListView));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.ctxMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMain_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMain_Ignore = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_IgnoreFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_IgnoreFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_IgnoreW = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_IgnoreW1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_IgnoreW2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain_OpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // imgList
            // 
            this.imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imgList, "imgList");
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ctxMain
            // 
            this.ctxMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMain_Open,
            this.ctxMain_OpenFolder,
            this.toolStripSeparator1,
            this.ctxMain_Ignore,
            this.ctxMain_IgnoreW});
            this.ctxMain.Name = "ctxMain";
            resources.ApplyResources(this.ctxMain, "ctxMain");
            // 
            // ctxMain_Open
            // 
            this.ctxMain_Open.Name = "ctxMain_Open";
            resources.ApplyResources(this.ctxMain_Open, "ctxMain_Open");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ctxMain_Ignore
            // 
            this.ctxMain_Ignore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMain_IgnoreFile,
            this.ctxMain_IgnoreFolder});
            this.ctxMain_Ignore.Name = "ctxMain_Ignore";
            resources.ApplyResources(this.ctxMain_Ignore, "ctxMain_Ignore");
            // 
            // ctxMain_IgnoreFile
            // 
            this.ctxMain_IgnoreFile.Name = "ctxMain_IgnoreFile";
            resources.ApplyResources(this.ctxMain_IgnoreFile, "ctxMain_IgnoreFile");
            // 
            // ctxMain_IgnoreFolder
            // 
            this.ctxMain_IgnoreFolder.Name = "ctxMain_IgnoreFolder";
            resources.ApplyResources(this.ctxMain_IgnoreFolder, "ctxMain_IgnoreFolder");
            // 
            // ctxMain_IgnoreW
            // 
            this.ctxMain_IgnoreW.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMain_IgnoreW1,
            this.ctxMain_IgnoreW2});
            this.ctxMain_IgnoreW.Name = "ctxMain_IgnoreW";
            resources.ApplyResources(this.ctxMain_IgnoreW, "ctxMain_IgnoreW");
            // 
            // ctxMain_IgnoreW1
            // 
            this.ctxMain_IgnoreW1.Name = "ctxMain_IgnoreW1";
            resources.ApplyResources(this.ctxMain_IgnoreW1, "ctxMain_IgnoreW1");
            // 
            // ctxMain_IgnoreW2
            // 
            this.ctxMain_IgnoreW2.Name = "ctxMain_IgnoreW2";
            resources.ApplyResources(this.ctxMain_IgnoreW2, "ctxMain_IgnoreW2");
            // 
            // ctxMain_OpenFolder
            // 
            this.ctxMain_OpenFolder.Name = "ctxMain_OpenFolder";
            resources.ApplyResources(this.ctxMain_OpenFolder, "ctxMain_OpenFolder");
            // 
            // ResultListView
            // 
            this.CheckBoxes = true;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.ContextMenuStrip = this.ctxMain;
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ShowItemToolTips = true;
            this.SmallImageList = this.imgList;
            this.View = System.Windows.Forms.View.Details;
            this.ctxMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region Init
        public ResultListView()
        {
            InitializeComponent();

            // When this is false the control gets no logger, icons or menu handlers, and the
            // context menu items do nothing.
            if (Program.IsRunning)
            {
                _log = LogManager.GetLogger(typeof(ResultListView));
                Init();
                InitEvents();
            }

        }

        /// <summary>
        /// Registers each provider's image once per supported extension, under the lowercased
        /// extension. These are the keys that AttachResult derives from file paths, so "SONG.MP3"
        /// finds the image added for "mp3".
        /// </summary>
        public void Init()
        {
            MediaInfoManager.Instance.Providers.ForEach(s =>
            {
                var img = s.Image;
                s.SupportedExtensions.ForEach(m =>
                {
                    this.imgList.Images.Add(m.ToLower(), img);
                });
            });
        }
        private void InitEvents()
        {
            this.ctxMain.Opening += ctxMain_Opening;
            this.ctxMain_IgnoreFile.Click += ctxMain_IgnoreFile_Click;
            this.ctxMain_IgnoreFolder.Click += ctxMain_IgnoreFolder_Click;
            this.ctxMain_IgnoreW1.Click += ctxMain_IgnoreW1_Click;
            this.ctxMain_IgnoreW2.Click += ctxMain_IgnoreW2_Click;
            this.ctxMain_Open.Click += ctxMain_Open_Click;
            this.ctxMain_OpenFolder.Click += ctxMain_OpenFolder_Click;
            this.ItemChecked += this.ResultListView_ItemChecked;
        }

        /// <summary>
        /// Writes the new state to the row's MediaInfo, then copies it to every other row whose Tag
        /// is the same MediaInfo object, compared by reference, so one track listed in several
        /// groups stays consistent.
        /// </summary>
        private void ResultListView_ItemChecked(Object sender, ItemCheckedEventArgs e)
        {
            if (this._suppressItemCheck)
            {
                return;
            }

            ListViewItem entry = e.Item;
            MediaInfo media = entry.Tag as MediaInfo;
            media.IsChecked = entry.Checked;

            this.Items.Cast<ListViewItem>().Where(s => s != entry && s.Tag == media)
                .ForEach(s => s.Checked = media.IsChecked);
        }
        #endregion


        #region Impliment ListView
        /// <summary>
        /// Only the first selected row is used; with no selection the result is null.
        /// </summary>
        private MediaInfo GetSelectedMedia()
        {
            if (this.SelectedItems.Count <= 0)
            {
                return null;
            }
            return this.SelectedItems[0].Tag as MediaInfo;
        }

        #region 右键菜单
        private void ctxMain_OpenFolder_Click(object sender, EventArgs e)
        {
            MediaInfo media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }

            Explorer.OpenLocationInExplorer(media.FilePath);
        }

        private void ctxMain_Open_Click(object sender, EventArgs e)
        {
            MediaInfo media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }

            try
            {
                System.Diagnostics.Process.Start(media.FilePath);
            }
            catch (Exception ex)
            {
                this._log.Error("尝试打开文件 " + media.FilePath + " 时失败：" + ex.ToString());
                MessageBox.Show(Properties.SR.Error_OpenFile, Properties.SR.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Uses the part of the group name after the first '/', e.g. "abc" from "xyz/abc".
        /// </summary>
        private void ctxMain_IgnoreW2_Click(object sender, EventArgs e)
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }

            String[] names = this.SelectedItems[0].Group.Name.Split('/');

            AddIgnoreWords(names[1]);
        }

        /// <summary>
        /// Uses the part of the group name before the first '/', e.g. "xyz" from "xyz/abc".
        /// </summary>
        private void ctxMain_IgnoreW1_Click(object sender, EventArgs e)
        {
            if (this.SelectedItems.Count == 0)
            {
                return;
            }

            String[] names = this.SelectedItems[0].Group.Name.Split('/');

            AddIgnoreWords(names[0]);
        }

        /// <summary>
        /// Does nothing unless the user confirms. The word is added to Config.IgnoreWords and saved
        /// before any removal from the view.
        /// </summary>
        private void AddIgnoreWords(String word)
        {
            if (MessageBox.Show(String.Format(Properties.SR.IgnoreWordConfirm, word),
                Properties.SR.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            Config.Instance.IgnoreWords.Add(word);
            Utility.SaveConfig(Config.Instance);

            // Matches only a whole part of a key. For word "abc", the keys "abc/def" and "xyz/abc"
            // match, but "abcd/def" does not.
            var keys = this._result.Keys.Where(s => s.StartsWith(word + "/") || s.EndsWith("/" + word)).ToList();

            keys.ForEach(s => this._result.Remove(s));
            // Rows are removed before their groups. Each query is copied with ToArray first
            // because the collection being enumerated is modified.
            this.Items.Cast<ListViewItem>()
                .Where(s => keys.Contains(s.Group.Name))
                .ToArray()
                .ForEach(s => this.Items.Remove(s));

            this.Groups.Cast<ListViewGroup>()
                .Where(s => keys.Contains(s.Name))
                .ToArray()
                .ForEach(s => this.Groups.Remove(s));

            MainForm.Instance.SetStatusText("已经将单词 '{0}' 忽略.".FormatWith(word));
        }

        private void ctxMain_IgnoreFolder_Click(object sender, EventArgs e)
        {
            MediaInfo media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }

            String path = System.IO.Path.GetDirectoryName(media.FilePath);

            if (MessageBox.Show(String.Format(Properties.SR.IgnoreFolderConfirm, path),
                Properties.SR.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            this.IgnoreFolderOrFile(path, true);
        }

        /// <summary>
        /// Public, so code outside this control can whitelist a path without the confirmation shown
        /// by the menu handlers. The stored entry has trailing backslashes trimmed.
        /// </summary>
        public void IgnoreFolderOrFile(String path, Boolean isFolder)
        {
            if (isFolder)
            {
                Config.Instance.DirectoryWhiteList.Add(path.TrimEnd('\\'));
            }
            else
            {
                Config.Instance.FileWhiteList.Add(path.TrimEnd('\\'));
            }
            Utility.SaveConfig(Config.Instance);

            if (isFolder && !path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            // The separator added above stops a folder prefix from matching a sibling folder. For
            // example, "C:\Music\" does not match "C:\Music2\x.mp3". File paths are compared in
            // full and without regard to case.
            var items = this._result.SelectMany(s => s.Value.Where(m => (isFolder && m.FilePath.StartsWith(path, StringComparison.OrdinalIgnoreCase))
                || (!isFolder && String.Compare(m.FilePath, path, true) == 0))).ToList();

            // Removes the matched tracks from every group list, including groups that keep two or
            // more tracks. ToArray is needed because the list is modified while the query runs.
            foreach (var item in this._result)
            {
                item.Value.Where(s => items.Contains(s)).ToArray()
                    .ForEach(s => item.Value.Remove(s));
            }

            // A group with fewer than two tracks no longer holds a duplicate, so it is dropped
            // from the result and from the list. In the groups that remain, the rows of the
            // removed tracks are dropped from the list as well.
            var removedGroups = this._result.Where(s => s.Value.Count < 2).ToArray();
            removedGroups.ForEach(s => this._result.Remove(s.Key));

            // Only the names of the dropped groups are used, to find the matching ListViewGroup
            // objects still in the view.
            List<String> groupNames = removedGroups.Select(s => s.Key).ToList();

            List<ListViewGroup> groups = this.Groups.Cast<ListViewGroup>().Where(s => groupNames.Contains(s.Name)).ToList();

            // A row goes if its group was dropped or its own MediaInfo was whitelisted. This also
            // clears rows of removed tracks from groups that survive.
            this.Items.Cast<ListViewItem>()
                .Where(s => groups.Contains(s.Group) || items.Contains(s.Tag as MediaInfo))
                .ToArray()
                .ForEach(s => this.Items.Remove(s));

            groups.ForEach(s => this.Groups.Remove(s));

            // For a folder, the message shows the path with the separator appended above.
            MainForm.Instance.SetStatusText("已将 '{0}' 添加到白名单".FormatWith(path));
        }

        private void ctxMain_IgnoreFile_Click(object sender, EventArgs e)
        {
            MediaInfo media = GetSelectedMedia();
            if (media == null)
            {
                return;
            }

            if (MessageBox.Show(String.Format(Properties.SR.IgnoreFileConfirm, System.IO.Path.GetFileName(media.FilePath)),
                Properties.SR.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            this.IgnoreFolderOrFile(media.FilePath, false);
        }
        #endregion
        #endregion

        /// <summary>
        /// With nothing selected, every menu item, including nested ones, is disabled. Otherwise
        /// the item texts are rebuilt from the first selected row before the menu shows.
        /// </summary>
        private void ctxMain_Opening(object sender, CancelEventArgs e)
        {
            Boolean selected = this.SelectedIndices.Count > 0;

            if (!selected)
            {
                SetContextMenuEnable(false);
                return;
            }

            SetContextMenuEnable(true);
            ListViewItem item = this.SelectedItems[0];
            MediaInfo media = item.Tag as MediaInfo;
            String group = item.Group.Name;

            // The file name and the folder name are passed through GetSubString with a limit of 30
            // and "..." before being formatted into the captions.
            this.ctxMain_IgnoreFile.Text = String.Format(Properties.SR.Menu_IgnoreFile,
                Path.GetFileName(media.FilePath).GetSubString(30, "..."));

            this.ctxMain_IgnoreFolder.Text = String.Format(Properties.SR.Menu_IgnoreFolder,
                Path.GetFileName(Path.GetDirectoryName(media.FilePath)).GetSubString(30, "..."));

            // The two word items use the two sides of the group name, in the same order as their
            // click handlers.
            string[] names = group.Split('/');

            this.ctxMain_IgnoreW1.Text = String.Format(Properties.SR.Menu_IgnoreText, names[0]);
            this.ctxMain_IgnoreW2.Text = String.Format(Properties.SR.Menu_IgnoreText, names[1]);
        }

        /// <summary>
        /// Walks the menu tree, setting Enabled on each ToolStripMenuItem and descending into its
        /// DropDownItems. Separators and other non-menu items, with their children, are skipped.
        /// </summary>
        private void SetContextMenuEnable(Boolean enabled)
        {
            // Declared as null first so the lambda can refer to itself for the recursion.
            Action<ToolStripItem> recursiver = null;
            recursiver = e =>
            {
                if (!(e is ToolStripMenuItem))
                {
                    return;
                }

                var item = e as ToolStripMenuItem;
                item.Enabled = enabled;

                item.DropDownItems.Cast<ToolStripItem>().ForEach(recursiver);
            };

            this.ctxMain.Items.Cast<ToolStripItem>().ForEach(recursiver);
        }

        /// <summary>
        /// Replaces all groups and rows. The suppress flag is held from the clearing until after
        /// AddRange, so setting each row's Checked does not trigger the ItemChecked handler.
        /// </summary>
        public void AttachResult(Dictionary<String, List<MediaInfo>> result)
        {
            this._result = result;

            this._suppressItemCheck = true;
            base.Groups.Clear();
            base.Items.Clear();

            // Capacity is the total track count across all groups, e.g. groups of 2 and 3 tracks
            // give 5.
            List<ListViewItem> items = new List<ListViewItem>(result.Sum(s => s.Value.Count));

            foreach (KeyValuePair<String, List<MediaInfo>> pair in result)
            {
                // The key serves as both the group name, used by the ignore actions, and the
                // header text.
                var group = new ListViewGroup(pair.Key, pair.Key);
                base.Groups.Add(group);

                foreach (MediaInfo media in pair.Value)
                {
                    // Sub-items follow the column order: title, artist, album, size text, full
                    // path.
                    ListViewItem item = new ListViewItem(media.OrginalTitle);
                    item.SubItems.AddRange(new String[]{media.OrginalArtist, 
                    media.Album,media.FileSize.ToSizeDescription(),media.FilePath});

                    // Same key form as Init: extension without the dot, lowercased. ".FLAC"
                    // becomes "flac".
                    item.ImageKey = Path.GetExtension(media.FilePath).Trim('.').ToLower();
                    item.Tag = media;
                    item.Group = group;
                    item.Checked = media.IsChecked;

                    items.Add(item);
                }
            }

            // All rows are added in a single call rather than one at a time.
            base.Items.AddRange(items.ToArray());
            this._suppressItemCheck = false;
        }

        /// <summary>
        /// Copies IsChecked from each row's MediaInfo back into its check box, for use after
        /// MediaInfo flags change elsewhere. The suppress flag stops the handler from firing during
        /// the copy.
        /// </summary>
        public void RefreshCheckStatus()
        {
            this._suppressItemCheck = true;
            foreach (ListViewItem s in this.Items)
            {
                s.Checked = (s.Tag as MediaInfo).IsChecked;
            }
            this._suppressItemCheck = false;
        }
    }
}
