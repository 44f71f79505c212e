/*
 * Matches keyboard or mouse-wheel input against one configured combination and, on a match, raises
 * the bubbling ShortcutKey routed event from this element. The caller wires OnKeyEvent or
 * OnMouseWheelEvent to some element's input events and sets AllowedSender to that element, because
 * input from any other sender is ignored. Setting a main key makes the instance a key shortcut,
 * while leaving it at Key.None makes it a wheel shortcut. The event is raised on the
 * SynchronizationContext captured at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Threading;

namespace SWANApplication
{
	public class ShortcutKey : UIElement
	{
		public enum MouseWheelType {
			WheelUp = 0,
			WheelDown,
		}

		public static readonly RoutedEvent ShortcutKeyEvent =
			EventManager.RegisterRoutedEvent("ShortcutKey", RoutingStrategy.Bubble, typeof(RoutedEvent), typeof(ShortcutKey));

		private Key mainKey_;
		/// <summary>
		/// Every listed modifier must be held, but extra held modifiers do not block a match:
		/// {Control} with main key S also fires on Ctrl+Shift+S. An empty list needs no modifier.
		/// </summary>
		private List<ModifierKeys> modifierKeyList_;
		/// <summary>
		/// Defaults to WheelUp (value 0) until SetMouseWheelType is called.
		/// </summary>
		private MouseWheelType mouseWheelType_;

		public string Name { set; get; }
		public UIElement AllowedSender { set; get; }
		public UIElement EventSource { set; get; }
		public SynchronizationContext Context { set; get; }
		
		public event RoutedEventHandler Event
		{
			add { AddHandler(ShortcutKeyEvent, value); }
			remove { RemoveHandler(ShortcutKeyEvent, value); }
		}

		public ShortcutKey()
		{
			modifierKeyList_ = new List<ModifierKeys>();
			EventSource = null;
			// Captured here so the event can later be raised on the context that built this
			// object.
			Context = SynchronizationContext.Current;
		}

		public void SetMainKey(Key key)
		{
			mainKey_ = key;
		}

		public void SetMouseWheelType(MouseWheelType type)
		{
			mouseWheelType_ = type;
		}

		public void AddModifierKey(ModifierKeys key)
		{
			if (!modifierKeyList_.Contains(key))
			{
				modifierKeyList_.Add(key);
			}
		}

		public void OnKeyEvent(object sender, KeyEventArgs e)
		{
			if (!sender.Equals(AllowedSender))
			{
				return;
			}

			if (mainKey_ == Key.None)
			{
				return;
			}

			bool isModifierTrue = true;
			foreach (ModifierKeys item in modifierKeyList_)
			{
				if ((e.KeyboardDevice.Modifiers & item) == 0)
				{
					isModifierTrue = false;
					break;
				}
			}

			bool isMainKeyTrue = true;
			if (isModifierTrue)
			{
				if (e.Key != mainKey_)
				{
					isMainKeyTrue = false;
				}
			}
			
			if (isModifierTrue && isMainKeyTrue)
			{
				OnShortcutKeyEvent();
				// Marking the input handled after firing keeps other handlers from treating the
				// same keystroke as handled-free input.
				e.Handled = true;
			}
		}

		public void OnMouseWheelEvent(object sender, MouseWheelEventArgs e)
		{
			if (!sender.Equals(AllowedSender))
			{
				return;
			}

			// A wheel shortcut only matches while no main key is set.
			if (mainKey_ != Key.None)
			{
				return;
			}

			bool isModifierTrue = true;
			foreach (ModifierKeys item in modifierKeyList_)
			{
				if ((Keyboard.PrimaryDevice.Modifiers & item) == 0)
				{
					isModifierTrue = false;
					break;
				}
			}
			
			bool isMouseWheelTypeTrue = true;
			if (isModifierTrue)
			{
				// A zero delta counts as WheelDown.
				MouseWheelType type = (e.Delta > 0) ? MouseWheelType.WheelUp : MouseWheelType.WheelDown;
				if (type != mouseWheelType_)
				{
					isMouseWheelTypeTrue = false;
				}
			}

			if (isModifierTrue && isMouseWheelTypeTrue)
			{
				OnShortcutKeyEvent();
				e.Handled = true;
			}
		}
		
		private void OnShortcutKeyEvent()
		{
			// Raised directly when already on the captured context; otherwise posted to it, so
			// handlers then run asynchronously there.
			if (SynchronizationContext.Current == Context)
			{
				RaiseShortcutKeyEvent(null);
			}
			else
			{
				Context.Post(RaiseShortcutKeyEvent, null);
			}
		}

		private void RaiseShortcutKeyEvent(object e)
		{
			RoutedEventArgs newShortcutKeyEventArgs = null;
			// With EventSource set, handlers see it as the event's source instead of this element.
			if (EventSource != null)
			{
				newShortcutKeyEventArgs = new RoutedEventArgs(ShortcutKeyEvent, EventSource);
				RaiseEvent(newShortcutKeyEventArgs);
			}
			else
			{
				newShortcutKeyEventArgs = new RoutedEventArgs(ShortcutKeyEvent);
				RaiseEvent(newShortcutKeyEventArgs);
			}
		}
	}
}
