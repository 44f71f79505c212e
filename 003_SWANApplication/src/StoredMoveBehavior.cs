/*
 * Records a photograph and an index in a collection, and on Execute moves that photograph to the
 * recorded index.
 */
using System;
using System.Linq;

namespace SWANApplication
{
	public class StoredMoveBehavior : IStoredBehavior
	{
		private AsyncObservableCollection<PhotographResult> collections_ = null;
		private PhotographResult target_ = null;
		private int prevIndex_ = -1;
		private StoredBehaviorType type_ = StoredBehaviorType.Move;

		public StoredBehaviorType Type
		{
			get { return type_; }
		}

		public bool IsEnable
		{
			get
			{
				bool result = false;
				// The target must still be in the collection and the index within range; with 5
				// items, an index of 5 disables it.
				if (collections_.Contains(target_))
					if (0 <= prevIndex_ && prevIndex_ < collections_.Count)
						result = true;
				return result;
			}
		}
		
		public StoredMoveBehavior(AsyncObservableCollection<PhotographResult> collections, PhotographResult target, int prevIndex)
		{
			collections_ = collections;
			target_ = target;
			prevIndex_ = prevIndex;
		}

		public void Dispose()
		{
			collections_ = null;
			target_ = null;
			prevIndex_ = -1;
		}

		public bool Equals(PhotographResult target)
		{
			return target_.Equals(target);
		}

		public void Execute()
		{
			if (IsEnable)
			{
				// Only the destination is stored, so the target's current position is looked up at
				// execute time.
				int index = collections_.IndexOf(target_);
				collections_.Move(index, prevIndex_);
			}
		}
	}
}
