using System.Linq;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Graphics.Expressions;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// Uses the wrapper's visitor on it, returning an HBox of UI states.
    /// </summary>
    /// <remarks>
    /// Currently for use as part of matrix multiplication; not ready for general use.
    /// </remarks>
    internal class RowExpressionUIStateWrapperFactory : ExpressionUIStateWrapperFactory
    {
        /// <summary>
        /// Applied to each item of the row; must be set before FromWrapper runs on a list or matrix
        /// product, or the loop throws.
        /// </summary>
        public ExpressionUIStateWrapperFactory InnerFactory { get; set; }

        public RowExpressionUIStateWrapperFactory(ExpressionUIStateWrapperFactory inner)
        {
            InnerFactory = inner;
        }

        /// <summary>
        /// Only a Times whose every argument is a matrix or vector qualifies; a single scalar
        /// argument makes the whole product fall back to null.
        /// </summary>
        private bool CanDisplayAsRow(FunctionWrapper func)
        {
            var ret = false;
            if (func.GetPayloadFunction() is Times)
            {
                if (func.GetPayloadArguments().All(x =>
                    x.GetWrapperType() == WrapperTypes.Matrix || x.GetWrapperType() == WrapperTypes.Vector))
                {
                    ret = true;
                }
            }

            return ret;
        }

        public override IExpressionUIState FromWrapper(IWrapper wrapper,IGetWindowModel window)
        {
            IExpressionUIState ret = null;
            if (wrapper != null)
            {
                // List wrappers take priority; the function check below runs only when the wrapper
                // is not a list.
                IEnumerable<IWrapper> ofInterest = wrapper.ToListWrapper();
                if (ofInterest == null)
                {
                    var func = wrapper.ToFunctionWrapper();
                    if(func != null && CanDisplayAsRow(func))
                    {
                        ofInterest = func.GetPayload().Arguments;
                    }
                }

                // Returns null for a null wrapper, for non-list non-product wrappers, and for
                // rejected products, so callers must handle null. An empty list still yields an
                // empty row.
                if (ofInterest != null)
                {
                    var states = new List<IExpressionUIState>();
                    foreach (var item in ofInterest)
                    {
                        IExpressionUIState inner = InnerFactory.FromWrapper(item,window);
                        states.Add(inner);
                    }

                    ret = new ExpressionUIStateList(states, ExpressionUIStateType.Row);
                }
            }
            
            return ret;
        }
    }
}
