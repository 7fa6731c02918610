/*
 * Moves the cursor one step left or right within the current expression, and only when that move
 * fails does it move to the neighbouring field instead. It reports success in every case, whether
 * or not anything moved, and registers no undo step.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using System;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core.Commands
{
    public class MoveCursorOrFieldCommand : CommandBase<IMoveFieldHorizontallyCurrentExpressionContext>
    {
        public MoveCursorOrFieldCommand(HorizontalDirection direction)
        {
            Direction = direction;
        }

        public HorizontalDirection Direction { get; set; }

        public override bool DoExecute(IMoveFieldHorizontallyCurrentExpressionContext context, object data, bool really)
        {
            // A run that is not real returns success without touching the expression or the
            // fields.
            if (!really)
            {
                return true;
            }
            var direction = Direction;
            var moveSuccess = false;

            var exp = context.GetCurrentExpression().Value;

            // Each move method's bool result decides which branch runs next: true keeps the move
            // inside the expression, false hands it to the field switch below.
            switch (direction)
            {
                case (HorizontalDirection.Left):
                    moveSuccess = exp.MoveLeft(true);
                    break;
                case (HorizontalDirection.Right):
                    moveSuccess = exp.MoveRight(true);
                    break;

            }

            // Only a cursor move inside the expression notifies the current expression's
            // listeners; field moves are left to the context.
            if (moveSuccess)
            {
                context.GetCurrentExpression().Notify();
            }
            else
            {
                // Any Direction other than Left or Right passes through both switches and changes
                // nothing.
                switch (direction)
                {
                    case (HorizontalDirection.Left):
                        context.MoveFieldLeft();
                        break;
                    case (HorizontalDirection.Right):
                        context.MoveFieldRight();
                        break;
                }
            }
            return true;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            // Neither cursor nor field moves are recorded for undo.
            return UndoHandlings.None;
        }
    }
}
