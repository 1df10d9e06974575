namespace DuplicateMusicFinder2.UI.Dialogs
{
    partial class ConfigWizard
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ConfigWizard ) );
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.fcFile = new FSLib.Windows.Controls.FileSysCollectionEditor();
			this.label3 = new System.Windows.Forms.Label();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.fcFolder = new FSLib.Windows.Controls.FileSysCollectionEditor();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.label4 = new System.Windows.Forms.Label();
			this.ocIgnoreWords = new FSLib.Windows.Controls.ObjectCollectionEditor();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.updateMode = new FSLib.Windows.Controls.EnumComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblUpdateStat = new System.Windows.Forms.Label();
			this.chkWriteDeleteLog = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			resources.ApplyResources( this.tabControl1, "tabControl1" );
			this.tabControl1.Controls.Add( this.tabPage1 );
			this.tabControl1.Controls.Add( this.tabPage2 );
			this.tabControl1.Controls.Add( this.tabPage3 );
			this.tabControl1.Controls.Add( this.tabPage4 );
			this.tabControl1.Controls.Add( this.tabPage5 );
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add( this.chkWriteDeleteLog );
			resources.ApplyResources( this.tabPage1, "tabPage1" );
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add( this.fcFile );
			this.tabPage2.Controls.Add( this.label3 );
			resources.ApplyResources( this.tabPage2, "tabPage2" );
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// fcFile
			// 
			this.fcFile.AllowDrop = true;
			this.fcFile.EnableFile = true;
			this.fcFile.EnableFolder = false;
			this.fcFile.FileExtensions = "";
			resources.ApplyResources( this.fcFile, "fcFile" );
			this.fcFile.Name = "fcFile";
			this.fcFile.SelectedPathes = new string[0];
			// 
			// label3
			// 
			resources.ApplyResources( this.label3, "label3" );
			this.label3.Name = "label3";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add( this.fcFolder );
			this.tabPage3.Controls.Add( this.label2 );
			resources.ApplyResources( this.tabPage3, "tabPage3" );
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// fcFolder
			// 
			this.fcFolder.AllowDrop = true;
			this.fcFolder.EnableFile = false;
			this.fcFolder.EnableFolder = true;
			this.fcFolder.FileExtensions = "";
			resources.ApplyResources( this.fcFolder, "fcFolder" );
			this.fcFolder.Name = "fcFolder";
			this.fcFolder.SelectedPathes = new string[0];
			// 
			// label2
			// 
			resources.ApplyResources( this.label2, "label2" );
			this.label2.Name = "label2";
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add( this.label4 );
			this.tabPage4.Controls.Add( this.ocIgnoreWords );
			resources.ApplyResources( this.tabPage4, "tabPage4" );
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources( this.label4, "label4" );
			this.label4.Name = "label4";
			// 
			// ocIgnoreWords
			// 
			this.ocIgnoreWords.EditorFunc = null;
			this.ocIgnoreWords.EditorType = null;
			this.ocIgnoreWords.EnableAdd = true;
			this.ocIgnoreWords.EnableDelete = true;
			this.ocIgnoreWords.EnableReorder = false;
			this.ocIgnoreWords.Items = new object[0];
			resources.ApplyResources( this.ocIgnoreWords, "ocIgnoreWords" );
			this.ocIgnoreWords.Name = "ocIgnoreWords";
			// 
			// tabPage5
			// 
			this.tabPage5.Controls.Add( this.updateMode );
			this.tabPage5.Controls.Add( this.label1 );
			this.tabPage5.Controls.Add( this.lblUpdateStat );
			resources.ApplyResources( this.tabPage5, "tabPage5" );
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.UseVisualStyleBackColor = true;
			// 
			// updateMode
			// 
			this.updateMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.updateMode.FormattingEnabled = true;
			resources.ApplyResources( this.updateMode, "updateMode" );
			this.updateMode.Name = "updateMode";
			// 
			// label1
			// 
			resources.ApplyResources( this.label1, "label1" );
			this.label1.Name = "label1";
			// 
			// lblUpdateStat
			// 
			resources.ApplyResources( this.lblUpdateStat, "lblUpdateStat" );
			this.lblUpdateStat.Name = "lblUpdateStat";
			// 
			// chkWriteDeleteLog
			// 
			resources.ApplyResources( this.chkWriteDeleteLog, "chkWriteDeleteLog" );
			this.chkWriteDeleteLog.Name = "chkWriteDeleteLog";
			this.chkWriteDeleteLog.UseVisualStyleBackColor = true;
			// 
			// ConfigWizard
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.tabControl1 );
			this.Name = "ConfigWizard";
			this.ShowCancel = true;
			this.ShowIcon = false;
			this.Load += new System.EventHandler( this.ConfigWizard_Load );
			this.Controls.SetChildIndex( this.tabControl1, 0 );
			this.tabControl1.ResumeLayout( false );
			this.tabPage1.ResumeLayout( false );
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout( false );
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout( false );
			this.tabPage3.PerformLayout();
			this.tabPage4.ResumeLayout( false );
			this.tabPage4.PerformLayout();
			this.tabPage5.ResumeLayout( false );
			this.tabPage5.PerformLayout();
			this.ResumeLayout( false );

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblUpdateStat;
		private FSLib.Windows.Controls.EnumComboBox updateMode;
		private System.Windows.Forms.Label label2;
		private FSLib.Windows.Controls.FileSysCollectionEditor fcFolder;
		private FSLib.Windows.Controls.FileSysCollectionEditor fcFile;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private FSLib.Windows.Controls.ObjectCollectionEditor ocIgnoreWords;
		private System.Windows.Forms.CheckBox chkWriteDeleteLog;
    }
}
