/*
 * Stacks UserControl pages in one Grid and shows one at a time. AddPage appends each page both to
 * pages_ and to the Grid's children, so ShowPage indexes count from the first AddPage call. The
 * first page added becomes current and visible, and later ones start collapsed. ShowPage collapses
 * the current page at once and fades the chosen one in, so two pages are never faded across each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace emanual.Wpf.Controls
{
	/// <summary>
	/// ページを重ねて持ち、表示するページをフェードインで切り替えるコントロール
	/// </summary>
	public class WpfFadeTransition : Grid
	{
		/// <summary>
		/// Pages in AddPage order, which ShowPage indexes; an index outside the list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private readonly List<UserControl> pages_ = new List<UserControl>();
		/// <summary>
		/// Null only until the first AddPage; on an empty control, ShowPage fails at the list index
		/// before it reaches this field.
		/// </summary>
		private UserControl currentPage_;

		/// <summary>
		/// ページを追加する。最初に追加したページが表示される
		/// </summary>
		public void AddPage(UserControl page)
		{
			// 表示しないページは隠してから載せる
			if (currentPage_ == null)
			{
				currentPage_ = page;
				page.Visibility = Visibility.Visible;
			}
			else
			{
				page.Visibility = Visibility.Collapsed;
			}
			pages_.Add(page);
			Children.Add(page);
		}

		/// <summary>
		/// AddPageの順の番号のページをフェードインで表示する
		/// </summary>
		public void ShowPage(int index)
		{
			UserControl page = pages_[index];
			if (page == currentPage_)
			{
				// Showing the page that is already current does nothing, so it does not fade in
				// again.
				return;
			}
			currentPage_.Visibility = Visibility.Collapsed;
			currentPage_ = page;
			page.Visibility = Visibility.Visible;
			// Opacity goes from 0 to 1 over 300 ms, and the new animation replaces any still
			// running on that page.
			page.BeginAnimation(OpacityProperty, new DoubleAnimation(0.0, 1.0, TimeSpan.FromMilliseconds(300)));
		}

		/// <summary>
		/// 表示中のページ
		/// </summary>
		public UserControl GetPage()
		{
			return currentPage_;
		}
	}
}
