/*
 * The base action manager: it ignores every action except the exit keypress, which pops the
 * context when it is a screen. Pasting is turned off.
 */
using System;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Actions;

namespace Zenmerio.Common.Actions
{
    public class NoActionManager : IActionManager
    {
		public virtual void HandleAction(IAction action, IActionContext context, object data)
		{
			if (ExternalKeypresses.Exit.Equals(action))
			{
				var screen = context as IScreenContext;
				if (screen != null)
				{
					screen.Pop();
				}
			}
		}
		public PasteActionManager GetPasteActionManager()
		{
			return PasteActionManagers.DontPaste;
		}
	}

}
