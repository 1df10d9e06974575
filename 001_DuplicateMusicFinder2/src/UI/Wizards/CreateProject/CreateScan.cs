/*
 * Wizard dialog for setting up a scan project, built from four steps in order: welcome, folders,
 * file types and scan options. It edits the main form's current project, or a new ScanProject when
 * there is none.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    /// <summary>
    /// 创建扫描项目的向导
    /// </summary>
    public class CreateScan : FSLib.Windows.Dialogs.Wizard
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.mainSpliter.Panel2.SuspendLayout();
			this.mainSpliter.SuspendLayout();
			this.bodySpliter.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainSpliter
			// 
			this.mainSpliter.Margin = new System.Windows.Forms.Padding(0);

			this.mainSpliter.Size = new System.Drawing.Size(571, 362);
			this.mainSpliter.SplitterDistance = 56;
			// 
			// bodySpliter
			// 
			this.bodySpliter.Size = new System.Drawing.Size(571, 305);
			// 
			// AppText
			// 
			this.AppText = "设置扫描重复音乐的选项";
			// 
			// CreateScan
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(571, 403);
			this.HeaderHeight = 56;
			this.HeaderText = "创建任务";
			this.LeftImageLayout = System.Windows.Forms.ImageLayout.Stretch;

			this.Name = "CreateScan";
			this.ShowInTaskbar = false;
			this.Text = "CreateScan";
			this.mainSpliter.Panel2.ResumeLayout(false);
			this.mainSpliter.ResumeLayout(false);
			this.bodySpliter.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        public CreateScan()
        {
            InitializeComponent();
            // Steps are added only outside the designer, so the designer does not build the step
            // pages.
            if (!DesignMode)
            {
                ShowHeader = false;
                AddStep(new SetupTaskWelcome());
                AddStep(new DirectoryConfig());
                AddStep(new FileTypeConfig());
                AddStep(new SetupScanOptions());
            }

            // PageData is set after the steps are added; when there is no current project, a new
            // ScanProject is used.
            this.PageData = MainForm.Instance.CurrentProject ?? new Task.ScanProject();
        }
    }
}
