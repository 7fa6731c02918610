/*
 * Decides whether the e key shows its programming label or its normal e E label.
 * GetProgrammabilityState looks at the token left of the cursor when programmable keys are
 * enabled. GetEKeyState turns any state other than None into EPRG, and UpdateEKey pushes that
 * result to the context.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    internal static class EKeyUpdater
    {
        /// <summary>
        /// EPRG gives the programming text; EE and any other value give the e E text.
        /// </summary>
        public static string EKeyText(this EKeyState state)
        {
            switch (state)
            {
                case EKeyState.EPRG:
                    return EPrgText;
                case EKeyState.EE:
                default:
                    return EEText;
            }
        }

        public const string EPrgText = "e prg";
        public const string EEText = "e E";

        private static ITreeToken GetTokenToTheLeftOfCursor(IKeyProgrammingActionContext context, int nSkip = 0)
        {
            return context.GetCurrentExpression().Value.GetTokenToTheLeftOfCursor(nSkip);
        }

        private static IProgrammable GetProgrammableToken(IKeyProgrammingActionContext context)
        {
            ITreeToken tkn = GetTokenToTheLeftOfCursor(context);
            return tkn as IProgrammable;
        }

        /// <summary>
        /// Null when there is no token left of the cursor or when that token is not programmable.
        /// </summary>
        public static string GetStringForProgramming(IKeyProgrammingActionContext context)
        {
            return GetProgrammableToken(context)?.ProgrammingString;
        }

        /// <summary>
        /// Returns None unless programmable keys are enabled and the context supports key
        /// programming. With no token left of the cursor, the result is CanDeprogram only if some
        /// lookups exist; with a token, it is CanProgram if that token is programmable.
        /// </summary>
        public static ProgrammabilityType GetProgrammabilityState(ICurrentExpressionContext context)
        {
            ProgrammabilityType pt = ProgrammabilityType.None;
            if (context.GetProgrammableKeysEnabledViaWM())
            {
                if (context is IKeyProgrammingActionContext c)
                {
                    ITreeToken tkn = GetTokenToTheLeftOfCursor(c);
                    if (tkn == null)
                    {
                        if (!context.GetLookupsViaWM().IsEmpty)
                        {
                            pt = ProgrammabilityType.CanDeprogram;
                        }
                    }
                    else
                    {
                        if (tkn is IProgrammable)
                        {
                            pt = ProgrammabilityType.CanProgram;
                        }

                        // After an e E key press the token one further left is also checked; this
                        // can only raise the result to CanProgram and never lowers it.
                        if (c.LastKeypressWasInsertEulerE())
                        {
                            tkn = GetTokenToTheLeftOfCursor(c, 1);
                            if (tkn is IProgrammable)
                            {
                                pt = ProgrammabilityType.CanProgram;
                            }
                        }
                    }
                }
            }
            return pt;
        }

        public static EKeyState GetEKeyState(IKeyProgrammingActionContext context)
        {
            // Both CanProgram and CanDeprogram switch the key to EPRG.
            EKeyState state = EKeyState.EE;
            if (GetProgrammabilityState(context) != ProgrammabilityType.None)
            {
                state = EKeyState.EPRG;
            }

            return state;
        }

        public static void UpdateEKey(IKeyProgrammingActionContext context)
        {
            EKeyState state = GetEKeyState(context);
            context.UpdateEKey(state);
        }
    }
}
