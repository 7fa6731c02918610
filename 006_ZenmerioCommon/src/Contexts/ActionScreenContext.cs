/*
 * A screen whose input goes through an action manager. That manager is the shared do-nothing
 * manager unless a subclass assigns _ActionManager or overrides GetActionManager. FireAction hands
 * each action to that manager with this context. PasteTo fires pastes the same way, so with the
 * default manager a paste has no effect.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Common.Contexts
{
    public abstract class ActionScreenContext : ScreenContext, IActionScreenContext
    {
        protected IActionManager _ActionManager;
		public ActionScreenContext()
		{
			_ActionManager = ActionManagers.None;
		}
		#region Input Handling
		protected virtual IActionManager GetActionManager()
		{
			return _ActionManager;
		}

		public virtual void FireAction(IAction action, object data = null)
		{
			GetActionManager().HandleAction(action, this, data);
		}
		public override void PasteTo(PasteAction pasteMe)
		{
			FireAction(pasteMe);
		}
		public virtual void UpdateKeyboard()
		{
			//Do nothing, overriding by things like TextScreenContexts
		}

		public override void HandleExternalKeypress(Key key, object data)
		{
			this.CallHandleExternalKeypress(key, data);
		}

		public virtual IGenericCommand GetEnterKeypressCommand()
		{
			return CommonCommands.GenericNoOp();
		}
		#endregion

		public override bool AcceptsExternalKeyboardInput()
		{
			return true;
		}

		public bool ShouldStartInterruptTimer(ButtonElement element)
		{
			return false;
		}

		public bool InterruptTimerFired(ButtonElement element)
		{
			return false;
		}
	}
}
