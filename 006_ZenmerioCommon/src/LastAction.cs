/*
 * A record of the latest action; the constructor and each Update set the text and stamp the
 * current local time.
 */
using System;

namespace Zenmerio.Common
{
	public class LastAction : IGetLastAction
	{
		public string ActionString { get; set; }
		public DateTime ActionTime { get; set; }

		public LastAction GetLastAction() => this;

		public LastAction(string action)
		{
			Update(action);
		}

		public void Update(string action)
		{
			ActionString = action;
			ActionTime = DateTime.Now;
		}
	}

	public static class LastActions
	{
		/// <summary>
		/// An empty action string, stamped when created.
		/// </summary>
		public static LastAction None()
		{
			return new LastAction("");
		}
	}
}
