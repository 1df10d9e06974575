namespace DuplicateMusicFinder2.UI.Dialogs {
	partial class DataBaseManager {
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.lblDesc = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnCheckItems = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.btnCompress = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDesc
			// 
			this.lblDesc.Location = new System.Drawing.Point( 12, 9 );
			this.lblDesc.Name = "lblDesc";
			this.lblDesc.Size = new System.Drawing.Size( 353, 52 );
			this.lblDesc.TabIndex = 0;
			this.lblDesc.Text = "使用数据库来缓存已经读取的媒体文件信息，从而加速下次扫描时处理文件的速度。\r\n您可以在此查看数据库文件的信息，并进行维护。";
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point( 12, 83 );
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size( 131, 24 );
			this.lblInfo.TabIndex = 1;
			this.lblInfo.Text = "当前数据库大小：{0}\r\n缓存的媒体文件数：{1}";
			// 
			// btnCheckItems
			// 
			this.btnCheckItems.Location = new System.Drawing.Point( 275, 64 );
			this.btnCheckItems.Name = "btnCheckItems";
			this.btnCheckItems.Size = new System.Drawing.Size( 90, 20 );
			this.btnCheckItems.TabIndex = 2;
			this.btnCheckItems.Text = "检查无效缓存";
			this.btnCheckItems.UseVisualStyleBackColor = true;
			this.btnCheckItems.Click += new System.EventHandler( this.btnCheckItems_Click );
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point( 275, 90 );
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size( 90, 20 );
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "清空缓存";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new System.EventHandler( this.btnClear_Click );
			// 
			// btnCompress
			// 
			this.btnCompress.Location = new System.Drawing.Point( 275, 116 );
			this.btnCompress.Name = "btnCompress";
			this.btnCompress.Size = new System.Drawing.Size( 90, 20 );
			this.btnCompress.TabIndex = 2;
			this.btnCompress.Text = "压缩数据库";
			this.btnCompress.UseVisualStyleBackColor = true;
			this.btnCompress.Click += new System.EventHandler( this.btnCompress_Click );
			// 
			// DataBaseManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 377, 148 );
			this.Controls.Add( this.btnCompress );
			this.Controls.Add( this.btnClear );
			this.Controls.Add( this.btnCheckItems );
			this.Controls.Add( this.lblInfo );
			this.Controls.Add( this.lblDesc );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataBaseManager";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "数据库维护";
			this.Load += new System.EventHandler( this.DataBaseManager_Load );
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label lblDesc;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnCheckItems;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnCompress;
	}
}
