/*
 * An action that carries a chosen menu item; it has no fallback action and wants no click sound
 * unless a subclass overrides it.
 */
using Zenmerio.Common.Commands;

namespace Zenmerio.Common.Actions
{
    public class MenuItemSelectedAction : IAction
    {
        public ICommonMenuItem MenuItem { get; set; }
        public MenuItemSelectedAction(ICommonMenuItem menuItem)
        {
            MenuItem = menuItem;
        }
        public IAction GetBackupAction()
        {
            return null;
        }

        public virtual bool WantsClickSound() { return false; }
    }
}
