/*
 * Wizard page that chooses the scan plugins, the cache option and whether to ignore the global
 * whitelist. The project passed in by the ShowFrom methods is shared with the other pages. Finish
 * writes the current choices back into it, so a ShowFrom call must come first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using FSLib.Windows.Dialogs;
using FSLib.Windows.Components;
using DuplicateMusicFinder2.Task;
using DuplicateMusicFinder2.Media;

namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    public partial class SetupScanOptions : UserControl, IWizard
    {
        /// <summary>
        /// The same project object is handed on unchanged by GoNext and GoPrev.
        /// </summary>
        private ScanProject _project;

        public SetupScanOptions()
        {
            InitializeComponent();
            //加载Processor
            this.clbPlugins.Items.AddRange(PluginManager.Instance.AllPlugins);
            // Defaults for a new project: every plugin is enabled and the cache is on.
            clbPlugins.CheckAll();

            chkEnableCache.Checked = true;
        }

        #region IWizard 成员

        public bool CheckCanNext()
        {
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
            // Choices are only written to the project in Finish, not here.
            return _project;
        }

        public object GoPrev()
        {
            return _project;
        }

        public void ShowFromNext(object param)
        {
            // The checkboxes keep their current state; only ShowFromPrev restores them from the
            // project.
            _project = param as ScanProject;
        }

        public void ShowFromPrev(object param)
        {
            _project = param as ScanProject;
            // If the project has no saved plugin list, the current checks and options stay as they
            // are.
            if (_project != null && _project.EnabledMediaInfoProcessor != null)
            {
                for (int i = 0; i < clbPlugins.Items.Count ; i ++)
                {
                    IPlugin plugin = clbPlugins.Items[i] as IPlugin;
                    //启用已启用过的
                    clbPlugins.SetItemChecked(i, _project.EnabledMediaInfoProcessor.Contains(plugin.GetType().FullName));
                }
                chkEnableCache.Checked = _project.EnableCache;
                chkIgnoreWhiteList.Checked = _project.IgnoreGlobalWhiteList;
            }
        }

        public void ShowFromJump(object param)
        {
            _project = param as ScanProject;
        }

        public void Cancel()
        {
            
        }

        public void Finish()
        {
            // Each checked plugin is saved by its type's full name, for example
            // "DuplicateMusicFinder2.Media.Plugins.TrackNumberFilter". ShowFromPrev compares the
            // saved names against the same full names.
            _project.EnabledMediaInfoProcessor = (from s in clbPlugins.CheckedItems.Cast<object>()
                                                  select s.GetType().FullName).ToArray();
            _project.EnableCache = chkEnableCache.Checked;
            _project.IgnoreGlobalWhiteList = chkIgnoreWhiteList.Checked;
        }

        public StepInfo StepInfo
        {
            get { return new StepInfo("设置扫描选项"); }
        }

        public string HeaderText
        {
            get
            {
                return "设置扫描选项";
            }
        }

        public string FooterText
        {
            get { return "别急，向导即将完成 o(∩_∩)o"; }
        }

        public Image HeaderImage
        {
            get { return null; }
        }

        public string StepDescription
        {
            get
            {
                return "您可以在此设置扫描的选项";
            }
        }
        #endregion
    }
}
