// Stand-in for the maker's general library (FSLib.Windows, .Components, .IOSys, .Interactive),
// which can't be had here: only the members that the program calls, written from their callers.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FSLib.Windows
{
    /// <summary>
    /// 内置图标
    /// </summary>
    public enum ImageType
    {
        ClassEtCmodelPairCreate,
        ClassXD2dmodelPairReagent,
        PointsC,
        PropertyE,
        DinkDeputy,
        TabCache,
        DevicePaletteB,
        TimeExpander,
        Close
    }

    public static class Res
    {
        /// <summary>
        /// 16x16 的图标；这里是空白的占位图
        /// </summary>
        public static Image Get16PxImageByIndex(ImageType type)
        {
            return new Bitmap(16, 16);
        }
    }
}

namespace FSLib.Windows.Components
{
    /// <summary>
    /// 向导步骤的信息
    /// </summary>
    public class StepInfo
    {
        public StepInfo(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }

    public class EmbedResourceHelper
    {
        public void SetImage(ToolStripItem item, FSLib.Windows.ImageType type)
        {
            item.Image = FSLib.Windows.Res.Get16PxImageByIndex(type);
        }
    }

    /// <summary>
    /// 把拖放到控件上的文件或文件夹路径交给 <see cref="PathDroped"/>
    /// </summary>
    public class FileDropHelper : Component
    {
        [Flags]
        public enum DropType
        {
            File = 1,
            Folder = 2
        }

        public class PathDropedEventArgs : EventArgs
        {
            public PathDropedEventArgs(string path)
            {
                Path = path;
            }

            public string Path { get; private set; }
        }

        public delegate void PathDropedEventHandler(object sender, PathDropedEventArgs e);

        public event PathDropedEventHandler PathDroped;

        private Control _control;

        public FileDropHelper()
        {
            Enabled = true;
            DropTypeEnable = DropType.File | DropType.Folder;
            LinkType = DragDropEffects.Link;
        }

        public bool Enabled { get; set; }
        public DropType DropTypeEnable { get; set; }
        public DragDropEffects LinkType { get; set; }

        /// <summary>
        /// 允许的文件扩展名，用 | 或 ; 分隔，为空时不限
        /// </summary>
        public string FileTypeFilter { get; set; }

        public Control AttachedControl
        {
            get { return _control; }
            set
            {
                if (_control != null)
                {
                    _control.DragEnter -= OnDragEnter;
                    _control.DragDrop -= OnDragDrop;
                }
                _control = value;
                if (_control != null)
                {
                    _control.AllowDrop = true;
                    _control.DragEnter += OnDragEnter;
                    _control.DragDrop += OnDragDrop;
                }
            }
        }

        void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = Enabled && e.Data.GetDataPresent(DataFormats.FileDrop) ? LinkType : DragDropEffects.None;
        }

        void OnDragDrop(object sender, DragEventArgs e)
        {
            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (!Enabled || paths == null)
                return;
            foreach (var path in paths)
            {
                if (IsAccepted(path) && PathDroped != null)
                    PathDroped(this, new PathDropedEventArgs(path));
            }
        }

        bool IsAccepted(string path)
        {
            if (Directory.Exists(path))
                return (DropTypeEnable & DropType.Folder) != 0;
            if (!File.Exists(path) || (DropTypeEnable & DropType.File) == 0)
                return false;
            if (string.IsNullOrEmpty(FileTypeFilter))
                return true;
            var ext = Path.GetExtension(path).TrimStart('.');
            return FileTypeFilter.Split('|', ';', ',').Any(s => string.Equals(s.Trim().TrimStart('*', '.'), ext, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace FSLib.Windows.IOSys
{
    public static class FileOperation
    {
        /// <summary>
        /// 删除文件；<paramref name="toRecycleBin"/> 为 true 时放入回收站，
        /// 这里是桌面的回收站（~/.local/share/Trash，带 .trashinfo，可以还原）
        /// </summary>
        public static void Delete(string path, bool toRecycleBin, bool silent)
        {
            if (!toRecycleBin)
            {
                File.Delete(path);
                return;
            }
            var dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            if (string.IsNullOrEmpty(dataHome))
                dataHome = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".local", "share");
            var files = Path.Combine(dataHome, "Trash", "files");
            var info = Path.Combine(dataHome, "Trash", "info");
            Directory.CreateDirectory(files);
            Directory.CreateDirectory(info);

            var full = Path.GetFullPath(path);
            var name = Path.GetFileName(full);
            for (int i = 2; File.Exists(Path.Combine(files, name)) || File.Exists(Path.Combine(info, name + ".trashinfo")); i++)
                name = Path.GetFileNameWithoutExtension(full) + "." + i + Path.GetExtension(full);

            File.WriteAllText(Path.Combine(info, name + ".trashinfo"), "[Trash Info]\nPath="
                + string.Join("/", full.Split('/').Select(Uri.EscapeDataString))
                + "\nDeletionDate=" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "\n");
            File.Move(full, Path.Combine(files, name));
        }
    }
}

namespace FSLib.Windows.Interactive
{
    public static class Explorer
    {
        /// <summary>
        /// 在桌面的文件管理器中打开文件所在的文件夹；失败时记录日志
        /// </summary>
        public static void OpenLocationInExplorer(string path)
        {
            try
            {
                Process.Start("xdg-open", "\"" + Path.GetDirectoryName(path) + "\"");
            }
            catch (Exception ex)
            {
                log4net.LogManager.GetLogger(typeof(Explorer)).Error("无法打开文件夹 " + path + "：" + ex.Message);
            }
        }
    }
}
