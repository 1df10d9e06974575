/*
 * Wizard step where the user picks which media-info providers the scan uses. Every provider starts
 * checked, Next is refused when none is checked, and the ScanProject passed in by the wizard is
 * kept and handed on unchanged by GoNext and GoPrev. Checks are restored from the project only
 * when returning from a later step, and the choice is written to the project only in Finish, as
 * provider full type names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    public partial class FileTypeConfig : FSLib.Windows.Forms.FunctionalUserControl, FSLib.Windows.Dialogs.IWizard
    {
        public FileTypeConfig()
        {
            InitializeComponent();

            // Items are the provider objects themselves; Finish casts them back, and the list
            // shows their ToString text.
            this.fileTypeList.Items.AddRange(Media.MediaInfoManager.Instance.Providers);
            Enumerable.Range(0, fileTypeList.Items.Count)
                 .ForEach(s => fileTypeList.SetItemChecked(s, true));

            // One click toggles a check instead of first selecting the row.
            fileTypeList.CheckOnClick = true;
        }




        #region IWizard 成员

        public bool CheckCanNext()
        {
            if (fileTypeList.CheckedIndices.Count == 0)
            {
                FSLib.Windows.Forms.FunctionalUserControl.Information("您必须选择至少一项才能继续!");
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
            this._project = param as Task.ScanProject;
        }

        public void ShowFromPrev(object param)
        {
            this._project = param as Task.ScanProject;
            if (this._project != null && this._project.FileExtensions != null)
            {
                this.fileTypeList.UnCheckAll();
                for (int i = 0; i < fileTypeList.Items.Count; i++)
                {
                    Media.IMediaInfoProvider provider = fileTypeList.Items[i] as Media.IMediaInfoProvider;
                    
                    // FileExtensions holds provider full type names, the same form Finish writes,
                    // so an item is checked only when its type name was saved.
                    fileTypeList.SetItemChecked(i, this._project.FileExtensions.Contains(provider.GetType().FullName));
                }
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
            // Needs a ScanProject from one of the ShowFrom methods; a null _project throws here.
            this._project.FileExtensions = fileTypeList.CheckedItems.Cast<Media.IMediaInfoProvider>().Select(s => s.GetType().FullName).ToArray();
        }
        #endregion

        private Task.ScanProject _project;

        public FSLib.Windows.Components.StepInfo StepInfo
        {
            get { return new FSLib.Windows.Components.StepInfo("文件类型选择"); }
        }

        public string HeaderText
        {
            get { return "文件类型选择"; }
        }

        public string FooterText
        {
            get { return "配置要扫描的文件类型"; }
        }

        public Image HeaderImage
        {
            get { return null; }
        }

        public string StepDescription
        {
            get { return this.FooterText; }
        }

    }
}
