/*
 * Supplies an internal matrix edit element whose behaviour comes entirely from
 * GenericMatrixEditElement.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics.Matrix
{
    internal class MatrixEditElement : GenericMatrixEditElement
    {
        /// <summary>
        /// Passes parent, context and wrapped grid unchanged to the base constructor and does no
        /// setup of its own.
        /// </summary>
        public MatrixEditElement(IElement parent, ICurrentExpressionContext context, IExpressionUIState wrappedGrid)
            : base(parent, context, wrappedGrid)
        {
        }
    }
}
