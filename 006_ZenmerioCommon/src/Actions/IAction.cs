/*
 * An action that can supply a backup action and request a click sound.
 */
using Zenmerio.Common.Portable;

namespace Zenmerio.Common.Actions
{
    public interface IAction {
        IAction GetBackupAction();
        bool WantsClickSound();
    }
}
