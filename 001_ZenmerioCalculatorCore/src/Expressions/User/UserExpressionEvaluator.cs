/*
 * Decides whether a user expression needs invalidating. With caching off, ShouldInvalidate always
 * returns true. With caching on, only the first call for each expression returns true, and that
 * call records the expression in a static set. DisableCaching empties the set and EnableCaching
 * does not, so after a disable and re-enable every expression is invalidated once again.
 */
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.User
{
    static class UserExpressionEvaluator
    {
        static bool CachingEnabled { get; set; }

        public static bool ShouldInvalidate(UserExpression equation)
        {
            bool result;
            if (!CachingEnabled)
            {
                result = true;
            }
            else
            {
                result = !KnownValidExpressions.Contains(equation);
                if (result)
                {
                    KnownValidExpressions.Add(equation);
                }
            }
            return result;
        }

        static HashSet<UserExpression> KnownValidExpressions = new HashSet<UserExpression>();

        public static void DisableCaching()
        {
            CachingEnabled = false;
            KnownValidExpressions.Clear();
        }

        public static void EnableCaching()
        {
            CachingEnabled = true;
        }
    }
}
