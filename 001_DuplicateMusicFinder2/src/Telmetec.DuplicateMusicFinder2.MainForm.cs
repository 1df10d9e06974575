/*
 * Main window of a duplicate-music scanner: it holds the current scan project, loads and saves it
 * as XML, runs the scan inside a waiting dialog, shows the grouped results, and moves checked
 * files to a folder or the recycle bin. Setting CurrentProject raises CurrentProjectChanged, whose
 * handler enables the project buttons and rebuilds the title from _lastFile and _text, so
 * _lastFile must be assigned before the project. A scan goes from tbRun_Click to ExecuteTaskCore,
 * where ExecuteCallback runs a TaskExecutor and ExecuteComplete passes its result to the list, to
 * a ResultProcessor and to _scanResult. MoveTo reads _scanResult, so a scan must have completed
 * first; MoveCore then removes the handled files from those groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DuplicateMusicFinder2.Media;
using FSLib.Windows.Forms;
using log4net;
using FSLib;
using FSLib.Windows;
using FSLib.App.SimpleUpdater;
using FSLib.Windows.IOSys;

namespace DuplicateMusicFinder2
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public class MainForm : FunctionalForm
    {
        /// <summary>
        /// Designer container; Dispose releases it only when disposing is true and the container
        /// was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, status bar, dialogs and result list, and applies localized text and
        /// layout from the form's resource file. Layout is suspended while items are added so that
        /// layout runs once at the end. The only event wired here is the open button's ButtonClick;
        /// the other handlers are attached in InitUI and InitUIEvents.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tbMain = new System.Windows.Forms.ToolStrip();
            this.tbOpenProject = new System.Windows.Forms.ToolStripSplitButton();
            this.tbCreateProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tbEdit = new System.Windows.Forms.ToolStripButton();
            this.tbSaveProject = new System.Windows.Forms.ToolStripSplitButton();
            this.tbSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbRun = new System.Windows.Forms.ToolStripButton();
            this.tbAutoSelect = new System.Windows.Forms.ToolStripButton();
            this.tbMoveTo = new System.Windows.Forms.ToolStripSplitButton();
            this.tbMoveToRecyleBin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbOption = new System.Windows.Forms.ToolStripDropDownButton();
            this.tbOption_Db = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbOption_LoadedExtension = new System.Windows.Forms.ToolStripMenuItem();
            this.tbOption_Option = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.openDlg = new System.Windows.Forms.OpenFileDialog();
            this.saveDlg = new System.Windows.Forms.SaveFileDialog();
            this.resultList = new DuplicateMusicFinder2.UI.Controls.ResultListView();
            this.tbMain.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbMain
            // 
            this.tbMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbOpenProject,
            this.tbEdit,
            this.tbSaveProject,
            this.toolStripSeparator1,
            this.tbRun,
            this.tbAutoSelect,
            this.tbMoveTo,
            this.toolStripSeparator2,
            this.tbOption});
            resources.ApplyResources(this.tbMain, "tbMain");
            this.tbMain.Name = "tbMain";
            // 
            // tbOpenProject
            // 
            this.tbOpenProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbCreateProject});
            resources.ApplyResources(this.tbOpenProject, "tbOpenProject");
            this.tbOpenProject.Name = "tbOpenProject";
            this.tbOpenProject.ButtonClick += new System.EventHandler(this.tbOpenProject_ButtonClick);
            // 
            // tbCreateProject
            // 
            this.tbCreateProject.Name = "tbCreateProject";
            resources.ApplyResources(this.tbCreateProject, "tbCreateProject");
            // 
            // tbEdit
            // 
            resources.ApplyResources(this.tbEdit, "tbEdit");
            this.tbEdit.Name = "tbEdit";
            // 
            // tbSaveProject
            // 
            this.tbSaveProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbSaveAs});
            resources.ApplyResources(this.tbSaveProject, "tbSaveProject");
            this.tbSaveProject.Name = "tbSaveProject";
            // 
            // tbSaveAs
            // 
            this.tbSaveAs.Name = "tbSaveAs";
            resources.ApplyResources(this.tbSaveAs, "tbSaveAs");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tbRun
            // 
            resources.ApplyResources(this.tbRun, "tbRun");
            this.tbRun.Name = "tbRun";
            // 
            // tbAutoSelect
            // 
            resources.ApplyResources(this.tbAutoSelect, "tbAutoSelect");
            this.tbAutoSelect.Name = "tbAutoSelect";
            // 
            // tbMoveTo
            // 
            this.tbMoveTo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbMoveToRecyleBin});
            resources.ApplyResources(this.tbMoveTo, "tbMoveTo");
            this.tbMoveTo.Name = "tbMoveTo";
            // 
            // tbMoveToRecyleBin
            // 
            this.tbMoveToRecyleBin.Name = "tbMoveToRecyleBin";
            resources.ApplyResources(this.tbMoveToRecyleBin, "tbMoveToRecyleBin");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tbOption
            // 
            this.tbOption.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbOption_Db,
            this.toolStripMenuItem1,
            this.tbOption_LoadedExtension,
            this.tbOption_Option});
            resources.ApplyResources(this.tbOption, "tbOption");
            this.tbOption.Name = "tbOption";
            // 
            // tbOption_Db
            // 
            this.tbOption_Db.Name = "tbOption_Db";
            resources.ApplyResources(this.tbOption_Db, "tbOption_Db");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // tbOption_LoadedExtension
            // 
            this.tbOption_LoadedExtension.Name = "tbOption_LoadedExtension";
            resources.ApplyResources(this.tbOption_LoadedExtension, "tbOption_LoadedExtension");
            // 
            // tbOption_Option
            // 
            this.tbOption_Option.Name = "tbOption_Option";
            resources.ApplyResources(this.tbOption_Option, "tbOption_Option");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMessage,
            this.tsProgress});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // tsMessage
            // 
            resources.ApplyResources(this.tsMessage, "tsMessage");
            this.tsMessage.Name = "tsMessage";
            // 
            // tsProgress
            // 
            this.tsProgress.Name = "tsProgress";
            resources.ApplyResources(this.tsProgress, "tsProgress");
            // 
            // openDlg
            // 
            this.openDlg.FileName = "Scan";
            resources.ApplyResources(this.openDlg, "openDlg");
            // 
            // saveDlg
            // 
            this.saveDlg.DefaultExt = "dsproj";
            this.saveDlg.FileName = "Scan";
            resources.ApplyResources(this.saveDlg, "saveDlg");
            // 
            // resultList
            // 
            this.resultList.CheckBoxes = true;
            resources.ApplyResources(this.resultList, "resultList");
            this.resultList.FullRowSelect = true;
            this.resultList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.resultList.Name = "resultList";
            this.resultList.ShowItemToolTips = true;
            this.resultList.UseCompatibleStateImageBehavior = false;
            this.resultList.View = System.Windows.Forms.View.Details;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.resultList);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tbMain);
            this.Name = "MainForm";
            this.tbMain.ResumeLayout(false);
            this.tbMain.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip tbMain;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsMessage;
        private System.Windows.Forms.ToolStripProgressBar tsProgress;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbAutoSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private DuplicateMusicFinder2.UI.Controls.ResultListView resultList;
        private System.Windows.Forms.ToolStripSplitButton tbOpenProject;
        private System.Windows.Forms.ToolStripMenuItem tbCreateProject;
        private System.Windows.Forms.ToolStripButton tbEdit;
        private System.Windows.Forms.OpenFileDialog openDlg;
        private System.Windows.Forms.SaveFileDialog saveDlg;
        private System.Windows.Forms.ToolStripButton tbRun;
        private System.Windows.Forms.ToolStripSplitButton tbMoveTo;
        private System.Windows.Forms.ToolStripMenuItem tbMoveToRecyleBin;
        private System.Windows.Forms.ToolStripSplitButton tbSaveProject;
        private System.Windows.Forms.ToolStripMenuItem tbSaveAs;
        private System.Windows.Forms.ToolStripDropDownButton tbOption;
        private System.Windows.Forms.ToolStripMenuItem tbOption_Db;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tbOption_Option;
        private System.Windows.Forms.ToolStripMenuItem tbOption_LoadedExtension;
        /// <summary>
        /// Created in the constructor only outside the designer and appended to the toolbar; InitUI
        /// subscribes to its CheckUpdateRequested event.
        /// </summary>
        private FSLib.Windows.Studio.StudioPackage.AboutMenuItem aboutMenuItem;

        /// <summary>
        /// Receives the exceptions reported by the scan and move dialogs.
        /// </summary>
        ILog log = log4net.LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// 新建实例
        /// </summary>
        public MainForm()
        {
            // Controls must exist before anything else touches them, and the about item must be
            // created before InitUI hooks its event.
            InitializeComponent();

            if (!DesignMode)
            {
                aboutMenuItem = Program.Studio.GetAboutAddonMenu(true, true);
                tbMain.Items.Add(aboutMenuItem);
            }

            StartPosition = FormStartPosition.CenterScreen;
            InitUI();

            // Runs last because it calls the state handlers once, and those read controls and
            // CurrentProject that must already be set up.
            InitUIEvents();
        }



        private void InitUI()
        {
            tbCreateProject.Image = Res.Get16PxImageByIndex(ImageType.ClassEtCmodelPairCreate);
            tbOpenProject.Image = Res.Get16PxImageByIndex(ImageType.ClassXD2dmodelPairReagent);
            tbOption.Image = Res.Get16PxImageByIndex(ImageType.PointsC);
            tbSaveProject.Image = Res.Get16PxImageByIndex(ImageType.PropertyE);
            tbAutoSelect.Image = Res.Get16PxImageByIndex(ImageType.DinkDeputy);
            tbMoveTo.Image = Res.Get16PxImageByIndex(ImageType.TabCache);
            tbEdit.Image = Res.Get16PxImageByIndex(ImageType.DevicePaletteB);
             
            // Clicks on tbMoveTo also arrive from its drop-down arrow; tbMoveTo_Click filters
            // those out.
            tbMoveTo.Click += new EventHandler(tbMoveTo_Click);
            tbMoveToRecyleBin.Click += new EventHandler(tbMoveToRecyleBin_Click);

            tbOption_Db.Click += new EventHandler(tbOption_Db_Click);
            tbOption_LoadedExtension.Click += new EventHandler(tbOption_LoadedExtension_Click);
            tbOption_Option.Click += new EventHandler(tbOption_Option_Click);

            // Update checks requested from the about menu go through RequestUpdateCheck, which
            // passes the Studio's update URL.
            aboutMenuItem.CheckUpdateRequested += delegate { RequestUpdateCheck(); };

            // Adds the version to the title, plus a development marker when the entry assembly is
            // a debug build. _text keeps this base title so that later changes prefix the project
            // name instead of stacking, e.g. a base of "App [1.0]" with file "a.dsproj" gives
            // "a.dsproj -  App [1.0]".
            Text += string.Format("  [{0}{1}]", Application.ProductVersion, Assembly.GetEntryAssembly().IsDebugAssembly() ? "|开发版" : "");
            _text = Text;

            // tbRun gets its image through EmbedResourceHelper rather than Res like the other
            // buttons.
            FSLib.Windows.Components.EmbedResourceHelper ri = new FSLib.Windows.Components.EmbedResourceHelper();
            ri.SetImage(tbRun, ImageType.TimeExpander);
        }

        private void RequestUpdateCheck()
        {
            // Unlike the automatic check in InitUpdateEvents, this check passes an explicit update
            // URL.
            Updater.CheckUpdateSimple(Program.Studio.UpdateUrl);
        }

        private void tbOption_Option_Click(object sender, EventArgs e)
        {
            new DuplicateMusicFinder2.UI.Dialogs.ConfigWizard().ShowDialog();
        }

        private void tbOption_LoadedExtension_Click(object sender, EventArgs e)
        {
            new DuplicateMusicFinder2.UI.Dialogs.LoadedExtensions().ShowDialog();
        }

        private void tbOption_Db_Click(object sender, EventArgs e)
        {
            new DuplicateMusicFinder2.UI.Dialogs.DataBaseManager().ShowDialog();
        }

        private void tbMoveToRecyleBin_Click(object sender, EventArgs e)
        {
            // A null path tells MoveCore to send the files to the recycle bin instead of moving
            // them.
            MoveTo(null);
        }

        private void tbMoveTo_Click(object sender, EventArgs e)
        {
            // Returning here keeps the folder dialog closed when the user only opens the drop-down
            // that holds the recycle-bin item.
            if (tbMoveTo.DropDownButtonPressed)
            {
                return;
            }
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "选择要移动到的目录";
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    MoveTo(fbd.SelectedPath);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Update handlers are attached before the automatic check so that its status messages
            // reach the status bar.
            InitUpdateEvents();

            // The flag is set and saved before the welcome dialogs are shown, so they appear only
            // on the first launch.
            if (!Config.Instance.IsAlreadyRun)
            {
                Config.Instance.IsAlreadyRun = true;
                Utility.SaveConfig(Config.Instance);
                Information(Properties.SR.FirstRunWelcome);
                new DuplicateMusicFinder2.UI.Dialogs.ConfigWizard() { StartPosition = FormStartPosition.CenterScreen }.ShowDialog();
            }

            // PreLoadFile is set by the caller before the form loads; _lastFile is assigned first
            // so that the title shows that file's name.
            if (!string.IsNullOrEmpty(PreLoadFile))
            {
                _lastFile = PreLoadFile;
                CurrentProject = _lastFile.XmlDeserializeFromFile<Task.ScanProject>();
            }
        }

        private void InitUpdateEvents()
        {
            var instance = Updater.Instance;
            // Each handler reports its stage in the status bar. Starting a download also records
            // the check time and saves the config, which CheckShouldCheckUpdate reads to decide
            // whether the next start should check again.
            instance.DownloadUpdateInfo += delegate
            {
                tsMessage.Text = "正在检查更新....";
                Config.Instance.UpdateStat.SetLastCheckUpdateTimeToCurrent();
                Utility.SaveConfig(Config.Instance);
            };
            instance.NoUpdatesFound += delegate
            {
                tsMessage.Text = "没有找到更新";
            };
            instance.UpdatesFound += delegate
            {
                tsMessage.Text = "已发布新版本 {0}".FormatWith(Updater.Instance.UpdateInfo.AppVersion);
            };
            instance.Error += delegate
            {
                tsMessage.Text = "检查更新时发生错误: {0}".FormatWith(Updater.Instance.Exception.Message);
            };

            // The automatic check runs only when the stored update state says one is due.
            if (Config.Instance.UpdateStat.CheckShouldCheckUpdate())
            {
                Updater.CheckUpdateSimple();
            }

        }

        private void InitUIEvents()
        {
            tbCreateProject.Click += new EventHandler(tbCreateProject_Click);
            // Subscribed before the direct call below, which uses the same handler to set the
            // initial state.
            CurrentProjectChanged += new EventHandler(MainForm_CurrentProjectChanged);
            resultList.SelectedIndexChanged += new EventHandler(resultList_SelectedIndexChanged);
            resultList.ItemChecked += new ItemCheckedEventHandler(resultList_ItemChecked);
            resultList.ItemCheck += new ItemCheckEventHandler(resultList_ItemCheck);
            tbSaveProject.Click += new EventHandler(tbSaveProject_Click);
            tbEdit.Click += new EventHandler(tbEdit_Click);
            tbSaveAs.Click += new EventHandler(tbSaveAs_Click);
            tbAutoSelect.Click += new EventHandler(tbAutoSelect_Click);
            tbRun.Click += new EventHandler(tbRun_Click);

            // Direct calls with null arguments set the start state: with no project, Run, Edit and
            // Save are disabled and the base title shows; with no checked items, Move is disabled.
            // Both handlers ignore their arguments.
            MainForm_CurrentProjectChanged(null, null);
            resultList_SelectedIndexChanged(null, null);


        }

        private void resultList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
        }

        private void resultList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Checking a box makes Move available. Selection changes set this flag the same way.
            tbMoveTo.Enabled = resultList.CheckedIndices.Count > 0;
        }

        private void tbRun_Click(object sender, EventArgs e)
        {
            // A scan needs a project. A new scan replaces the listed results, so when the list
            // already has items the user must confirm first.
            if (CurrentProject == null)
                return;
            if (resultList.Items.Count > 0 && !Question("已经扫描过了~~~~无论如何也要继续吗？"))
                return;

            ExecuteTaskCore();
        }

        private void tbAutoSelect_Click(object sender, EventArgs e)
        {
            // The processor exists only after a scan has completed in ExecuteComplete.
            if (_resultProcessor == null)
                return;
            _resultProcessor.AutoCheckItems();
            // After the processor chooses the items, the list is refreshed so its checkboxes show
            // that choice.
            resultList.RefreshCheckStatus();
            resultList_ItemCheck(this, null);
        }

        private void tbSaveAs_Click(object sender, EventArgs e)
        {
            if (CurrentProject == null)
            {
                return;
            }
            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                // The file name is updated before the project is reassigned, so the title shows
                // the new name.
                _lastFile = saveDlg.FileName;
                CurrentProject.XmlSerilizeToFile(_lastFile);
                // Reassigning the same project only raises CurrentProjectChanged, which rebuilds
                // the title.
                CurrentProject = CurrentProject;
            }
        }

        private void tbEdit_Click(object sender, EventArgs e)
        {
            if (CurrentProject == null)
                return;

            // The wizard receives the current project as its PageData. CurrentProject is not
            // reassigned afterwards, so changes reach it only through that object; on OK the user
            // is asked whether to save it.
            UI.Wizards.CreateProject.CreateScan p = new UI.Wizards.CreateProject.CreateScan();
            p.PageData = CurrentProject;
            if (p.ShowDialog() == DialogResult.OK && Question(Properties.SR.ModifiedProjectTip))
            {
                tbSaveProject_Click(null, null);
            }
        }

        private void tbSaveProject_Click(object sender, EventArgs e)
        {
            // DropDownButtonPressed stops the main save action when the click came from the
            // drop-down part of the split button, which holds Save As.
            if (CurrentProject == null || tbSaveProject.DropDownButtonPressed)
                return;

            // With a known file the project is saved without a dialog, because the short-circuit
            // skips ShowDialog; otherwise the dialog picks the file. DefaultForEmpty keeps
            // _lastFile when it is set, e.g. a null _lastFile and a chosen "x.dsproj" gives
            // "x.dsproj".
            if (!_lastFile.IsNullOrEmpty() || saveDlg.ShowDialog() == DialogResult.OK)
            {
                _lastFile = _lastFile.DefaultForEmpty(saveDlg.FileName);
                CurrentProject.XmlSerilizeToFile(_lastFile);
                CurrentProject = CurrentProject;
            }
        }

        void resultList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Move stays available only while at least one result is checked.
            tbMoveTo.Enabled = resultList.CheckedIndices.Count > 0;
        }

        void MainForm_CurrentProjectChanged(object sender, EventArgs e)
        {
            // The chained assignment enables or disables Run, Edit and Save together.
            tbRun.Enabled = tbEdit.Enabled = tbSaveProject.Enabled = CurrentProject != null;

            if (CurrentProject == null)
            {
                Text = _text;
                return;
            }
            // A project that has no file yet shows a new-project label instead of a file name in
            // front of the base title.
            Text = string.Format("{0} -  {1}", _lastFile.IsNullOrEmpty() ? "[新项目]" : Path.GetFileName(_lastFile), _text);

        }

        private void tbCreateProject_Click(object sender, EventArgs e)
        {
            UI.Wizards.CreateProject.CreateScan p = new UI.Wizards.CreateProject.CreateScan();
            if (p.ShowDialog() == DialogResult.OK)
            {
                // Clearing the file makes the title show the new-project label and makes the first
                // Save ask for a file name.
                _lastFile = null;
                // The as cast yields null when PageData is not a ScanProject, and then the project
                // buttons are disabled.
                CurrentProject = p.PageData as Task.ScanProject;
            }
        }

        private void tbOpenProject_ButtonClick(object sender, EventArgs e)
        {
            // Returns when the click comes while the drop-down holding the create item is open.
            if (tbOpenProject.IsOnDropDown)
                return;

            if (openDlg.ShowDialog() != DialogResult.OK)
                return;

            _lastFile = openDlg.FileName;
            this.CurrentProject = _lastFile.XmlDeserializeFromFile<Task.ScanProject>();
        }

        /// <summary>
        /// 设置在状态栏中的信息
        /// </summary>
        public void SetStatusText(string text)
        {
            // Calls from another thread are sent to the UI thread with Invoke, which waits until
            // the text is set.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string>(SetStatusText), text);
            }
            else
            {
                this.tsMessage.Text = text;
            }
        }

        /// <summary>
        /// 当前项目状态更改时发生
        /// </summary>
        public event EventHandler CurrentProjectChanged;

        /// <summary>
        /// 引发事件
        /// </summary>
        public virtual void OnCurrentProjectChanged()
        {
            // Raised on every set of CurrentProject, also when the value is unchanged.
            if (CurrentProjectChanged != null)
            {
                CurrentProjectChanged(this, EventArgs.Empty);
            }
        }
        private Task.ScanProject _currentProject;
        /// <summary>
        /// 当前项目
        /// </summary>
        public Task.ScanProject CurrentProject
        {
            get
            {
                return _currentProject;
            }
            set
            {
                // There is no equality check, so the save methods assign the same project to
                // refresh the title.
                _currentProject = value;
                OnCurrentProjectChanged();
            }
        }

        /// <summary>
        /// 获取当前项目的最后执行结果
        /// </summary>
        public Dictionary<string, List<MediaInfo>> ScanResult
        {
            get;
            private set;
        }

        private static MainForm _instance;
        /// <summary>
        /// 获取当前的实例
        /// </summary>
        public static MainForm Instance
        {
            get
            {
                // Created on the first access and reused by every later one.
                return _instance ?? (_instance = new MainForm());
            }
        }
        /// <summary>
        /// Base title that InitUI builds with the version, kept so the project name can be prefixed
        /// repeatedly.
        /// </summary>
        private string _text;

        /// <summary>
        /// Path of the project file; null or empty means the project has not been saved yet.
        /// </summary>
        private string _lastFile;

        /// <summary>
        /// A new executor is created for each scan in ExecuteCallback, and the processor is rebuilt
        /// from that executor's result in ExecuteComplete.
        /// </summary>
        Task.TaskExecutor _executor;
        Task.ResultProcessor _resultProcessor;
        private void ExecuteTaskCore()
        {
            // The dialog runs ExecuteCallback as its worker and then ExecuteComplete. ShowDialog
            // returns when the work ends, and its flags then tell whether it was cancelled, failed
            // or succeeded.
            WaitingDialog d = new WaitingDialog();
            d.WorkerCallback += new Action<object, IWaitingDialog>(ExecuteCallback);
            d.WorkerComplete += new EventHandler(ExecuteComplete);
            d.ShowDialog();
            if (d.IsCancelled)
            {
                tsMessage.Text = "已经取消操作";
            }
            else if (d.IsError)
            {
                tsMessage.Text = "出现错误：" + d.Exception.Message;
                log.Error(d.Exception);
            }
            else
            {
                tsMessage.Text = "";
            }
            // The dialog is disposed only after its Exception has been read.
            d.Dispose();
        }

        /// <summary>
        /// 预加载的文件
        /// </summary>
        public string PreLoadFile { get; set; }
        /// <summary>
        /// Scan groups keyed by string, each a list of MediaInfo; MoveTo and MoveCore read and
        /// change it.
        /// </summary>
        Dictionary<string, List<MediaInfo>> _scanResult;

        private void ExecuteComplete(object sender, EventArgs e)
        {
            // The list, the processor and _scanResult all receive the same Result reference from
            // the executor.
            resultList.AttachResult(_executor.Result);
            _resultProcessor = new Task.ResultProcessor(_executor.Result);
            _scanResult = _executor.Result;
        }
        private void ExecuteCallback(object sender, IWaitingDialog ui)
        {
            _executor = new Task.TaskExecutor(this.CurrentProject);
            // Detail messages set the status text through Invoke, while progress goes to the
            // dialog through the IWaitingDialog methods.
            Action<string> statusUpdater = delegate(string s) { tsMessage.Text = s; };

            _executor.MaxCountChanged += delegate { ui.SetProgressMax(_executor.MaxCount); };
            _executor.CurrentCountChanged += delegate { ui.SetProgress(_executor.CurrentCount); };
            _executor.CounterTextChanged += delegate { ui.SetCount(_executor.CounterText); };
            _executor.InformationChanged += delegate { ui.SetInformation(_executor.Information); };

            _executor.DetailMessageChanged += delegate
            {
                Invoke(statusUpdater, _executor.DetailMessage);
            };

            // The scan runs inside this callback, so the waiting dialog stays open until it
            // finishes.
            _executor.ExecuteStep();
        }

        private void MoveTo(string path)
        {
            // Collects the checked entries from every group. Distinct drops repeats, so an entry
            // that appears in two groups is handled once.
            var allitem = _scanResult.Values.SelectMany(s => s.Where(m => m.IsChecked)).Distinct().ToArray();
            // The total size and the target, or a recycle-bin label when path is empty, appear in
            // the confirmation text.
            long size = allitem.Select(s => s.FileSize).Sum();
            if (!Question("确定要移动选中的 {0} 个音乐文件（共 {1}）到“{2}”吗？".FormatWith(allitem.Length, size.ToSizeDescription(), path.DefaultForEmpty("<回收站>"))))
            {
                return;
            }
            // Path and items are packed in this order, and MoveCore unpacks them by index. The
            // move offers no cancel.
            WaitingDialog d = new WaitingDialog() { WorkerCallback = MoveCore, Data = new object[] { path, allitem }, SupportCancel = false };
            d.ShowDialog();
            // An error stops the worker at that file; the files handled before it are already
            // gone from the groups.
            if (d.IsError)
            {
                tsMessage.Text = "出现错误：" + d.Exception.Message;
                log.Error(d.Exception);
            }
            else
            {
                Information("处理完成！");
            }
            d.Dispose();
            // Runs after both success and error, so the groups and the list always reflect the
            // files that MoveCore removed.
            _resultProcessor.CleanVoidItems();
            resultList.AttachResult(_scanResult);
        }

        private void MoveCore(object data, IWaitingDialog iwd)
        {
            // Element 0 is the target path (null for the recycle bin) and element 1 the checked
            // items, as MoveTo packs them.
            object[] d = data as object[];
            string newPath = d[0] as string;
            MediaInfo[] mis = d[1] as MediaInfo[];
            iwd.SetProgressMax(mis.Length);
            iwd.SetInformation("正在处理....");
            int c = 0;
            try
            {
                foreach (var item in mis)
                {
                    // The count advances for every item, including those skipped below.
                    iwd.SetProgress(++c);
                    iwd.SetCount(c.ToString());
                    iwd.SetInformation("正在处理 " + Path.GetFileName(item.FilePath));

                    // A file that has already disappeared is skipped without writing a log entry. It
                    // is still removed from the groups in the cleanup step below, because its file
                    // is gone.
                    if (!File.Exists(item.FilePath))
                        continue;
                    if (Config.Instance.WriteDeleteLog)
                    {
                        // Finds the unchecked files in the groups that contain this item; these
                        // are the kept copies named in the log. For a group {A checked, B
                        // unchecked, C checked}, the list for A is [B].
                        var rel = _scanResult.Values.Where(s => s.Contains(item)).SelectMany(s => s.Where(m => m != item && !m.IsChecked)).ToArray();
                        StringBuilder sb = new StringBuilder(1024);
                        sb.AppendLine("---------------------------------------------------------------");
                        sb.AppendLine("文件【{0}】已经被删除，相关保留的文件位置：".FormatWith(item.FilePath.AsPathInfo().FileName));
                        for (int i = 0; i < rel.Length; i++)
                        {
                            sb.AppendLine("【{0:0000}】 {1}".FormatWith(i + 1, rel[i].FilePath));
                        }
                        // The log is appended in UTF-16 to a file in the deleted file's own
                        // folder, with one block per file.
                        File.AppendAllText(Path.Combine(item.FilePath.AsPathInfo().DirectoryName, "_重复音乐删除日志.log"), sb.ToString(), Encoding.Unicode);
                    }
                    // An empty or null target sends the file through FileOperation.Delete instead
                    // of moving it.
                    if (newPath.IsNullOrEmpty())
                    {
                        FileOperation.Delete(item.FilePath, true, true);
                    }
                    else
                    {
                        // The destination is the chosen folder plus the original file name, passed
                        // through AutoAvoidConflict before the move.
                        var target = Path.Combine(newPath, item.FilePath.AsPathInfo().FileName).AsPathInfo().AutoAvoidConflict();
                        File.Move(item.FilePath, target.Path);
                    }

                }
            }
            finally
            {
                iwd.SetInformation("一点点清理工作....");
                // Only the lists inside the dictionary are changed. No keys are added or removed, so
                // enumerating Keys while doing this is allowed.
                // A file that failed stays where it was, so only the files that are gone leave the
                // groups, also when an error stopped the loop.
                var list = mis.Where(s => !File.Exists(s.FilePath)).ToList();
                foreach (var i in _scanResult.Keys)
                {
                    var slist = _scanResult[i];
                    // ToArray evaluates the query before any removal, so slist is not changed
                    // while it is still being enumerated. Groups can end up small or empty; MoveTo
                    // calls CleanVoidItems afterwards.
                    slist.Where(s => list.Contains(s)).ToArray().ForEach(s => slist.Remove(s));
                }
            }

        }

    }
}
