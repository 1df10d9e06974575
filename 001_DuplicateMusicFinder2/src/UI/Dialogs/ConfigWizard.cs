/*
 * Dialog that shows the shared Config for editing and writes it back. On load, each control is
 * filled from Config.Instance. On OK, the same instance's lists are cleared and refilled from the
 * controls, the update interval and log flag are copied back, and the whole object is saved to its
 * XML file. Nothing is written until OK, so cancelling leaves the in-memory config unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FSLib.Extension;
using FSLib.Windows.Forms;
using FSLib.Windows.Studio;

namespace DuplicateMusicFinder2.UI.Dialogs {
    /// <summary>
    /// 设置向导
    /// </summary>
    public partial class ConfigWizard:DialogBase {
        public ConfigWizard()
		{
			InitializeComponent();
		}

		private void ConfigWizard_Load( object sender, EventArgs e ) {

			this.chkWriteDeleteLog.Checked = Config.Instance.WriteDeleteLog;
			// ToArray gives the editors their own copies, so Config itself changes only in OnOk.
			this.fcFile.SelectedPathes = Config.Instance.FileWhiteList.ToArray();
			this.fcFolder.SelectedPathes = Config.Instance.DirectoryWhiteList.ToArray();
			this.ocIgnoreWords.Items = Config.Instance.IgnoreWords.ToArray();
			this.ocIgnoreWords.EditorType = typeof( string );

			this.updateMode.AttachType = typeof( UpdateInterval );
			this.updateMode.SelectedValue = Config.Instance.UpdateStat.UpdateInterval;
			// The mode's display name comes from the enum description whose value equals the
			// current interval. Timestamps that were never set show a placeholder meaning never.
			this.lblUpdateStat.Text = "当前更新模式: {0}\r\n\r\n最后检查更新时间: {1}\r\n\r\n最后更新时间: {2}".FormatWith(
				EnumExtension.GetEnumDescription( typeof( UpdateInterval ) ).FirstOrDefault( s => (UpdateInterval)s.Value == Config.Instance.UpdateStat.UpdateInterval ).DisplayName,
				Config.Instance.UpdateStat.LastCheckUpdateTime.HasValue ? Config.Instance.UpdateStat.LastCheckUpdateTime.Value.ToString() : "<从未>",
				Config.Instance.UpdateStat.LastUpdateTime.HasValue ? Config.Instance.UpdateStat.LastUpdateTime.Value.ToString() : "<从未>"
				);

		}

        public override bool OnOk() {
            Config c = Config.Instance;
			c.WriteDeleteLog = this.chkWriteDeleteLog.Checked;
            // Clear followed by AddRange updates the existing lists in place, so any code holding
            // a reference to them sees the new contents.
            c.DirectoryWhiteList.Clear();
            c.DirectoryWhiteList.AddRange( fcFolder.SelectedPathes );
            c.FileWhiteList.Clear();
            c.FileWhiteList.AddRange( fcFile.SelectedPathes );
            
            // The cast requires that the combo's selected value is an UpdateInterval.
            c.UpdateStat.UpdateInterval = (UpdateInterval)updateMode.SelectedValue;
			c.IgnoreWords.Clear();
			c.IgnoreWords.AddRange( ocIgnoreWords.GetItems<string>() );

            // This saves the entire config object, not just the fields edited in this dialog.
            Utility.SaveConfig( c );
			DialogBase.Information( "配置已经保存." );
            return base.OnOk();
        }
    }
}
