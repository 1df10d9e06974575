/*
 * Works on scan results grouped by name, marking surplus copies for the user and removing groups
 * that hold nothing duplicated. AutoCheckItems runs its work inside a WaitingDialog shown modally,
 * and CleanVoidItems edits the Result dictionary in place.
 */
using DuplicateMusicFinder2.Media;
using FSLib.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
namespace DuplicateMusicFinder2.Task
{
	/// <summary>
	/// 结果处理器，提供一系列方法用以自动过滤额外的项目
	/// </summary>
	class ResultProcessor
	{
		/// <summary>
		/// 类型为 名称=信息集合
		/// </summary>
		public Dictionary<string, List<MediaInfo>> Result
		{
			get;
			private set;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="result">搜索结果</param>
		public ResultProcessor(Dictionary<string, List<MediaInfo>> result)
		{
			this.Result = result;
		}
		/// <summary>
		/// 自动勾选重复的项目
		/// </summary>
		public void AutoCheckItems()
		{
			new WaitingDialog()
			{
				WorkerCallback = (sender, dialog) =>
				{
					dialog.SetProgressMax(-1);
					dialog.SetInformation("正在处理，请稍等....");
					this.Result.Values.ForEach(m =>
					{
						// Counts items per lower-cased "artist\ttitle" key, e.g. three "A\tX"
						// items and one "B\tY" item give {"a\tx":3, "b\ty":1}.
						var searchdic = m.GroupBy(s => (s.OrginalArtist + "\t" + s.OrginalTitle).ToLower()).ToDictionary(s => s.Key, s => s.Count());
						var first = searchdic.Keys.OrderByDescending(s => searchdic[s]).FirstOrDefault();
						// Only the most frequent pair in each group is handled, and only when it
						// occurs at least twice.
						if (first == null || searchdic[first] < 2)
						{
							return;
						}
						var words=first.Split('\t');
						// Matches ignore case, items are ordered by their own comparison, and all
						// but the first are checked; with three "A\tX" items, two get checked.
						m.Where(s => string.Compare(words[0], s.OrginalArtist, true) == 0 && string.Compare(words[1], s.OrginalTitle, true) == 0).OrderByDescending(s => s).Skip(1).ToArray().ForEach(s =>
						{
							s.IsChecked = true;
						});
					});
				}
			}.ShowDialog();
		}
		/// <summary>
		/// 清楚不是重复的项目
		/// </summary>
		public void CleanVoidItems()
		{
			var result = this.Result;
			// Keys are copied with ToArray first because removing from a Dictionary while
			// enumerating its keys throws; groups with fewer than two items are removed.
			result.Keys.Where(s => result[s].Count < 2).ToArray().ForEach(s =>
			{
				result.Remove(s);
			});
		}
	}
}
