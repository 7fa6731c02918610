/*
 * A factory that turns an adjustable number state into an AdjustableNumberElement under the given
 * parent. The context argument is not passed on, so the element is built from the parent and state
 * alone.
 */
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Collections;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class AdjustableNumberExpressionElementFactory : AbstractExpressionElementFactory<AdjustableNumberExpressionUIState, AdjustableNumberElement>
    {
        public override AdjustableNumberElement CreateExpressionContentElement(IElement parent, AdjustableNumberExpressionUIState state, ICurrentExpressionContext context)
        {
            return new AdjustableNumberElement(parent, state);
        }
    }
}
