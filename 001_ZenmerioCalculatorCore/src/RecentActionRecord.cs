/*
 * Pairs an action with a settable flag saying whether it should be undone when a sequence is
 * handled.
 */
using System;
using Zenmerio.Common.Actions;

namespace Zenmerio.Calculator.Core {
	public class RecentActionRecord {
		public RecentActionRecord(IAction action, bool shouldUndo) {
			Action = action;
			ShouldUndoWhenHandlingSequence = shouldUndo;
		}
		
		public IAction Action {
			get;
			set;
		}
		public bool ShouldUndoWhenHandlingSequence {
			get;
			set;
		}
	}
}
