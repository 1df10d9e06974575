namespace DuplicateMusicFinder
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.folderList = new System.Windows.Forms.ListBox();
            this.autoCheck = new System.Windows.Forms.CheckBox();
            this.ckMP3 = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckOGG = new System.Windows.Forms.CheckBox();
            this.ckAPE = new System.Windows.Forms.CheckBox();
            this.ckFLAC = new System.Windows.Forms.CheckBox();
            this.ckWMA = new System.Windows.Forms.CheckBox();
            this.dupList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.deleteMusic = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.folderDroper = new FSLib.Windows.Components.FileDropHelper();
            this.chkWriteLog = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnDelete);
            this.groupBox1.Controls.Add(this.btnAdd);
            this.groupBox1.Controls.Add(this.folderList);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(772, 144);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查找的文件夹";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(682, 92);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 40);
            this.label1.TabIndex = 2;
            this.label1.Text = "你也可以直接拖动文件夹到这个列表";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(682, 50);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(84, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "删除文件夹";
            this.btnDelete.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(682, 21);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(84, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加文件夹";
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // folderList
            // 
            this.folderList.FormattingEnabled = true;
            this.folderList.ItemHeight = 12;
            this.folderList.Location = new System.Drawing.Point(6, 20);
            this.folderList.Name = "folderList";
            this.folderList.Size = new System.Drawing.Size(670, 112);
            this.folderList.TabIndex = 0;
            // 
            // autoCheck
            // 
            this.autoCheck.AutoSize = true;
            this.autoCheck.Checked = true;
            this.autoCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoCheck.Location = new System.Drawing.Point(12, 663);
            this.autoCheck.Name = "autoCheck";
            this.autoCheck.Size = new System.Drawing.Size(168, 16);
            this.autoCheck.TabIndex = 2;
            this.autoCheck.Text = "自动选中建议我删除的内容";
            this.autoCheck.UseVisualStyleBackColor = true;
            // 
            // ckMP3
            // 
            this.ckMP3.AutoSize = true;
            this.ckMP3.Checked = true;
            this.ckMP3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckMP3.Location = new System.Drawing.Point(6, 18);
            this.ckMP3.Name = "ckMP3";
            this.ckMP3.Size = new System.Drawing.Size(90, 16);
            this.ckMP3.TabIndex = 3;
            this.ckMP3.Text = "MP3 (*.mp3)";
            this.ckMP3.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckOGG);
            this.groupBox2.Controls.Add(this.ckAPE);
            this.groupBox2.Controls.Add(this.ckFLAC);
            this.groupBox2.Controls.Add(this.ckWMA);
            this.groupBox2.Controls.Add(this.ckMP3);
            this.groupBox2.Location = new System.Drawing.Point(790, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(122, 136);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "比较的文件类型";
            // 
            // ckOGG
            // 
            this.ckOGG.AutoSize = true;
            this.ckOGG.Checked = true;
            this.ckOGG.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckOGG.Location = new System.Drawing.Point(6, 106);
            this.ckOGG.Name = "ckOGG";
            this.ckOGG.Size = new System.Drawing.Size(90, 16);
            this.ckOGG.TabIndex = 3;
            this.ckOGG.Text = "OGG (*.ogg)";
            this.ckOGG.UseVisualStyleBackColor = true;
            // 
            // ckAPE
            // 
            this.ckAPE.AutoSize = true;
            this.ckAPE.Checked = true;
            this.ckAPE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckAPE.Location = new System.Drawing.Point(6, 84);
            this.ckAPE.Name = "ckAPE";
            this.ckAPE.Size = new System.Drawing.Size(90, 16);
            this.ckAPE.TabIndex = 3;
            this.ckAPE.Text = "APE (*.ape)";
            this.ckAPE.UseVisualStyleBackColor = true;
            // 
            // ckFLAC
            // 
            this.ckFLAC.AutoSize = true;
            this.ckFLAC.Checked = true;
            this.ckFLAC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFLAC.Location = new System.Drawing.Point(6, 62);
            this.ckFLAC.Name = "ckFLAC";
            this.ckFLAC.Size = new System.Drawing.Size(102, 16);
            this.ckFLAC.TabIndex = 3;
            this.ckFLAC.Text = "FLAC (*.flac)";
            this.ckFLAC.UseVisualStyleBackColor = true;
            // 
            // ckWMA
            // 
            this.ckWMA.AutoSize = true;
            this.ckWMA.Checked = true;
            this.ckWMA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckWMA.Location = new System.Drawing.Point(6, 40);
            this.ckWMA.Name = "ckWMA";
            this.ckWMA.Size = new System.Drawing.Size(90, 16);
            this.ckWMA.TabIndex = 3;
            this.ckWMA.Text = "WMA (*.wma)";
            this.ckWMA.UseVisualStyleBackColor = true;
            // 
            // dupList
            // 
            this.dupList.CheckBoxes = true;
            this.dupList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.dupList.FullRowSelect = true;
            this.dupList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.dupList.HideSelection = false;
            this.dupList.Location = new System.Drawing.Point(12, 162);
            this.dupList.Name = "dupList";
            this.dupList.Size = new System.Drawing.Size(900, 490);
            this.dupList.SmallImageList = this.imageList1;
            this.dupList.TabIndex = 5;
            this.dupList.UseCompatibleStateImageBehavior = false;
            this.dupList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "标题";
            this.columnHeader1.Width = 355;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "歌手";
            this.columnHeader2.Width = 175;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "专辑";
            this.columnHeader3.Width = 199;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "大小";
            this.columnHeader4.Width = 70;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "路径";
            this.columnHeader5.Width = 247;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 20);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // deleteMusic
            // 
            this.deleteMusic.Location = new System.Drawing.Point(738, 658);
            this.deleteMusic.Name = "deleteMusic";
            this.deleteMusic.Size = new System.Drawing.Size(86, 24);
            this.deleteMusic.TabIndex = 6;
            this.deleteMusic.Text = "删除";
            this.deleteMusic.UseVisualStyleBackColor = true;
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(830, 658);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(82, 24);
            this.btnAbout.TabIndex = 6;
            this.btnAbout.Text = "关于";
            this.btnAbout.UseVisualStyleBackColor = true;
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(646, 658);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(86, 24);
            this.btnScan.TabIndex = 6;
            this.btnScan.Text = "开始扫描";
            this.btnScan.UseVisualStyleBackColor = true;
            // 
            // folderDroper
            // 
            this.folderDroper.AttachedControl = this.folderList;
            this.folderDroper.DropTypeEnable = FSLib.Windows.Components.FileDropHelper.DropType.Folder;
            this.folderDroper.Enabled = true;
            this.folderDroper.FileTypeFilter = "";
            this.folderDroper.LinkType = System.Windows.Forms.DragDropEffects.Link;
            this.folderDroper.PathDroped += new FSLib.Windows.Components.FileDropHelper.PathDropedEventHandler(this.folderDroper_PathDroped);
            // 
            // chkWriteLog
            // 
            this.chkWriteLog.AutoSize = true;
            this.chkWriteLog.Checked = true;
            this.chkWriteLog.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWriteLog.Location = new System.Drawing.Point(196, 663);
            this.chkWriteLog.Name = "chkWriteLog";
            this.chkWriteLog.Size = new System.Drawing.Size(216, 16);
            this.chkWriteLog.TabIndex = 7;
            this.chkWriteLog.Text = "删除后在所在文件夹中记录操作历史";
            this.chkWriteLog.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(924, 694);
            this.Controls.Add(this.chkWriteLog);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.deleteMusic);
            this.Controls.Add(this.dupList);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.autoCheck);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重复音乐查找工具 by 示例作者[QQ:10000]";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox folderList;
        private System.Windows.Forms.CheckBox autoCheck;
        private System.Windows.Forms.CheckBox ckMP3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ckOGG;
        private System.Windows.Forms.CheckBox ckAPE;
        private System.Windows.Forms.CheckBox ckFLAC;
        private System.Windows.Forms.CheckBox ckWMA;
        private System.Windows.Forms.ListView dupList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button deleteMusic;
        private System.Windows.Forms.Button btnAbout;
        private FSLib.Windows.Components.FileDropHelper folderDroper;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.CheckBox chkWriteLog;
    }
}
