/*
 * Turns a TokenExpression into a grid display state when it unwraps into rows and each row unwraps
 * into plain, non-list cells. Each cell becomes a text state through
 * ExpressionUIStateFactories.Text, with editing on only for the cell that holds the cursor. Any
 * other token gives null, so a caller such as the top-level factory can fall back to text.
 */
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;

using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class MatrixExpressionUIStateFactory
    : ExpressionUIStateFactory<ConcreteExpressionUIStateGrid>
    {
        public MatrixExpressionUIStateFactory()
        {
        }

        public override ConcreteExpressionUIStateGrid SpecificFromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
        {
            TokenExpression tokenExpression = token as TokenExpression;
            ConcreteExpressionUIStateGrid ret = null;

            if (tokenExpression != null)
            {
                TextExpressionUIStateFactory textFactory = ExpressionUIStateFactories.Text;
                bool listExpression = tokenExpression.IsListExpression();
                // For a list expression, the debug indent is raised here and lowered again after
                // the grid is built.
                if (listExpression)
                {
                    string asdf = tokenExpression.DisplayStringFoo;
                    CommonDebug.Indent();
                }
                IEnumerable<TokenExpression> rows = tokenExpression.UnwrappedFromList();
                int longestColumns = 0;
                bool fine = false;
                List<List<AbstractExpressionUIState>> cells = null;
                // A null or empty rows sequence leaves fine false and the result null.
                if (!rows.IsNullOrEmpty())
                {
                    fine = true;
                    bool firstRow = true;
                    cells = new List<List<AbstractExpressionUIState>>();
                    foreach (TokenExpression rowToken in rows)
                    {
                        List<AbstractExpressionUIState> row = new List<AbstractExpressionUIState>();
                        cells.Add(row);
                        List<TokenExpression> columns = rowToken.UnwrappedFromList().ToList();
                        if (firstRow)
                        {
                            longestColumns = columns.Count;
                        }
                        foreach (TokenExpression colToken in columns)
                        {
                            // GetCursorLogicalIndexOrMinus1 gives -1 when this cell has no cursor.
                            // For example, in a 2×2 grid with the cursor in the first cell of row
                            // two, only that cell is built with editing true and its own index;
                            // the other three get editing false and index 0.
                            int cursorLogicalIndex = colToken.GetCursorLogicalIndexOrMinus1();
                            bool containsCursor = cursorLogicalIndex != -1;
                            // A cell that is itself a list expression can't be shown as one text
                            // cell, so the whole token is rejected at once.
                            if (colToken.IsListExpression())
                            {
                                return null;
                            }

                            AbstractExpressionUIState colState = textFactory.SpecificFromToken(colToken, containsCursor,
                                cursorLogicalIndex == -1 ? 0 : cursorLogicalIndex);
                            if (colState == null)
                            {
                                fine = false;
                                break;
                            }
                            row.Add(colState);
                        }
                        // A null cell state stops both loops and leaves ret null.
                        if (!fine)
                        {
                            break;
                        }
                    }
                }

                if (fine)
                {
                    ret = new ConcreteExpressionUIStateGrid(cells);
                }

                if (listExpression)
                {
                    CommonDebug.Outdent();
                }
            }
            return ret;
        }
    }
}
