using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;

namespace Zenmerio.Common.Contexts
{
    /// <summary>
    /// Context that receives actions, keyboard input and Enter commands.
    /// </summary>
    public interface IActionContext: IContext, IExternalKeyboard, IGetExternalEnterCommand
    {
        //Doing an action on a context is the way to get a command linked to a context and execute it.
        void FireAction (IAction action, object data=null);
        /// <summary>
        /// Refreshes the keyboard to match this context.
        /// </summary>
        void UpdateKeyboard();
    }
}
