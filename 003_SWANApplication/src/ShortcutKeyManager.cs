/*
 * Keeps a list of ShortcutKey objects for each page and hooks the page's PreviewKeyDown and
 * PreviewMouseWheel the first time the page gets a key. Each event on a page is offered to that
 * page's keys in the order they were added, until one marks the event handled. IsEnable blocks all
 * of them at once, and SetCurrentContext gives every registered key the caller's synchronization
 * context.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;

namespace SWANApplication
{
	/// <summary>
	/// ページごとのショートカットキーを保持し、表示中のページのキー入力とマウスホイールを渡す
	/// </summary>
	public class ShortcutKeyManager
	{
		/// <summary>
		/// A page is a key here exactly while its handlers are attached, so the event handlers can
		/// index the dictionary by sender without checking.
		/// </summary>
		private Dictionary<UserControl, List<ShortcutKey>> shortcutKeys_ = new Dictionary<UserControl, List<ShortcutKey>>();

		/// <summary>
		/// falseの間はどのショートカットキーも反応しない
		/// </summary>
		public bool IsEnable { get; set; }

		public ShortcutKeyManager()
		{
			IsEnable = true;
		}

		/// <summary>
		/// ページのショートカットキーを登録する
		/// </summary>
		public void Add(UserControl page, ShortcutKey shortcutKey)
		{
			List<ShortcutKey> keys;
			// The handlers are attached only when a page is first seen, so adding more keys to the
			// same page does not duplicate them.
			if (!shortcutKeys_.TryGetValue(page, out keys))
			{
				keys = new List<ShortcutKey>();
				shortcutKeys_.Add(page, keys);
				// The page must be focusable for Focus to give it the keyboard, which its
				// PreviewKeyDown depends on.
				page.Focusable = true;
				page.PreviewKeyDown += OnPreviewKeyDown;
				page.PreviewMouseWheel += OnPreviewMouseWheel;
			}
			// Ties the key to this page; one ShortcutKey added to two pages ends up tied to the
			// later one.
			shortcutKey.AllowedSender = page;
			keys.Add(shortcutKey);
		}

		/// <summary>
		/// ページのショートカットキーとキー入力、マウスホイールの受け取りを外す
		/// </summary>
		public void Remove(UserControl page)
		{
			// Unknown pages are ignored. A removed page loses all its keys and must be re-added
			// key by key.
			if (shortcutKeys_.Remove(page))
			{
				page.PreviewKeyDown -= OnPreviewKeyDown;
				page.PreviewMouseWheel -= OnPreviewMouseWheel;
			}
		}

		/// <summary>
		/// 現在の同期コンテキストでショートカットキーのイベントを発行させる
		/// </summary>
		public void SetCurrentContext()
		{
			foreach (List<ShortcutKey> keys in shortcutKeys_.Values)
			{
				foreach (ShortcutKey key in keys)
				{
					// Only keys registered so far are updated; a key added later keeps whatever
					// context it had.
					key.Context = SynchronizationContext.Current;
				}
			}
		}

		/// <summary>
		/// 表示中のページにキーボードフォーカスを移す
		/// </summary>
		public void Focus(UserControl page)
		{
			page.Focusable = true;
			Keyboard.Focus(page);
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (!IsEnable)
			{
				return;
			}
			// Keys are tried in the order they were added; the first one that sets Handled stops
			// the rest.
			foreach (ShortcutKey key in shortcutKeys_[(UserControl)sender])
			{
				key.OnKeyEvent(sender, e);
				if (e.Handled)
				{
					break;
				}
			}
		}

		private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (!IsEnable)
			{
				return;
			}
			foreach (ShortcutKey key in shortcutKeys_[(UserControl)sender])
			{
				// Same first-handler-wins order as for key presses.
				key.OnMouseWheelEvent(sender, e);
				if (e.Handled)
				{
					break;
				}
			}
		}
	}
}
