/*
 * Base visitor for tree tokens in which every Visit overload ends in the single DefaultVisit hook,
 * which does nothing here. Lists and token expressions also recurse into their children after
 * DefaultVisit, while variable, digit, text and function tokens are leaves. String and
 * significant-figure double wrappers route through VisitWrapper, so a subclass can treat both
 * alike by overriding that one method.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Does nothing (but still will visit children trees)
    /// </summary>
    internal abstract class DefaultTreeTokenVisitor : ITreeTokenVisitor
    {
        public virtual void VisitTokenAndChildren(ITreeToken visitedToken)
        {
            // The token itself is handled before its children, which gives a pre-order walk.
            DefaultVisit(visitedToken);
            VisitChildren(visitedToken);
        }

        public virtual void Visit(ListWrapper visitedToken)
        {
            VisitTokenAndChildren(visitedToken);
        }

        public virtual void Visit(TokenExpression visitedToken)
        {
            VisitTokenAndChildren(visitedToken);
        }

        public virtual void Visit(VariableToken visitedToken)
        {
            DefaultVisit(visitedToken);
        }

        public virtual void Visit(DigitToken visitedToken)
        {
            DefaultVisit(visitedToken);
        }

        public virtual void Visit(TreeTextToken visitedToken)
        {
            DefaultVisit(visitedToken);
        }

        public virtual void Visit(FunctionToken visitedToken)
        {
            DefaultVisit(visitedToken);
        }

        public virtual void Visit(StringWrapper visitedToken)
        {
            VisitWrapper(visitedToken);
        }

        public virtual void VisitWrapper(Wrapper visitedToken)
        {
            DefaultVisit(visitedToken);
        }

        public virtual void Visit(SigFigDoubleWrapper visitedToken)
        {
            VisitWrapper(visitedToken);
        }


        protected virtual void DefaultVisit(ITreeToken visitedToken)
        {

        }

        protected virtual void VisitChildren(ITreeToken visitedToken)
        {
            foreach (var child in visitedToken.GetChildren())
            {
                // Children dispatch back through Accept, so a subclass's overrides apply at every
                // depth.
                child.Accept(this);
            }
        }

    }
}
