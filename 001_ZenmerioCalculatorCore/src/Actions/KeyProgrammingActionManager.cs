/*
 * Applies one key press to key programming. While the context is in the Program or Deprogram
 * state, a pressed key that matches one of the programmable keypress names either gets
 * programmingString assigned to it or has its programmed command removed, through the context's
 * lookups. Non-key actions, non-press action types and the No state are ignored. After any press
 * that gets this far, a KeyProgrammingCancelCommand runs once, whether or not a key matched.
 */
using Zenmerio.Common;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Actions {
    static class KeyProgrammingActionManager {
        public static void HandleAction(IAction action, IKeyProgrammingActionContext context, string
            programmingString)
        {
            KeyAction keyAction = action as KeyAction;
            ProgrammingType type = context.ProgrammingState;
            if (keyAction != null && type != ProgrammingType.No && keyAction.ActionType.IsPress()) {
                string keypress = keyAction.KeyName;
                ProgrammableInsertCommandLookups lookups = context.GetLookupsViaWM();
                foreach (string pressable in context.GetProgrammableKeypressNamesViaWM()) {
                    // Only the first matching name is acted on. The break leaves the loop, so a
                    // key is programmed or deprogrammed at most once per press.
                    if (pressable == keypress) {
                        if (type == ProgrammingType.Program) {
                            lookups.ProgramCommandForKeypress(context, pressable, programmingString);
                            break;
                        }
                        else if (type == ProgrammingType.Deprogram) {
                            lookups.DeprogramCommandForKeypress(context, pressable);
                            break;
                        }
                        else {
                            // Program and Deprogram are the only states expected once No is
                            // excluded.
                            CommonDebug.UnexpectedInputBreakpoint();
                            throw new BreakingException();
                        }
                    }
                }
                new KeyProgrammingCancelCommand().ExecuteAndUpdate(context);
            }
        }
    }
}
