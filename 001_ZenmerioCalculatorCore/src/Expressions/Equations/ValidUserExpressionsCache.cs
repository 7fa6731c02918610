using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions.Equations
{
    /// <summary>
    /// Remembers expressions already seen while caching is on, so a repeat can reuse its cached
    /// image. Lookup relies on UserExpression equality and hashing.
    /// </summary>
    public static class ValidUserExpressionsCache
    {
        static HashSet<UserExpression> KnownValidExpressions = new HashSet<UserExpression>();
        private static bool CachingEnabled { get; set; }

        /// <summary>
        /// Returns true if you should call ClearAllCaches() and trigger an invaidate handler, or
        /// false if you should just use the cached image.
        /// </summary>
        public static bool ShouldInvalidate(UserExpression equation)
        {
            // While caching is off, every call asks for invalidation and nothing is recorded.
            bool result = !CachingEnabled;
            if (result)
            {
                return result;
            }
            HashSet<UserExpression> known = KnownValidExpressions;
            bool containsEquation = known.Contains(equation);
            // The first sight of an expression records it and returns true. Later calls with an
            // equal expression return false.
            if (!containsEquation)
            {
                known.Add(equation);
            }
            result = !containsEquation;
            return result;
        }

        public static void DisableCaching()
        {
            CachingEnabled = false;
            // Clearing here means that turning caching back on starts with an empty set, so each
            // expression invalidates once again.
            KnownValidExpressions.Clear();
        }

        public static void EnableCaching()
        {
            CachingEnabled = true;
        }
    }
}
