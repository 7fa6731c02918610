/*
 * Sends each user action to the command bound to it, giving priority to short sequences of recent
 * actions. HandleAction keeps a history of the latest actions, newest first, trimmed to three. It
 * then looks up the last three, then the last two, wrapped as an ActionSequence, and finally the
 * single action, all in one dictionary keyed by IAction. When a sequence's command can execute,
 * the commands of the earlier actions in that sequence are undone first, so the sequence's command
 * takes their place.
 */
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Debugging;
using Zenmerio.Calculator.Core.Commands;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;

namespace Zenmerio.Calculator.Core.Actions
{
    public class ActionManager : IActionManager
    {
        public ActionManager ()
        {
            ActionCommandDictionary = new Dictionary<IAction, ICommand<IActionContext>>();
            RecentActions = new LinkedList<IAction>();
        }
        /// <summary>
        /// A dictionary mapping a user action, or a sequence of user actions, to a command
        /// to be performed in response.
        /// </summary>
        protected Dictionary<IAction, ICommand<IActionContext>> ActionCommandDictionary { get; set; }

        // To keep track of multiple actions in sequence, we will record the sequence that has happened recently.
        LinkedList<IAction> RecentActions { get; set; }

		/// <summary>
		/// Sequence bindings share the dictionary with single actions; binding the same key again
		/// overwrites the earlier command.
		/// </summary>
		public void BindActionSequence(List<IAction> actions, IGenericCommand command)
		{
			var key = new ActionSequence(actions);
			ActionCommandDictionary[key] = command;
		}

		public void BindAction(IAction action, IGenericCommand command)
		{
			ActionCommandDictionary[action] = command;
		}

        public virtual void HandleAction (IAction action, IActionContext context, object data = null)
        {
            CalculatorDebug.RecordAction(action, context);

			// Newest action goes first, so Take(n) below yields the n most recent actions, newest
			// first.
			this.RecentActions.AddFirst (action);
			while (RecentActions.Count > 3)
			{
				this.RecentActions.RemoveLast ();
			}
			// Longer sequences are tried first so the longest match wins; while the history holds
			// fewer than three entries, Take returns fewer items and this attempt uses a shorter
			// key.
			if (HandleActionSequence(3, context))
			{
				return;
			}
			if (HandleActionSequence(2, context))
			{
				return;
			}

            // Fallback for a single action: unlike sequences it skips CanExecute, passes data
            // through, and an unbound action is ignored.
            if (ActionCommandDictionary.ContainsKey(action))
            {
                var cmd = ActionCommandDictionary[action];
                cmd.ExecuteAndUpdate(context, data); 
                return;
            }
        }

		private bool HandleActionSequence(int length, IActionContext context)
		{
			var actions = new ActionSequence (RecentActions.Take(length).ToList());
			var result = false;
			if (ActionCommandDictionary.ContainsKey(actions))
			{
                var cmd = ActionCommandDictionary[actions];
                if (cmd.CanExecute(context, null))
                {
					// Skip(1) leaves out the current action, which has not run on its own, and
					// undoes the earlier ones that did. For history [C, B, A] and length 3, B's
					// command is undone, then A's.
					UndoAll (RecentActions.Skip(1).Take(length-1), context);
					// The sequence itself is recorded as an action, so it can be part of a later
					// sequence key; the list may hold four entries until the next HandleAction
					// trims it.
					RecentActions.AddFirst (actions);
                    cmd.ExecuteAndUpdate(context, null);
                    result = true;
                }
			}
			return result;
		}

        private void UndoAll(IEnumerable<IAction> actions, IActionContext context)
        {
            // Actions without a binding ran no command, so there is nothing to undo for them.
            var rendingerings = actions.Where(a => HasBinding(a));
            foreach (var actionB in rendingerings)
            {
                var command = ActionCommandDictionary[actionB];
                command.Undo(context, null);
            }
        }

		public bool HasBinding(IAction action)
		{
            var result = ActionCommandDictionary.ContainsKey(action);
            return result;
		}
    }
}
