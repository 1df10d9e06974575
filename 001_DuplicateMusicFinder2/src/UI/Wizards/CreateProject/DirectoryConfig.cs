using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    /// <summary>
    /// 选择要扫描的文件夹
    /// </summary>
    public class DirectoryConfig : FSLib.Windows.Forms.FunctionalUserControl, FSLib.Windows.Dialogs.IWizard
    {
        private Label label1;
        private FSLib.Windows.Controls.FileSysCollectionEditor folderList;

        public DirectoryConfig()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.folderList = new FSLib.Windows.Controls.FileSysCollectionEditor();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(404, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "添加您要扫描的文件夹，其中的子文件夹也会被扫描。您也可以直接把文件夹拖动到列表中。";
            // 
            // folderList
            // 
            this.folderList.AllowDrop = true;
            this.folderList.EnableFile = false;
            this.folderList.EnableFolder = true;
            this.folderList.FileExtensions = "";
            this.folderList.Location = new System.Drawing.Point(10, 49);
            this.folderList.Name = "folderList";
            this.folderList.SelectedPathes = new string[0];
            this.folderList.Size = new System.Drawing.Size(395, 228);
            this.folderList.TabIndex = 1;
            // 
            // DirectoryConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.folderList);
            this.Controls.Add(this.label1);
            this.Name = "DirectoryConfig";
            this.Size = new System.Drawing.Size(420, 300);
            this.ResumeLayout(false);
        }

        #region IWizard 成员

        public bool CheckCanNext()
        {
            // The step cannot advance with an empty folder list; the user is told why here.
            if (folderList.SelectedPathes.Length == 0)
            {
                FSLib.Windows.Forms.FunctionalUserControl.Information("您必须添加至少一个文件夹才能继续!");
                return false;
            }

            return true;
        }

        public bool CheckCanPrev()
        {
            return true;
        }

        public bool CheckCanCancel()
        {
            return true;
        }

        /// <summary>
        /// The same project object is handed on in both directions; the chosen folders are written
        /// to it only in Finish.
        /// </summary>
        public object GoNext()
        {
            return this._project;
        }

        public object GoPrev()
        {
            return this._project;
        }

        public void ShowFromNext(object param)
        {
            // Unlike ShowFromPrev, this keeps the list as it is and does not load the project's
            // folders.
            this._project = param as Task.ScanProject;
        }

        public void ShowFromPrev(object param)
        {
            // 显示项目中已保存的文件夹
            this._project = param as Task.ScanProject;
            if (this._project != null && this._project.SourceFolders != null)
            {
                // Setting SelectedPathes replaces the whole list; when SourceFolders is null the
                // current entries stay.
                folderList.SelectedPathes = this._project.SourceFolders;
            }
        }

        public void ShowFromJump(object param)
        {
            this._project = param as Task.ScanProject;
        }

        public void Cancel()
        {
        }

        public void Finish()
        {
            // Needs a ScanProject passed to one of the Show methods, otherwise _project is null
            // here.
            this._project.SourceFolders = folderList.SelectedPathes;
        }
        #endregion

        private Task.ScanProject _project;

        public FSLib.Windows.Components.StepInfo StepInfo
        {
            get { return new FSLib.Windows.Components.StepInfo("文件夹选择"); }
        }

        public string HeaderText
        {
            get { return "文件夹选择"; }
        }

        public string FooterText
        {
            get { return "配置要扫描的文件夹"; }
        }

        public Image HeaderImage
        {
            get { return null; }
        }

        public string StepDescription
        {
            // The step description is the footer text.
            get { return this.FooterText; }
        }
    }
}
