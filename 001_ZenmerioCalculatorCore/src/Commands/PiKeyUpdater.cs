/*
 * Chooses the label for the pi key from the significant-figures setting and passes the result to
 * the context. GetPiKeyState reads the settings, PiKeyText maps each state to its label, and
 * UpdatePiKey combines the reading and the update.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Debugging;


namespace Zenmerio.Calculator.Core.Commands
{
    public static class PiKeyUpdater
    {
        public enum PiKeyState
        {
            Pi,
            PiSig,
        }

        public static string PiKeyText(PiKeyState state)
        {
            switch (state)
            {
                case PiKeyState.Pi:
                    return "π";
                case PiKeyState.PiSig:
                    return "π sig";
            }

            // Reached only for a value outside the two named states, such as an integer cast to
            // the enum.
            throw new BreakingException();
        }

        public static PiKeyState GetPiKeyState(IPiKeyContext context)
        {
            var settings = context.GetSettingsViaWM();

            if (settings.SigFigs)
            {
                return PiKeyState.PiSig;
            }
            else
            {
                return PiKeyState.Pi;
            }
        }

        public static void UpdatePiKey(IPiKeyContext context)
        {
            var state = GetPiKeyState(context);

            context.UpdatePiKey(state);
        }
    }
}
