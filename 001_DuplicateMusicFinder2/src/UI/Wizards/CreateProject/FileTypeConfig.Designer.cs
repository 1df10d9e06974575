namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    partial class FileTypeConfig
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.fileTypeList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(404, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "选择您要扫描的文件类型。能够识别的文件类型取决于当前软件的版本以及安装的插件数量。";
            // 
            // fileTypeList
            // 
            this.fileTypeList.FormattingEnabled = true;
            this.fileTypeList.Location = new System.Drawing.Point(10, 49);
            this.fileTypeList.Name = "fileTypeList";
            this.fileTypeList.Size = new System.Drawing.Size(395, 228);
            this.fileTypeList.TabIndex = 1;
            // 
            // FileTypeConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fileTypeList);
            this.Controls.Add(this.label1);
            this.Name = "FileTypeConfig";
            this.Size = new System.Drawing.Size(420, 300);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox fileTypeList;
    }
}
