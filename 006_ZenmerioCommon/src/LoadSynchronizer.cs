using System;
using System.Collections.Generic;

using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Common
{
	/// <summary>
	/// Tells a target when every store it needs can hand over tables on the main thread, at most
	/// once unless HaveNotifiedTarget is reset. The target is held weakly, so this does not keep it
	/// alive.
	/// </summary>
	public class LoadSynchronizer
	{
		object _LoadLock { get; } = new object();

		public LoadSynchronizer(ILoadSynchTarget target, bool checkImmediately = true)
		{
			Target = target;
			if (checkImmediately)
			{
				CheckLoadReadiness();
			}
		}

		public LoadSynchronizer()
		{
		}

		WeakReference<ILoadSynchTarget> _TargetReference { get; set; }

		public ILoadSynchTarget Target
		{
			get
			{
				return _TargetReference.TryGetTarget();
			}

			set
			{
				_TargetReference = WeakReferenceAdditions.CreateOrUpdate(value, _TargetReference);
			}
		}

		LoadState _LoadState { get; set; }

		bool CanLoad(IEnumerable<IGetStore> neededStores)
		{
			// True only before loading starts, while the target is alive and not yet told; a null
			// store or one not ready blocks the load.
			bool result = _LoadState == LoadState.NotStarted && Target != null && !HaveNotifiedTarget;
			if (result)
			{
				foreach (var nstore in neededStores)
				{
					var store = nstore?.GetStore();
					if (CommonDebug.ReturningNullCheck(store) && store.CanGetTablesOnMainThread())
					{
						continue;
					}
					result = false;
					break;
				}
			}
			return result;
		}

		public void UpdateNotifications()
		{
			// These notifications are pretty wasteful since they keep getting checked.  Maybe this
			// would be best served as an IObserver pattern rather than a NC.  The publication
			// could then remove the observer appropriately.
			var center = WJNotificationCenter.DefaultCenter;
			// Listens for store-load completions only while still waiting; once the target is
			// told, it stops listening.
			if (_LoadState == LoadState.NotStarted && !HaveNotifiedTarget)
			{
				center.ConditionallyAddObserver(
					this,
					NotificationKey.GlobalStoreLoadCompleted,
					() => CheckLoadReadiness());
			}
			else
			{
				center.RemoveObserver(this);
			}
		}

		public override string ToString()
		{
			return $"{AnyType.DebugName(this)} {AnyType.DebugName(Target)}";
		}

		// Demanding that this be private would (probably) improve performance, since Android
		// would avoid needing a synthetic accessor from the inner class.  Also, I think we would
		// want to avoid putting this method on the public API (even if it were necessary, testwise).
		// The only problem is that we want its result to get notified in certain cases.
		public void CheckLoadReadiness()
		{
			var target = Target;
			if (target != null)
			{
				var neededStores = target.GetStoresNeededForLoad();
				// double-lock
				bool canLoad = false;
				// The first check skips the lock in the common case; the second, inside the lock,
				// lets only one thread flip the state.
				if (CanLoad(neededStores))
				{
					lock (_LoadLock)
					{
						canLoad = CanLoad(neededStores);
						if (canLoad)
						{
							HaveNotifiedTarget = true;
							_LoadState = LoadState.Loading;
						}
					}
				}

				if (canLoad)
				{
					// Called outside the lock, so target code never runs while the lock is held.
					target.SynchronizerSaysReady();
				}
			}

			// We may know this already, but it doesn't hurt to be sure.
			UpdateNotifications();
		}

		public bool HaveNotifiedTarget { get; set; }
	}
}
