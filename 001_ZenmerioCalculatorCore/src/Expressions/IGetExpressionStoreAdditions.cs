/*
 * Adds an extension on IGetExpressionStore that fetches the store and asks it for one
 * UserExpressionType's equation lists, always passing false.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Expressions
{
    internal static class IGetExpressionStoreAdditions
    {
        public static List<List<UserEquation>> UserEquationListListForType(this IGetExpressionStore getStore, UserExpressionType type)
        {
            return getStore.GetExpressionStore().UserEquationListListForType(type, false);
        }
    }
}
