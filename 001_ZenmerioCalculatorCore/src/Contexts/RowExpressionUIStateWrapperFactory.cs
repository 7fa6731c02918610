/*
 * Shows a list-like wrapper as a row. The list items, or else the arguments of a function
 * wrapper's payload, each go through InnerFactory and are gathered into an ExpressionUIStateList.
 */
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class RowExpressionUIStateWrapperFactory
    : ExpressionUIStateWrapperFactory
    {
        public RowExpressionUIStateWrapperFactory(ExpressionUIStateWrapperFactory inner)
        {
            InnerFactory = inner;
        }

        public ExpressionUIStateWrapperFactory InnerFactory { get; set; }

        public override AbstractExpressionUIState FromWrapper(IWrapper wrapper)
        {
            AbstractExpressionUIState ret = null;
            if (wrapper != null)
            {
                // If the wrapper is neither a list nor a function with a payload, list is null and
                // the result stays null.
                IEnumerable<IWrapper> list = wrapper.ToListWrapper() ?? wrapper.ToFunctionWrapper(WrapperConversionType.Default)?.GetPayload()?.Arguments;
                // Select is deferred, so InnerFactory runs when items is enumerated. A null from
                // InnerFactory becomes a null entry instead of rejecting the row.
                IEnumerable<AbstractExpressionUIState> items = list?.Select((w) => InnerFactory.FromWrapper(w));
                if (items != null)
                {
                    ret = new ExpressionUIStateList(items);
                }
            }
            return ret;
        }
    }
}
