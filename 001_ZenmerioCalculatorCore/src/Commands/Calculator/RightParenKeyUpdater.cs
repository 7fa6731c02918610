/*
 * Chooses which face the combined equals and right-paren key should show and passes it to the
 * context. It acts only when the context also implements IParenMatchingContext and has a non-null
 * expression store holding a non-null token list; otherwise it does nothing.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    public static class RightParenKeyUpdater
    {
        public static void UpdateRightParenKey(ICurrentExpressionContext context)
        {
            if (context is IParenMatchingContext)
            {
                var parenContext = (IParenMatchingContext) context;
                var tokensStore = context.GetCurrentExpression();
                if (tokensStore != null)
                {
                    var tokens = tokensStore.Value;
                    if (tokens != null)
                    {
                        var isEmpty = tokens.IsEmpty;
                        var hasUnmatchedOpenParen = tokens.HasUnmatchedOpenParen();

                        // Emptiness is checked before paren balance. An empty token list gives
                        // EqualsAlone. An unmatched open paren, as in "(2+3", gives
                        // RightParenAlone. A non-empty balanced expression such as "2+3" gives
                        // EqualsAndRightParen.
                        var rightParenKeyState =
                            (isEmpty
                                ? EqualsRightParenKeyState.EqualsAlone
                                : (hasUnmatchedOpenParen
                                    ? EqualsRightParenKeyState.RightParenAlone
                                    : EqualsRightParenKeyState.EqualsAndRightParen));

                        parenContext.UpdateEqualsRightParenKey(rightParenKeyState);
                    }
                }
            }
        }
    }
}
