using Xunit;

namespace SWANApplication.Tests
{
	// PhotographResult and any collection of it cannot be created under Mono (its fields are WPF
	// types), so the undo step is driven through records that stand for a move.
	public class StoredBehaviorTests
	{
		private class Record : IStoredBehavior
		{
			public bool IsEnable { get; set; } = true;
			public int Executed;
			public bool Disposed;
			public StoredBehaviorType Type { get { return StoredBehaviorType.Move; } }
			public bool Equals(PhotographResult target) { return false; }
			public void Dispose() { Disposed = true; }
			public void Execute() { Executed++; }
		}

		[Fact]
		public void OneUndoStepRunsEveryRecordOnlyWhileAllCanStillBeApplied()
		{
			var manager = new StoredBehaviorManager();
			Assert.False(manager.IsEnable);
			Assert.Equal(StoredBehaviorType.Unknown, manager.Type);

			var first = new Record();
			var second = new Record();
			manager.Add(first);
			manager.Add(first);
			manager.Add(second);
			Assert.True(manager.IsEnable);
			Assert.Equal(StoredBehaviorType.Move, manager.Type);

			manager.Execute();
			Assert.Equal(1, first.Executed);
			Assert.Equal(1, second.Executed);

			second.IsEnable = false;
			Assert.False(manager.IsEnable);

			manager.Clear();
			Assert.True(first.Disposed && second.Disposed);
			Assert.False(manager.IsEnable);
		}
	}
}
