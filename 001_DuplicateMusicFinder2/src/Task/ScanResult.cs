/*
 * Holds the outcome of a scan as a list of result items and raises events when the item count or a
 * single item changes. The owning project is not stored; it is read from the main form's current
 * project on every access.
 */
using System;
using System.Collections.Generic;

namespace DuplicateMusicFinder2.Task {
	public  class ScanResult {
		private List<ScanResultItem> _resultList;

		public ScanResult() {
			// An initial capacity of 1024 avoids repeated list growth for the first thousand
			// items.
			_resultList = new List<ScanResultItem>( 1024 );
		}

		/// <summary>
		/// 项目
		/// </summary>
		public ScanProject Project {
			get {
				// Because this is read live, it follows whichever project the main form has open
				// now, not the one open when this object was created.
				return MainForm.Instance.CurrentProject;
			}
		}

		/// <summary>
		/// 结果项目数
		/// </summary>
		public int ResultCount {
			get {
				return _resultList.Count;
			}
		}

		/// <summary>
		/// 结果项目数目发生改变.
		/// </summary>
		public event EventHandler ResultItemCountChnaged;

		/// <summary>
		/// 结果项目数目发生改变.
		/// </summary>
		public virtual void OnResultItemCountChnaged() {
			// The null check skips raising the event when no handler is subscribed.
			if ( ResultItemCountChnaged != null ) ResultItemCountChnaged( this, EventArgs.Empty );
		}

		/// <summary>
		/// 已经添加了一个项目
		/// </summary>
		public event EventHandler<ItemChangedEventArgs> ItemChanged;

		/// <summary>
		/// 已经添加了一个项目.
		/// </summary>
		public virtual void OnItemChanged( ItemChangedEventArgs ea ) {
			if ( ItemChanged != null ) ItemChanged( this, ea );
		}

		public class ItemChangedEventArgs : EventArgs {

			/// <summary>
			/// 项目
			/// </summary>
			public ScanResultItem Item { get; private set; }

			public ItemChangedEventArgs( ScanResultItem item ) {
				Item = item;
			}
		}
	}
}
