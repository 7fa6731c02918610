/*
 * A list screen that routes its input through an action manager, by default the shared list-screen
 * manager, and scrolls vertically when asked. The constructor uses that manager to write list
 * help. MoveVertical is what the manager calls for arrow keys.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Contexts
{
    public abstract class ActionListScreenContext : ListScreenContext, IActionListScreenContext
    {
		public ActionListScreenContext()
		{
			// GetActionManager is virtual, so a subclass override runs here before the subclass's
			// own constructor body. Help is written only when the manager is a
			// ListScreenActionManager.
			ListScreenActionManager manager = GetActionManager() as ListScreenActionManager;
			if (CommonDebug.ReturningNullCheck(manager))
			{
				manager.SetupHelp(this.HelpManager, this);
			}
		}
		#region Input Handling
		public virtual IActionManager GetActionManager()
		{
			return ActionManagers.ListScreen;
		}

		public void FireAction(IAction action, object data = null)
		{
			GetActionManager().HandleAction(action, this, data);
		}
		public virtual void UpdateKeyboard()
		{
		}

		public virtual IGenericCommand GetEnterKeypressCommand()
		{
			return CommonCommands.GenericNoOp();
		}
		#endregion

		private float GetDeltaForScroll()
		{
			return Screen.MainScreen.ScreenCM(1.6f, true);
		}

        public bool MoveVertical(double negativeIsUp, bool big, bool really)
		{
			// A big move is five steps: up with big set gives -5 times the scroll delta.
			double many = big ? 5 * negativeIsUp : negativeIsUp;
			float delta = this.GetDeltaForScroll();
			if (really)
			{
	                this.ScrollByDY(delta * (float)many, true);
	        }
			// This returns true even when really is false, so the list manager treats every arrow
			// as handled and does not pass it on.
			return true;
		}

		public override void HandleExternalKeypress(Key key, object data)
		{
			this.CallHandleExternalKeypress(key, data);
		}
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
