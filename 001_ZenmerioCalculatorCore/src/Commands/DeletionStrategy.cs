/*
 * Supplies interchangeable deletion behaviours for the current expression, exposed as shared
 * instances through DeletionStrategies. The default removes the token at the cursor and notifies
 * the store. The relation-preserving variant moves the cursor left when the token to its left is a
 * relation, so this path never deletes a relation. The list editor variant inspects the deepest
 * editing part of the display. At the start of a text field it runs the move-cursor-or-field-left
 * commands; otherwise it falls back to the default deletion.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Graphics.Expressions;
using TextExpressionUIState = Zenmerio.Common.Graphics.Expressions.TextExpressionUIState;

namespace Zenmerio.Calculator.Core.Commands
{
    internal class DefaultDeletionStrategy : DeletionStrategy
    {
        public override void Execute(ICurrentExpressionContext context, object data)
        {
            var expressionStore = context.GetCurrentExpression();

            var expression = expressionStore.Value;

            expression.RemoveTokenAtCursorPosition();

            expressionStore.Notify();
        }
    }

    internal class DeletionStrategies
    {
        public DeletionStrategies()
        {
        }


        public static DeletionStrategy Default { get; } = new DefaultDeletionStrategy();

        public static DeletionStrategy Relation { get; } = new RelationPreservingDeletionStrategy();

        public static DeletionStrategy ListEditor { get; } = new ListEditorDeletionStrategy();
    }

    public abstract class DeletionStrategy : CurrentExpressionContextStrategy
    {
        protected DeletionStrategy()
        {
        }
    }



    internal class ListEditorDeletionStrategy : DeletionStrategy
    {
        public override void Execute(ICurrentExpressionContext context, object data)
        {
            var store = context.GetCurrentExpression();

            var display = store.GetDisplay();

            var deep = display.GetDeepestEditingDescendant();

            // If the deepest editing descendant is not a text state, nothing happens and the store
            // is not notified.
            if (deep is TextExpressionUIState text)
            {
                if (text.CursorIndex == 0)
                {
                    // With the cursor at index 0 there is nothing to its left in this field, so
                    // control moves left instead of deleting.
                    var commands = CommandEnumerables.MoveCursorOrFieldLeft();

                    commands.ExecuteAndUpdate(context, data);
                }
                else
                {
                    // Delegates to the shared default instance, which notifies the store itself.
                    var del = DeletionStrategies.Default;

                    del.Execute(context, data);
                }
            }
        }
    }

    internal class RelationPreservingDeletionStrategy : DeletionStrategy
    {
        public override void Execute(ICurrentExpressionContext context, object data)
        {
            var expressionStore = context.GetCurrentExpression();

            var expression = expressionStore.Value;

            var leftToken = expression.GetTokenToTheLeftOfCursor();

            if (leftToken != null && leftToken.TokenType.IsRelation())
            {
                // Steps past the relation instead of removing it.
                expression.MoveLeft(true);
            }
            else
            {
                expression.RemoveTokenAtCursorPosition();
            }

            // Notifies in both branches, including when only the cursor moved.
            expressionStore.Notify();

        }
    }
}
