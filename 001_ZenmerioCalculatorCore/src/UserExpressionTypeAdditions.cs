/*
 * Describes which user expression types have two sides joined by a relation. Implicit functions
 * default to an equals token and inequalities to a less-than token, so IsTwoSided is true for
 * exactly the types whose DefaultRelationToken is not null.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core
{
public static class UserExpressionTypeAdditions {
    public static bool IsTwoSided(this UserExpressionType type) { return type == UserExpressionType.Implicit_Function || type == UserExpressionType.Inequality; }
    internal static ITreeToken? DefaultRelationToken(this UserExpressionType type) {
        switch(type) {
            case UserExpressionType.Implicit_Function:
                return CalculatorTokens.CreateEqualsToken();
            case UserExpressionType.Inequality:
                return CalculatorTokens.CreateLessThanToken();
            default:
                return null;
        }
    }
}
}
