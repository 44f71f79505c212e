/*
 * Manages COM event subscriptions on a connection-point container for three events: Sync,
 * MpgEncError and DeviceLost. Each add method finds the connection point on first use, advises a
 * new sink helper on it, and keeps that helper with its cookie and delegate in a shared list. Each
 * remove method unadvises the first matching helper and, once the list empties, releases the
 * connection point so a later add starts over through Init. All methods lock on the instance, and
 * Dispose or the finalizer unadvises whatever remains.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Threading;

namespace CAMAT1394OCXLib
{

	using System.Runtime.InteropServices;

	internal sealed partial class _DCamAt1394Events_EventProvider : IDisposable
	{
		private void Init()
		{
			IConnectionPoint point;
			// The identifier built from this byte array selects which connection point
			// FindConnectionPoint returns from the container.
			Guid riid = new Guid(new byte[] { 
            40, 0x13, 5, 0x5f, 0x7c, 0xbf, 0xa6, 0x40, 0xbd, 140, 0x97, 0x86, 0xa6, 0x6a, 0xe1, 0x56
         });
			this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out point);
			this.m_ConnectionPoint = point;
			// The list is created afresh here because removing the last sink, or Cleanup, sets it
			// to null.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Each call creates its own helper, so adding the same delegate twice advises two sinks,
		/// and each later remove detaches only one of them.
		/// </summary>
		public void add_Sync(_DCamAt1394Events_SyncEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DCamAt1394Events_SinkHelper helper = new _DCamAt1394Events_SinkHelper();
				int pdwCookie = 0;
				// Advise returns a cookie for this subscription; it is kept on the helper because
				// Unadvise needs it at removal.
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_SyncDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_Sync(_DCamAt1394Events_SyncEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				// The list is null before the first add and after the last removal, so removing
				// then does nothing.
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_DCamAt1394Events_SinkHelper helper = (_DCamAt1394Events_SinkHelper)this.m_aEventSinkHelpers[i];
						// Only helpers holding a Sync delegate can match, and the first equal
						// delegate is taken.
						if ((helper.m_SyncDelegate != null) && helper.m_SyncDelegate.Equals(value))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count was read before RemoveAt, so 1 means the list is now empty,
							// and the connection point is released and both fields cleared.
							if (count == 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							// Stopping here also keeps the loop from indexing past the list that
							// RemoveAt just shortened.
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_MpgEncError(_DCamAt1394Events_MpgEncErrorEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DCamAt1394Events_SinkHelper helper = new _DCamAt1394Events_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				// Same steps as add_Sync, but the handler is stored in the MpgEncError slot of the
				// helper.
				helper.m_MpgEncErrorDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_MpgEncError(_DCamAt1394Events_MpgEncErrorEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_DCamAt1394Events_SinkHelper helper = (_DCamAt1394Events_SinkHelper)this.m_aEventSinkHelpers[i];
						// Matches only on the MpgEncError delegate, so Sync or DeviceLost handlers
						// are never removed here.
						if ((helper.m_MpgEncErrorDelegate != null) && helper.m_MpgEncErrorDelegate.Equals(value))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_DeviceLost(_DCamAt1394Events_DeviceLostEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_DCamAt1394Events_SinkHelper helper = new _DCamAt1394Events_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				// Same steps as add_Sync, storing the handler in the DeviceLost slot.
				helper.m_DeviceLostDelegate = value;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_DeviceLost(_DCamAt1394Events_DeviceLostEventHandler value)
		{
			Monitor.Enter(this);
			try
			{
				if (this.m_aEventSinkHelpers != null)
				{
					int count = this.m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_DCamAt1394Events_SinkHelper helper = (_DCamAt1394Events_SinkHelper)this.m_aEventSinkHelpers[i];
						if ((helper.m_DeviceLostDelegate != null) && helper.m_DeviceLostDelegate.Equals(value))
						{
							this.m_aEventSinkHelpers.RemoveAt(i);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							if (count == 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public _DCamAt1394Events_EventProvider(object RCWparam)
		{
			// The cast fails with InvalidCastException if the object is not a connection-point
			// container; no connection point is looked up until the first add.
			this.m_ConnectionPointContainer = (IConnectionPointContainer)RCWparam;
		}

		~_DCamAt1394Events_EventProvider()
		{
			// Runs only when Dispose was not called, because Dispose suppresses finalization.
			this.Cleanup();
		}

		private void Cleanup()
		{
			Monitor.Enter(this);
			try
			{
				// A null connection point means nothing is advised, so calling Cleanup twice is
				// harmless.
				if (this.m_ConnectionPoint != null)
				{
					// Every sink still advised is detached before the connection point is released.
					foreach (_DCamAt1394Events_SinkHelper helper in this.m_aEventSinkHelpers)
					{
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void Dispose()
		{
			this.Cleanup();
			GC.SuppressFinalize(this);
		}

		private IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Null until the first add, and set back to null after the last removal or Cleanup.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;
		private ArrayList m_aEventSinkHelpers;
	}
}
