/*
 * Records the first token in the base class's pre-order walk for which the predicate returns true.
 * Later matches are ignored because the check runs only while no result is set.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Returns the first visited token that matches the search predicate.
    /// </summary>
    internal class FindTokenVisitor : DefaultTreeTokenVisitor
    {
        private ITreeToken _Result { get; set; }

        public ITreeToken GetResult()
        {
            return _Result;
        }

        public Func<ITreeToken, bool> SearchPredicate { get; set; }
        public FindTokenVisitor(Func<ITreeToken, bool> searchPredicate)
        {
            SearchPredicate = searchPredicate;
        }

        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            if (_Result == null)
            {
                // The walk itself continues after a match; only the predicate calls stop.
                if (SearchPredicate(visitedToken))
                {
                    _Result = visitedToken;
                }
            }

        }


    }
}
