/*
 * Counts visited tokens to find the one the cursor sits after. Each counted token uses up one
 * position of RemainingCursorLength, and a static token expression counts as one unit. The token
 * reached when one position remains becomes the result. Non-static expressions are entered rather
 * than counted.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Returns the accumulated tokens before/at the cursor
    /// </summary>
    internal class FindTokenBeforeCursorLogicalIndexVisitor : DefaultTreeTokenVisitor
    {
        public int RemainingCursorLength { get; set; }

        private ITreeToken _Result { get; set; }

        public FindTokenBeforeCursorLogicalIndexVisitor(int cursorLength)
        {
            RemainingCursorLength = cursorLength;
        }

        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            var remainingLength = RemainingCursorLength;
            if (remainingLength <= 0) // this is just a precaution
            {
                _Result = null;
            }
            else if (remainingLength == 1) // Found the cursor, return this
            {
                _Result = visitedToken;
            }

            // For example, starting at 3 the count reads 3, then 2, then 1, so the third counted
            // token is taken.
            RemainingCursorLength -= 1;
        }

        public override void Visit(TokenExpression visitedToken)
        {
            if (visitedToken.IsStatic)
            {
                DefaultVisit(visitedToken);
            }
            else
            {
                VisitChildren(visitedToken);
            }
        }

        protected override void VisitChildren(ITreeToken visitedToken)
        {
            foreach (var child in visitedToken.GetChildren())
            {
                child.Accept(this);
                if (_Result != null)
                {
                    // Stops at the first hit, because later tokens, seen with the count at zero or
                    // below, would reset the result to null.
                    return;
                }
            }
        }

        public ITreeToken GetResult()
        {
            return _Result;
        }
    }
}
