/*
 * Shows a wrapper as a grid when it converts to a list whose matrix form has only plain cells, and
 * turns each cell into a text state. Any other wrapper gives null.
 */
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class GridExpressionUIStateWrapperFactory
    : ExpressionUIStateWrapperFactory
    {
        public GridExpressionUIStateWrapperFactory()
        {
        }

        public override AbstractExpressionUIState FromWrapper(IWrapper wrapper)
        {
            ConcreteExpressionUIStateGrid ret = null;
            // The null-conditional calls mean that a null wrapper, or one that doesn't convert to
            // a list or matrix, leaves outerGrid null and so gives a null result.
            IEnumerable<IEnumerable<IWrapper>> outerGrid = wrapper?.ToListWrapper()?.ToWrapperMatrix(true);
            bool fine = false;
            if (outerGrid != null)
            {
                fine = true;
                foreach (var row in outerGrid)
                {
                    foreach (var col in row)
                    {
                        if (col == null || col.IsListWrapper())
                        {
                            fine = false;
                            // This break leaves only the column loop, so later rows are still
                            // scanned. But fine is never set back to true, so one null or
                            // nested-list cell rejects the whole grid.
                            break;
                        }
                    }
                }
            }
            if (fine)
            {
                var innerFactory = ExpressionUIStateWrapperFactories.Text;
                IEnumerable<IEnumerable<AbstractExpressionUIState>> states
                    = outerGrid?.NestedApply((w) => innerFactory.FromWrapper(w), (s) => s == null);
                if(states != null)
                {
                    ret = new ConcreteExpressionUIStateGrid(states);
                }
            }

            return ret;
        }
    }
}
