/*
 * Records a photograph with a rotation value and, on Execute, passes that value to the
 * photograph's RotateThumbnail.
 */
using System;
using System.Linq;

namespace SWANApplication
{
	public class StoredRotateBehavior : IStoredBehavior
	{
		private AsyncObservableCollection<PhotographResult> collections_ = null;
		private PhotographResult target_ = null;
		private double prevRotateValue_ = 0;
		private StoredBehaviorType type_ = StoredBehaviorType.Rotate;

		public StoredBehaviorType Type
		{
			get { return type_; }
		}

		public bool IsEnable
		{
			// Only requires the target to still be in the collection; the stored value itself is
			// not checked.
			get { return collections_.Contains(target_); }
		}
		
		public StoredRotateBehavior(AsyncObservableCollection<PhotographResult> collections, PhotographResult target, double prevRotateValue)
		{
			collections_ = collections;
			target_ = target;
			prevRotateValue_ = prevRotateValue;
		}

		public void Dispose()
		{
			collections_ = null;
			target_ = null;
			prevRotateValue_ = 0;
		}

		public bool Equals(PhotographResult target)
		{
			return target_.Equals(target);
		}

		public void Execute()
		{
			// Nothing happens if the target has been removed from the collection.
			if (IsEnable)
			{
				target_.RotateThumbnail(prevRotateValue_);
			}
		}
	}
}
