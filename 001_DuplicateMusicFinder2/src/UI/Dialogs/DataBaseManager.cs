/*
 * Maintenance window for the media-info cache. It shows the cache's size and item count and offers
 * three actions, each run inside a WaitingDialog and followed by a refresh of the figures.
 * Checking removes cached entries whose file no longer exists on disk and compresses only when it
 * deleted something. Clearing empties the cache and then compresses, and the compress button only
 * compresses. All work goes through Factory.CacheProvider.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DuplicateMusicFinder2.Cache;
using DuplicateMusicFinder2.Media;
using FSLib.Extension;
using FSLib.Windows.Forms;

namespace DuplicateMusicFinder2.UI.Dialogs {
	/// <summary>
	/// 数据库管理器.
	/// </summary>
	public partial class DataBaseManager : FunctionalForm{
		public DataBaseManager() {
			InitializeComponent();
			// The designer text is kept as a format template with {0} and {1}, because RefreshInfo
			// overwrites the label on each call.
			_contentText = this.lblInfo.Text;
			this.lblDesc.Text = Application.ProductName + " " + this.lblDesc.Text;
		}

		private void DataBaseManager_Load( object sender, EventArgs e ) {
			RefreshInfo();
		}

		private string _contentText;

		/// <summary>
		/// 刷新信息 
		/// </summary>
		private void RefreshInfo() {
			// The size is shown as a readable size string and the count uses the N0 format. For
			// example, 12345 becomes 12,345 under a culture that uses commas.
			lblInfo.Text = _contentText.FormatWith( Factory.CacheProvider.DbSize.ToSizeDescription(),  Factory.CacheProvider.ItemCount.ToString( "N0" ) );
		}

		private void btnCheckItems_Click( object sender, EventArgs e ) {
			new WaitingDialog() {
				WorkerCallback = this.CheckItemCallback
			}.ShowDialog();
			// ShowDialog returns only after the waiting dialog closes, so this refresh shows the
			// figures after cleanup.
			RefreshInfo();
		}

		private void CheckItemCallback( object data, IWaitingDialog dlg ) {
			dlg.SetProgressMax( -1 );
			dlg.SetInformation( "正在加载缓存...." );
			var provider = Factory.CacheProvider;
			var list = provider.LoadCacheItems();
			// Once the list is loaded, the progress maximum becomes the item count, giving one
			// step per cache entry.
			dlg.SetProgressMax( list.Count );
			dlg.SetInformation( "正在检查....." );
			var ret = new List<MediaInfo>( list.Count );
			int i = 0;
			foreach ( var item in list ) {
				dlg.SetProgress( ++i );
				dlg.SetCount( i.ToString() );
				// Only existence is checked, so entries for files that changed but still exist are
				// kept.
				if ( !File.Exists( item.FilePath ) ) {
					ret.Add( item );
				}
			}
			dlg.SetCount( "" );
			dlg.SetProgressMax( -1 );
			// When nothing is missing, both delete and compress are skipped, so a cache with no
			// stale entries finishes after the scan.
			if ( ret.Count > 0 ) {
				dlg.SetInformation( "正在删除...." );
				// All stale entries are deleted in one call after the loop, rather than while the
				// loaded list is still being iterated.
				provider.Delete( ret );
				dlg.SetInformation( "正在压缩...." );
				Factory.CacheProvider.Compress();
			}
		}

		private void btnCompress_Click( object sender, EventArgs e ) {
			new WaitingDialog() {
				WorkerCallback = ( data, dialog ) => {
					dialog.SetInformation( "正在压缩...." );
					dialog.SetProgressMax( -1 );
					Factory.CacheProvider.Compress();
				}
			}.ShowDialog();
			RefreshInfo();
		}

		private void btnClear_Click( object sender, EventArgs e ) {
			// Asks for confirmation first, because clearing discards every cached entry and later
			// scans must re-read all files.
			if ( !Question( "确定要清空缓存吗？这将会导致以后的扫描速度变慢。" ) ) return;
			new WaitingDialog() {
				WorkerCallback = ( data, dialog ) => {
					dialog.SetProgressMax( -1 );
					dialog.SetInformation( "正在清空...." );
					Factory.CacheProvider.Clear();
					dialog.SetInformation( "正在压缩...." );
					Factory.CacheProvider.Compress();
				}
			}.ShowDialog();
			RefreshInfo();
		}
	}
}
