/*
 * First page of the scan setup wizard: it shows a read-only welcome text and passes the project
 * through unchanged. Forward and cancel are allowed and going back is not, since there is no
 * earlier page.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Components;
using FSLib.Windows.Dialogs;
namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    /// <summary>
    /// 欢迎使用向导的欢迎界面
    /// </summary>
    public class SetupTaskWelcome : UserControl, IWizard
    {
        /// <summary>
        /// Set from whatever the wizard passes on entry and returned unchanged on leave; `as`
        /// leaves it null when the value is not a ScanProject.
        /// </summary>
        private Task.ScanProject _project;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBox1;

        public SetupTaskWelcome()
        {
            InitializeComponent();
        }

        #region IWizard 成员

        /// <summary>
        /// 获得步骤信息
        /// </summary>
        public StepInfo StepInfo
        {
            get { return new StepInfo("创建扫描任务"); }
        }

        public bool CheckCanNext()
        {
            return true;
        }

        public bool CheckCanPrev()
        {
            // This is the first step, so there is no page to go back to.
            return false;
        }

        public bool CheckCanCancel()
        {
            return true;
        }

        public object GoNext()
        {
            // The page edits nothing, so the same project object goes to the next step.
            return _project;
        }

        public object GoPrev()
        {
            return _project;
        }

        /// <summary>
        /// All three entry paths store the incoming project the same way, so the page behaves the
        /// same however it is reached.
        /// </summary>
        public void ShowFromNext(object param)
        {
			_project = param as Task.ScanProject;
        }

        public void ShowFromPrev(object param)
        {
			_project = param as Task.ScanProject;
        }
        public void ShowFromJump(object param)
        {
			_project = param as Task.ScanProject;
		}

        /// <summary>
        /// Nothing is held apart from the passed-on project, so cancel and finish have nothing to
        /// undo or save.
        /// </summary>
        public void Cancel()
        {
        }

        public void Finish()
        {
        }

        public string HeaderText
        {
            get { return "创建扫描任务"; }
        }

        public string FooterText
        {
            get { return ""; }
        }

        public Image HeaderImage
        {
            // No header image is supplied; the header text and step description carry the page
            // heading.
            get { return null; }
        }

        public string StepDescription
        {
            get { return "欢迎使用创建扫描任务向导"; }
        }

        #endregion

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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(409, 248);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "欢迎使用『重复音乐文件扫描助手』。\r\n\r\n这个向导将会帮助您建立起一个扫描项目，您可以选择要扫描的文件夹、音乐文件类型，配置符合您自己需要的插件和处理方式。\r\n您可以选择启用缓存，这样当再次使用这个项目进行扫描时，扫描速度将会大大提高。\r\n\r\n如果您有任何建议或意见，请反馈给我。如果需要帮助或反馈信息，请参考“帮助”菜单中的相关内容。";
            // 
            // SetupTaskWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Name = "SetupTaskWelcome";
            this.Size = new System.Drawing.Size(409, 248);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
