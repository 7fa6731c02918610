/*
 * A tree visitor that counts how many cursor positions a token tree spans. Ordinary tokens count
 * one each. A static TokenExpression also counts as one, while a non-static one is passed on to
 * its children instead.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    internal class CursorLengthVisitor : DefaultTreeTokenVisitor
    {
        /// <summary>
        /// This total is never reset, so it adds up every visit made with this instance.
        /// </summary>
        private int _Result;

        public CursorLengthVisitor()
        {
            
        }

        public int Result
        {
            get
            {
                return _Result;
            }
        }

        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            _Result += 1;
        }

        public override void Visit(TokenExpression visitedToken)
        {
            var visitAsStatic = visitedToken.IsStatic;

            if (visitAsStatic)
            {
                DefaultVisit(visitedToken);
            }
            else
            {
                VisitChildren(visitedToken);
            }
        }
    }
}
