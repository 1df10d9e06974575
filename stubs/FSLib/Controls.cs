// Stand-in for the maker's general library (FSLib.Windows.Controls), which can't be had here: only
// the members that the program calls, written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FSLib.Extension;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 路径列表，带“添加”“删除”按钮；拖放到其上的路径也会加入
    /// </summary>
    public class FileSysCollectionEditor : UserControl
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
        private readonly Button btnAdd = new Button { Text = "添加", Dock = DockStyle.Top };
        private readonly Button btnRemove = new Button { Text = "删除", Dock = DockStyle.Top };

        public FileSysCollectionEditor()
        {
            var buttons = new Panel { Dock = DockStyle.Right, Width = 80, Padding = new Padding(4, 0, 0, 0) };
            buttons.Controls.Add(btnRemove);
            buttons.Controls.Add(btnAdd);
            Controls.Add(list);
            Controls.Add(buttons);
            btnAdd.Click += delegate { AddByDialog(); };
            btnRemove.Click += delegate
            {
                foreach (var item in list.SelectedItems.Cast<object>().ToArray())
                    list.Items.Remove(item);
            };
            list.AllowDrop = true;
            list.DragEnter += OnDragEnter;
            list.DragDrop += OnDragDrop;
            DragEnter += OnDragEnter;
            DragDrop += OnDragDrop;
        }

        public bool EnableFolder { get; set; }
        public bool EnableFile { get; set; }

        /// <summary>
        /// 文件选择框的过滤器，为空时不限
        /// </summary>
        public string FileExtensions { get; set; }

        public string[] SelectedPathes
        {
            get { return list.Items.Cast<string>().ToArray(); }
            set
            {
                list.Items.Clear();
                if (value != null)
                    value.ForEach(AddPath);
            }
        }

        void AddPath(string path)
        {
            if (!list.Items.Contains(path))
                list.Items.Add(path);
        }

        void AddByDialog()
        {
            if (EnableFolder)
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        AddPath(dlg.SelectedPath);
                }
            }
            else if (EnableFile)
            {
                using (var dlg = new OpenFileDialog { Multiselect = true })
                {
                    if (!string.IsNullOrEmpty(FileExtensions))
                        dlg.Filter = FileExtensions;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        dlg.FileNames.ForEach(AddPath);
                }
            }
        }

        void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Link : DragDropEffects.None;
        }

        void OnDragDrop(object sender, DragEventArgs e)
        {
            var paths = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (paths == null)
                return;
            paths.Where(s => (EnableFolder && Directory.Exists(s)) || (EnableFile && File.Exists(s))).ForEach(AddPath);
        }
    }

    /// <summary>
    /// 对象列表，带输入框与“添加”“删除”按钮
    /// </summary>
    public class ObjectCollectionEditor : UserControl
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly TextBox txtItem = new TextBox { Dock = DockStyle.Top };
        private readonly Button btnAdd = new Button { Text = "添加", Dock = DockStyle.Top };
        private readonly Button btnDelete = new Button { Text = "删除", Dock = DockStyle.Top };

        public ObjectCollectionEditor()
        {
            var buttons = new Panel { Dock = DockStyle.Right, Width = 80, Padding = new Padding(4, 0, 0, 0) };
            buttons.Controls.Add(btnDelete);
            buttons.Controls.Add(btnAdd);
            Controls.Add(list);
            Controls.Add(buttons);
            Controls.Add(txtItem);
            btnAdd.Click += delegate { AddItem(); };
            btnDelete.Click += delegate
            {
                if (list.SelectedIndex >= 0)
                    list.Items.RemoveAt(list.SelectedIndex);
            };
        }

        /// <summary>
        /// 把输入的文字变成项目；为空时按 <see cref="EditorType"/> 转换
        /// </summary>
        public Func<string, object> EditorFunc { get; set; }

        /// <summary>
        /// 项目的类型；typeof(string) 表示输入的文字就是项目
        /// </summary>
        public Type EditorType { get; set; }

        public bool EnableAdd
        {
            get { return btnAdd.Enabled; }
            set { btnAdd.Enabled = txtItem.Enabled = value; }
        }

        public bool EnableDelete
        {
            get { return btnDelete.Enabled; }
            set { btnDelete.Enabled = value; }
        }

        public bool EnableReorder { get; set; }

        public object[] Items
        {
            get { return list.Items.Cast<object>().ToArray(); }
            set
            {
                list.Items.Clear();
                if (value != null)
                    list.Items.AddRange(value);
            }
        }

        public IEnumerable<T> GetItems<T>()
        {
            return list.Items.OfType<T>().ToArray();
        }

        void AddItem()
        {
            var text = txtItem.Text.Trim();
            if (text.Length == 0)
                return;
            object item = EditorFunc != null ? EditorFunc(text) : EditorType == null || EditorType == typeof(string) ? text : Convert.ChangeType(text, EditorType);
            if (item != null && !list.Items.Contains(item))
                list.Items.Add(item);
            txtItem.Clear();
        }
    }

    /// <summary>
    /// 列出枚举值（显示 [Description]）的下拉框
    /// </summary>
    public class EnumComboBox : ComboBox
    {
        private Type _type;

        public Type AttachType
        {
            get { return _type; }
            set
            {
                _type = value;
                Items.Clear();
                if (value != null)
                    Items.AddRange(EnumExtension.GetEnumDescription(value));
            }
        }

        /// <summary>
        /// 选中的枚举值
        /// </summary>
        public new object SelectedValue
        {
            get
            {
                var item = SelectedItem as EnumDescription;
                return item == null ? null : item.Value;
            }
            set
            {
                SelectedItem = Items.Cast<EnumDescription>().FirstOrDefault(s => s.Value.Equals(value));
            }
        }
    }

    /// <summary>
    /// 带内置图标的按钮
    /// </summary>
    public class ButtonExtend : Button
    {
        private ImageType _image;

        public ImageType ButtonImage
        {
            get { return _image; }
            set
            {
                _image = value;
                Image = Res.Get16PxImageByIndex(value);
            }
        }

        public bool ShowShield { get; set; }
    }
}
