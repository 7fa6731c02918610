using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Notifications
{
	/// <summary>
	/// Observers by key. A post reaches every observer of its key, in the order they were added.
	/// Posts may come from any thread: the list is locked while it changes, and observers run
	/// outside the lock, on the posting thread, or one after another on a background queue when the
	/// post asks for the queue.
	/// </summary>
	public class NotificationCenter
	{
		class Registration
		{
			public object Observer;
			public NotificationKey Key;
			public Action<Notification> Action;
		}

		readonly List<Registration> _Registrations = new List<Registration>();

		readonly object _QueueLock = new object();
		Task _Queue = Task.CompletedTask;

		/// <summary>
		/// The app's one center.
		/// </summary>
		public static WJNotificationCenter DefaultCenter { get; } = new WJNotificationCenter();

		public void AddObserver(object observer, NotificationKey key, Action<Notification> action)
		{
			lock (_Registrations)
			{
				_Registrations.Add(new Registration { Observer = observer, Key = key, Action = action });
			}
		}

		/// <summary>
		/// Adds the observer unless it already observes this key; answers whether it was added.
		/// </summary>
		public bool ConditionallyAddObserver(object observer, NotificationKey key, Action<Notification> action)
		{
			lock (_Registrations)
			{
				if (IsObserving(observer, key))
				{
					return false;
				}
				_Registrations.Add(new Registration { Observer = observer, Key = key, Action = action });
				return true;
			}
		}

		public bool ConditionallyAddObserver(object observer, NotificationKey key, Action action)
		{
			return ConditionallyAddObserver(observer, key, _ => action());
		}

		public bool IsObserving(object observer, NotificationKey key)
		{
			lock (_Registrations)
			{
				return _Registrations.Any(r => ReferenceEquals(r.Observer, observer) && Equals(r.Key, key));
			}
		}

		/// <summary>
		/// Removes every key the observer observes.
		/// </summary>
		public void RemoveObserver(object observer)
		{
			lock (_Registrations)
			{
				_Registrations.RemoveAll(r => ReferenceEquals(r.Observer, observer));
			}
		}

		public void RemoveObserver(object observer, NotificationKey key)
		{
			lock (_Registrations)
			{
				_Registrations.RemoveAll(r => ReferenceEquals(r.Observer, observer) && Equals(r.Key, key));
			}
		}

		/// <summary>
		/// Posts a notification to the observers of its key. With useQueue the observers run later,
		/// in posting order, off the calling thread.
		/// </summary>
		public Notification Post(NotificationKey key, object sender = null, object info = null, bool useQueue = false)
		{
			var notification = new Notification(key, sender, info);
			if (useQueue)
			{
				lock (_QueueLock)
				{
					_Queue = _Queue.ContinueWith(_ => Deliver(notification, key));
				}
			}
			else
			{
				Deliver(notification, key);
			}
			return notification;
		}

		/// <summary>
		/// In a debug build, posts on the main thread; otherwise does nothing.
		/// </summary>
		public void PostOnMainThreadDebugOnly(NotificationKey key, object sender = null, object info = null)
		{
#if DEBUG
			WJOperatingSystem.Current.PerformOnMainThread(() => Post(key, sender, info));
#endif
		}

		/// <summary>
		/// Each observer runs once; an observer's exception is recorded and does not stop the
		/// others.
		/// </summary>
		void Deliver(Notification notification, NotificationKey key)
		{
			List<Action<Notification>> actions;
			lock (_Registrations)
			{
				actions = _Registrations.Where(r => Equals(r.Key, key)).Select(r => r.Action).ToList();
			}
			foreach (var action in actions)
			{
				try
				{
					action(notification);
				}
				catch (Exception e)
				{
					CommonDebug.RecordOperation("Observer failed", key);
					CommonDebug.NoteException(e);
				}
			}
		}
	}
}
