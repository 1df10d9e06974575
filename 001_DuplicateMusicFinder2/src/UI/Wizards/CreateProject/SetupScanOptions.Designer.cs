namespace DuplicateMusicFinder2.UI.Wizards.CreateProject
{
    partial class SetupScanOptions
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
            this.clbPlugins = new System.Windows.Forms.CheckedListBox();
            this.chkEnableCache = new System.Windows.Forms.CheckBox();
            this.chkIgnoreWhiteList = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(329, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "插件有助于提高扫描的准确度，但是也有可能降低扫描速度。";
            // 
            // clbPlugins
            // 
            this.clbPlugins.CheckOnClick = true;
            this.clbPlugins.FormattingEnabled = true;
            this.clbPlugins.HorizontalScrollbar = true;
            this.clbPlugins.Location = new System.Drawing.Point(14, 33);
            this.clbPlugins.Name = "clbPlugins";
            this.clbPlugins.Size = new System.Drawing.Size(384, 116);
            this.clbPlugins.TabIndex = 0;
            // 
            // chkEnableCache
            // 
            this.chkEnableCache.AutoSize = true;
            this.chkEnableCache.Location = new System.Drawing.Point(14, 164);
            this.chkEnableCache.Name = "chkEnableCache";
            this.chkEnableCache.Size = new System.Drawing.Size(342, 16);
            this.chkEnableCache.TabIndex = 1;
            this.chkEnableCache.Text = "启用缓存(推荐) - 这将有助于在以后的扫描时大大提高速度";
            this.chkEnableCache.UseVisualStyleBackColor = true;
            // 
            // chkIgnoreWhiteList
            // 
            this.chkIgnoreWhiteList.AutoSize = true;
            this.chkIgnoreWhiteList.Location = new System.Drawing.Point(14, 186);
            this.chkIgnoreWhiteList.Name = "chkIgnoreWhiteList";
            this.chkIgnoreWhiteList.Size = new System.Drawing.Size(306, 16);
            this.chkIgnoreWhiteList.TabIndex = 2;
            this.chkIgnoreWhiteList.Text = "忽略全局白名单 - 无视白名单设置强行扫描所有文件";
            this.chkIgnoreWhiteList.UseVisualStyleBackColor = true;
            // 
            // SetupScanOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkIgnoreWhiteList);
            this.Controls.Add(this.chkEnableCache);
            this.Controls.Add(this.clbPlugins);
            this.Controls.Add(this.label1);
            this.Name = "SetupScanOptions";
            this.Size = new System.Drawing.Size(420, 300);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox clbPlugins;
        private System.Windows.Forms.CheckBox chkEnableCache;
        private System.Windows.Forms.CheckBox chkIgnoreWhiteList;
    }
}
