/*
 * Moves the focus to the field left or right of the current one by delegating to the context,
 * without first trying to move the cursor inside an expression.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using System;

namespace Zenmerio.Calculator.Core.Commands
{
    public class MoveFieldCommand : CommandBase<IMoveFieldHorizontallyContext>
    {
        public MoveFieldCommand(HorizontalDirection direction)
        {
            Direction = direction;
        }

        public HorizontalDirection Direction { get; set; }

        /// <summary>
        /// The data argument is not used; only Direction decides the move.
        /// </summary>
        protected override void Execute(IMoveFieldHorizontallyContext context, object data = null)
        {
            // Any Direction other than Left or Right leaves the fields unchanged.
            switch (Direction)
            {
                case (HorizontalDirection.Left):
                    context.MoveFieldLeft();
                    break;
                case (HorizontalDirection.Right):
                    context.MoveFieldRight();
                    break;
            }


        }

        public override void UndoImplementation(IMoveFieldHorizontallyContext context, object data = null)
        {
            throw new NotImplementedException();
        }
    }
}
