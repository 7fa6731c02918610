/*
 * Decides from the execution data whether a move should be a big one.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common.Commands
{
    public static class MoveCommandStatics
    {
        //-----------------------------------------------------------------------
        public static bool ShouldMoveBig(object data)
        {
            var ret = false;

            // Any modifier value other than None counts. Data that is not KeyActionModifiers,
            // including null, gives false.
            if(data is KeyActionModifiers mods && mods != KeyActionModifiers.None)
            {
                ret = true;
            }

            return ret;
        }
    }
}
