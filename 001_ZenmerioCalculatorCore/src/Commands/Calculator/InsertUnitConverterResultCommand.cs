namespace Zenmerio.Calculator.Core.Commands.Calculator
{
    using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
    using Zenmerio.Calculator.Core.Expressions.TreeTokens;

    /// <summary>
    /// Puts the converter result into the expression as a single parenthesized group, which has no
    /// undo.
    /// </summary>
    public class InsertUnitConverterResultCommand : CommandBase<ICurrentExpressionContext>
    {
        public InsertUnitConverterResultCommand(TokenExpression group)
        {
            this.TokenExpression = group;
        }

        public TokenExpression TokenExpression { get; set; }

        protected override void Execute(ICurrentExpressionContext context, object data = null)
        {
            var expression = context.GetCurrentExpression().Value;

            // Inserting the result inside parens keeps nearby operators from binding into it.
            expression.InsertTokenAtCursorPosition(this.TokenExpression.CloneWithParens());

            context.GetCurrentExpression().Notify();
        }

        public override void UndoImplementation(ICurrentExpressionContext context, object data = null)
        {
        }
    }
}
