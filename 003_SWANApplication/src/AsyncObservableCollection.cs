/*
 * Raises collection and property change events on the SynchronizationContext that was current when
 * the collection was created. Changes made on another thread are sent to that context. Changes
 * made on that thread, or on any thread when no context was captured, raise their events directly.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace SWANApplication
{
	/// <summary>
	/// 変更通知を生成したスレッド(UIスレッド)へ渡すObservableCollection
	/// BackgroundWorkerから変更されても、バインドしているUIは生成したスレッドで通知を受ける
	/// </summary>
	public class AsyncObservableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Captured once, when the collection is created. It is null if the creating thread has no
		/// synchronization context, and then every event is raised on the thread that made the
		/// change.
		/// </summary>
		private readonly SynchronizationContext context_ = SynchronizationContext.Current;

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (context_ == null || SynchronizationContext.Current == context_)
			{
				base.OnCollectionChanged(e);
			}
			else
			{
				// Send is synchronous, so the thread that changed the collection waits until the
				// handlers on the captured context have run.
				context_.Send(_ => base.OnCollectionChanged(e), null);
			}
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (context_ == null || SynchronizationContext.Current == context_)
			{
				base.OnPropertyChanged(e);
			}
			else
			{
				context_.Send(_ => base.OnPropertyChanged(e), null);
			}
		}
	}
}
