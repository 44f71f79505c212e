/*
 * Groups stored behaviors so they can be checked, applied and released together. Execute runs
 * every behavior in the order added, and Clear or Dispose disposes each one before emptying the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SWANApplication
{
	public class StoredBehaviorManager
	{
		private List<IStoredBehavior> behaviorList_ = null;

		public StoredBehaviorType Type
		{
			get
			{
				// Reports the first behavior's type, or Unknown when the list is empty.
				StoredBehaviorType result = StoredBehaviorType.Unknown;
				foreach (var item in behaviorList_)
				{
					result = item.Type;
					break;
				}
				return result;
			}
		}

		public bool IsEnable
		{
			get
			{
				bool result = false;
				// An empty manager counts as disabled; otherwise one disabled behavior disables
				// the whole group.
				if (behaviorList_.Count > 0)
				{
					result = true;

					foreach (IStoredBehavior item in behaviorList_)
					{
						if (!item.IsEnable)
						{
							result = false;
							break;
						}
					}
				}
				return result;
			}
		}

		public StoredBehaviorManager()
		{
			behaviorList_ = new List<IStoredBehavior>();
		}

		public void Dispose()
		{
			Clear();
		}

		public bool Contains(PhotographResult target)
		{
			bool result = false;
			foreach (IStoredBehavior item in behaviorList_)
			{
				// Matches through each behavior's Equals(PhotographResult), which compares against
				// its target.
				if (item.Equals(target))
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public bool Add(IStoredBehavior newBehavior)
		{
			bool result = false;
			if (!behaviorList_.Contains(newBehavior))
			{
				behaviorList_.Add(newBehavior);
			}
			return result;
		}

		public void Clear()
		{
			foreach (IStoredBehavior item in behaviorList_)
			{
				item.Dispose();
			}
			behaviorList_.Clear();
		}

		public void Execute()
		{
			foreach (IStoredBehavior item in behaviorList_)
			{
				item.Execute();
			}
		}
	}
}
