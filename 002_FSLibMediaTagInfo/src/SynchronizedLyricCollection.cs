/*
 * Keeps the SynchronizedLyric items of one lyrics frame in a CollectionBase list, re-sorted by the
 * items' own comparison after each insert, set and list change. It raises ListChanged so bound
 * controls can follow. Items can be added through Add, edited or removed, but a binding cannot
 * create them, and the IBindingList sorting, searching and index members throw
 * NotSupportedException.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;

namespace FSLib.Media.TagInfo
{
	public class SynchronizedLyricCollection : CollectionBase, IBindingList
	{
		public event ListChangedEventHandler ListChanged;
		/// <summary>
		/// One Reset event argument, reused for every Clear notification.
		/// </summary>
		private ListChangedEventArgs ev = new ListChangedEventArgs(
			ListChangedType.Reset,
			-1);

		private ID3SynchronizedLyricsFrame frame = null;
		public ID3SynchronizedLyricsFrame Parent
		{
			get { return frame;	}
		}

		public SynchronizedLyric this[int index]
		{
			get 
			{
				return (SynchronizedLyric)List[index];
			}
		}

		internal SynchronizedLyricCollection(ID3SynchronizedLyricsFrame parent)
		{
			frame = parent;
		}

		public void Add(string lyric, int timeStamp)
		{
			// Each new lyric is given a reference to this collection.
			List.Add(new SynchronizedLyric(lyric, timeStamp, this));
		}

		public void Remove(string value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Sorts in place without raising ListChanged.
		/// </summary>
		public void Sort()
		{
			this.InnerList.Sort();
		}

		#region IBindingList Members

		public void AddIndex(PropertyDescriptor prop)
		{
			throw new NotSupportedException();
		}

		public object AddNew()
		{
			throw new NotSupportedException();
		}

		public bool AllowEdit
		{
			get { return true; }
		}

		public bool AllowNew
		{
			get { return false; }
		}

		public bool AllowRemove
		{
			get { return true; }
		}

		public void ApplySort(PropertyDescriptor prop, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		public int Find(PropertyDescriptor prop, object key)
		{
			throw new NotSupportedException();
		}

		public bool IsSorted
		{
			get { throw new NotSupportedException(); }
		}

		protected override void OnClearComplete()
		{
			OnListChanged(ev);

		}

		protected override void OnInsertComplete(int index, object value)
		{
			// The list is sorted before reporting, so an item that List.Add appended at the end
			// but that sorts first is reported at index 0.
			this.InnerList.Sort();
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, this.InnerList.IndexOf(value)));
		}

		/// <summary>
		/// Sorts first. An added item is reported at the index it has after the sort; removing an
		/// item leaves the rest in order.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			this.InnerList.Sort();

			if (ListChanged != null)
			{
				ListChanged(this, ev);
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			// Reports the index the item had before it was removed.
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			// Compares object references, so storing the same instance again raises no event; a
			// different instance is reported as added at its sorted index.
			if (oldValue != newValue)
			{
				this.InnerList.Sort();
				OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, this.InnerList.IndexOf(newValue)));
			}
		}

		public void RemoveIndex(PropertyDescriptor prop)
		{
			throw new NotSupportedException();
		}

		public void RemoveSort()
		{
			throw new NotSupportedException();
		}

		public ListSortDirection SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		public PropertyDescriptor SortProperty
		{
			get { throw new NotSupportedException(); }
		}

		public bool SupportsChangeNotification
		{
			get { return true; }
		}

		public bool SupportsSearching
		{
			get { return false; }
		}

		public bool SupportsSorting
		{
			get { return false; }
		}

		#endregion
	}
}
