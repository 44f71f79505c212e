/*
 * Keeps a set of named message definitions and turns one of them into a MessageBoxEx on demand.
 * Add stores a definition only if neither the same object nor one with the same Name is already
 * held, so a name picks out at most one entry. Show copies that entry's text, image and buttons
 * onto a new box, lays out its '|'-separated button captions by button type, and returns the box's
 * result. Owner and Closing, if set beforehand, are applied to every box it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SWANApplication
{
	public class MessageManager
	{
		private List<MessageInfo> messageInfoList_ = null;
		private Window owner_ = null;
		private EventHandler closingHander_ = null;

		public Window Owner
		{
			set { owner_ = value; }
			get { return owner_; }
		}

		public EventHandler Closing
		{
			set { closingHander_ = value; }
		}
		
		public MessageManager()
		{
			messageInfoList_ = new List<MessageInfo>();
		}

		public void Dispose()
		{
		}

		public bool Add(MessageInfo newInfo)
		{
			bool result = false;
			// Contains checks by object equality first; the loop below then also rejects a
			// different object that reuses an existing Name.
			if (!messageInfoList_.Contains(newInfo))
			{
				bool isExist = false;
				foreach (MessageInfo item in messageInfoList_)
				{
					if (item.Name.Equals(newInfo.Name))
					{
						isExist = true;
						break;
					}
				}
				if(!isExist) messageInfoList_.Add(newInfo);
			}
			return result;
		}

		public MessageBoxResultEx Show(string messageName)
		{
			// Stays MessageBoxResultEx.None when no stored entry has the requested name.
			MessageBoxResultEx result = MessageBoxResultEx.None;
			foreach (MessageInfo info in  messageInfoList_)
			{
				if (info.Name.Equals(messageName))
				{
					MessageBoxEx msgbox = new MessageBoxEx();

					if (owner_ != null) msgbox.Owner = owner_;
					// The Closing handler is attached to the Closed event of each newly created
					// box.
					if (closingHander_ != null) msgbox.Closed += closingHander_;

					msgbox.Message = info.Message;
					msgbox.Caption = info.Caption;
					msgbox.Image = info.Image;
					msgbox.Button = info.Button;
					string[] buttonCaptions = info.ButtonCaptions.Split('|');
					if (buttonCaptions.Count() > 0)
					{
						if (info.Button == MessageBoxButtonEx.YesNoCancel ||
							info.Button == MessageBoxButtonEx.Custom)
						{
							int index = 0;
							foreach (string buttonContent in buttonCaptions)
							{
								// Empty captions are skipped without advancing index, so "Yes||No"
								// with Custom puts Yes on the left and No in the center; a fourth
								// non-empty caption falls to the default and lands on the left
								// again.
								if (!buttonContent.Equals(""))
								{
									MessageBoxButtonPosition position = MessageBoxButtonPosition.Left;
									switch (index)
									{
									case 0: position = MessageBoxButtonPosition.Left; break;
									case 1: position = MessageBoxButtonPosition.Center; break;
									case 2: position = MessageBoxButtonPosition.Right; break;
									default: break;
									}
									// A button gets focus only when its position equals the
									// definition's FocusedButton.
									bool focused = (position == info.FocusedButton) ? true : false;
									msgbox.SetupButton(position, buttonContent, focused);
									index += 1;
								}
							}
						}
						else if (info.Button == MessageBoxButtonEx.OK)
						{
							// For OK only the first caption is used; it goes on the right and
							// always takes focus.
							if (!buttonCaptions[0].Equals(""))
							{
								msgbox.SetupButton(MessageBoxButtonPosition.Right, buttonCaptions[0], true);
							}
						}
						else
						{
							// Other button types fill from the center: first caption Center,
							// second Right, any later one Left.
							int index = 0;
							foreach (string buttonContent in buttonCaptions)
							{
								if (!buttonContent.Equals(""))
								{
									MessageBoxButtonPosition position = MessageBoxButtonPosition.Left;
									switch (index)
									{
									case 0: position = MessageBoxButtonPosition.Center; break;
									case 1: position = MessageBoxButtonPosition.Right; break;
									default: break;
									}
									bool focused = (position == info.FocusedButton) ? true : false;
									msgbox.SetupButton(position, buttonContent, focused);
									index += 1;
								}
							}
						}
					}
					
					result = msgbox.Show();
					break;
				}
			}
			return result;
		}

		public void ShowAll()
		{
			foreach (MessageInfo item in  messageInfoList_)
			{
				// Each entry is looked up again by its name; since Add keeps names unique, each is
				// shown once, in the order added.
				Show(item.Name);
			}
		}
	}
}
