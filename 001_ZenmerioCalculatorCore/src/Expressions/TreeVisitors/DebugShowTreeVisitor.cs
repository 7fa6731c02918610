using System.Text;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Writes a token tree for debugging, one token per line, each indented two spaces per level
    /// under its parent, with the token's type and display string.
    /// </summary>
    internal class DebugShowTreeVisitor : DefaultTreeTokenVisitor
    {
        private readonly StringBuilder _Result = new StringBuilder();

        private int _Depth;

        public string GetResult()
        {
            return _Result.ToString();
        }

        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            _Result.Append(' ', 2 * _Depth)
                .Append(visitedToken.GetType().Name)
                .Append(": ")
                .Append(visitedToken.GetDisplayString())
                .Append('\n');
        }

        protected override void VisitChildren(ITreeToken visitedToken)
        {
            _Depth++;
            base.VisitChildren(visitedToken);
            _Depth--;
        }
    }
}
