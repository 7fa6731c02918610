/*
 * Routes each incoming action to a bound command. HandleAction first applies any replacement,
 * records the action and may play a click sound. It then pushes key presses onto a newest-first
 * history that is trimmed to three entries. Menu, paste and scroll actions are handled directly.
 * For other actions, a bound three-key or two-key sequence ending in this press is tried before a
 * single-action binding, and an unbound action falls back to its backup action or to the external
 * text handler. When a sequence fires, the earlier keys' undoable commands are undone first.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Debugging;
using Zenmerio.Calculator.Resources;
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Actions
{
    public class CalculatorActionManager : IBindableActionManager, ILastKeypressWasInsertEulerE
    {
        public PasteActionManager _PasteActionManager { get; set; }

        public PasteActionManager GetPasteActionManager() => _PasteActionManager;

        /// <summary>
        /// Maps an incoming action to the action handled in its place; it is consulted once at the
        /// start of HandleAction, and a replacement is not looked up again.
        /// </summary>
        public Dictionary<IAction, IAction> ActionReplacements { get; set; } = new Dictionary<IAction, IAction>();

        public CalculatorActionManager()
        {
            ActionReplacements = new Dictionary<IAction, IAction>();
            ActionCommandDictionary = new Dictionary<IAction, ICommand<IActionContext>>();
            RecentActions = new List<IAction>();
        }

        protected Dictionary<IAction, ICommand<IActionContext>> ActionCommandDictionary { get; set; }

        /// <summary>
        /// Newest-first history of key presses; HandleAction trims it to three entries, and a
        /// matched ActionSequence is also inserted at its front.
        /// </summary>
        List<IAction> RecentActions { get; set; }

        /// <summary>
        /// The list is matched against RecentActions, which holds the newest press first, so the
        /// actions must be given in reverse order of typing.
        /// </summary>
        public void BindActionSequence(List<IAction> actions, IGenericCommand command)
        {
            ActionCommandDictionary[new ActionSequence(actions)] = command;
        }

        public void BindAction(IAction action, IGenericCommand command)
        {
            ActionCommandDictionary[action] = command;
        }

        public void ClearRecentActions()
        {
            RecentActions.Clear();
        }

        /// <summary>
        /// Returns true for any menu item, paste or scroll wheel action, even when no paste manager
        /// is set or the context takes no scroll input, so HandleAction stops there; menu and paste
        /// clear the key history, scrolling does not.
        /// </summary>
        public virtual bool HandleSpecialCase(IAction action, IActionContext context)
        {
            var pa = action as PasteAction;
            var sw = action as ScrollWheel;
            var mia = action as MenuItemSelectedAction;
            bool result = false;
            if (mia != null)
            {
                ClearRecentActions();
                mia.MenuItem.HandleSelected();
                result = true;
            }
            if (pa != null)
            {
                ClearRecentActions();
                var paste = _PasteActionManager;
                paste?.Handle(pa, context);
                result = true;
            }

            if (sw != null)
            {
                if (context is IScrollWheel ctx)
                {
                    ctx.ScrollWheel(sw);
                }
                result = true;
            }

            return result;
        }

        public ExternalTextKeypressHandler TextKeypressHandler { get; set; }

        public virtual bool TryHandleExternalTextKeypress(IAction action, IActionContext context)
        {
            bool result = false;
            if (TextKeypressHandler != null)
            {
                result = TextKeypressHandler.TryHandleTextKeypress(action, context);
            }
            return result;
        }

        /// <summary>
        /// Only key presses are recorded; releases and other actions leave the history unchanged.
        /// </summary>
        public void UpdateRecentActions(IAction action)
        {
            if (action is KeyAction key && key.ActionType.IsPress())
            {
                RecentActions.Insert(0, action);
            }
        }

        public void HandleAction(IAction rawAction, IActionContext context, object data = null)
        {
            IAction action;
            if (ActionReplacements.ContainsKey(rawAction))
            {
                action = ActionReplacements[rawAction];
            }
            else
            {
                action = rawAction;
            }

            CalculatorDebug.RecordAction(action, context);
            if (action.WantsClickSound() && GlobalCalculatorSettings.G.ButtonClickSoundEnabled)
            {
                WJOperatingSystem.Current.PlayClickSound(context as IGetNativeObject);
            }

            UpdateRecentActions(action);

            if (HandleSpecialCase(action, context)) return;

            // Keeps the three newest entries, which matches the longest sequence checked below.
            while (RecentActions.Count > 3)
            {
                RecentActions.RemoveAt(3);
            }
            // The longer sequence is tried first, so a three-key binding wins over a two-key
            // binding that it ends with.
            if (HandleActionSequence(3, context)) return;
            if (HandleActionSequence(2, context)) return;
            if (ActionCommandDictionary.ContainsKey(action))
            {
                ActionCommandDictionary[action].ExecuteAndUpdate(context, data);
            }
            else
            {
                // The newest history entry is removed before the backup is handled, and the backup
                // is handled without the data argument.
                var backup = action.GetBackupAction();
                if (backup != null)
                {
                    RecentActions.RemoveAt(0);
                    HandleAction(backup, context);
                    return;
                }
                TryHandleExternalTextKeypress(action, context);
            }
        }

        /// <summary>
        /// Builds a sequence from the newest length entries. If the sequence is bound and a dry run
        /// of its command succeeds, it undoes the commands of the older length-1 entries, records
        /// the sequence as the newest entry and executes it. The newest entry is the current press,
        /// whose own command has not run yet, so Skip(1) leaves it out of the undo. For history [B,
        /// A] with a binding for [B, A], A's command is undone and the pair's command runs.
        /// </summary>
        bool HandleActionSequence(int length, IActionContext context)
        {
            IAction action = new ActionSequence(RecentActions.Take(length).ToList());
            bool result = false;
            if (ActionCommandDictionary.ContainsKey(action))
            {
                var cmd = ActionCommandDictionary[action];
                if (cmd.TryDoExecute(context, null, false))
                {
                    UndoAll(RecentActions.Skip(1).Take(length - 1), context);
                    RecentActions.Insert(0, action);
                    cmd.ExecuteAndUpdate(context);

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Calls TryUndo once per action whose bound command reports something to undo; nothing
        /// happens when the context has no undo support or the action has no binding.
        /// </summary>
        void UndoAll(IEnumerable<IAction> actions, IActionContext context)
        {
            IUndoRedo ctx = context as IUndoRedo;
            foreach (var action in actions)
            {
                var cmd = ActionCommandDictionary.GetValueOrDefault(action);
                if (cmd != null && cmd.GetUndoHandling(context).HasSomethingToUndo() && ctx != null)
                {
                    ctx.TryUndo();
                }
            }
        }

        public bool HasBinding(IAction action)
        {
            return ActionCommandDictionary.ContainsKey(action);
        }

        /// <summary>
        /// True only when the newest history entry is a press of the key named key_eE; after a
        /// sequence match the newest entry is an ActionSequence, so this returns false.
        /// </summary>
        public bool LastKeypressWasInsertEulerE()
        {
            bool result = false;
            if (RecentActions.FirstOrDefault() is KeyAction ka && ka.Key.Name == "key_eE")
            {
                result = true;
            }
            return result;
        }
    }
}
