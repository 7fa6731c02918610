/*
 * Turns calculator tree tokens into expression UI states that are drawn on screen. The generic
 * base passes the untyped FromToken call to a typed SpecificFromToken. The grid factory unwraps a
 * token into rows and each row into entries, and builds each entry with the shared text factory.
 * Each entry then goes through the PrepEntry hook and each finished row through the PrepList hook.
 * Subclasses set those hooks to leave cells as they are, to turn integer cells into adjustable
 * numbers, or to lay rows out as equations over named variables, and the matrix factory wraps
 * whatever a plain grid factory builds.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Zenmerio.Common.IEnumerableAdditions;
using static Zenmerio.Common.ObjectExtensionMethods;
using static Zenmerio.Calculator.Core.Expressions.TextExpressionUIStates;

namespace Zenmerio.Calculator.Core.Expressions
    {
    public abstract partial class ExpressionUIStateFactory<TOutput> : ExpressionUIStateFactory
        where TOutput : class, IExpressionUIState
        {
        public override IExpressionUIState FromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, IExpressionUIState recycleMe = null)
            {
            // The `as TOutput` cast turns a recycle candidate of any other state type into null,
            // so the typed factory then builds a fresh state instead of reusing it.
            return SpecificFromToken(token, window, editing, cursorLogicalIndexOverride, recycleMe as TOutput);
            }

        public abstract TOutput SpecificFromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, TOutput recycleMe = null);
        }
    public abstract partial class AbstractGridExpressionUIStateFactory : ExpressionUIStateFactory<ConcreteExpressionUIStateGrid>
        {
        /// <summary>
        /// Returns null in three cases: when the token is not a TokenExpression or has no rows,
        /// when any cell is itself a list expression, or when PrepEntry returns null for any cell;
        /// otherwise it returns one prepared row per source row.
        /// </summary>
        public override ConcreteExpressionUIStateGrid SpecificFromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, ConcreteExpressionUIStateGrid recycleMe = null)
            {
            var expression = token as TokenExpression;
            ConcreteExpressionUIStateGrid result = null;
            if (expression != null)
                {
                var factory = ExpressionUIStateFactories.Text;
                var rows = expression.UnwrappedFromList ();
                var success = false;
                List<List<IExpressionUIState>> resultRows = null;
                // Null or empty rows leave success false, so the result stays null rather than an
                // empty grid.
                var rowsNonEmpty = !rows.IsNullOrEmpty();
                if (rowsNonEmpty)
                    {
                    success = true;
                    resultRows = new List<List<IExpressionUIState>>();
                    foreach (var entry in rows)
                        {
                        // Counts cells within the current row and restarts at 0 for every row, so
                        // PrepEntry sees the column position: the first cell gets 0, the second
                        // gets 1.
                        var columnIndex = 0;
                        var rowStates = new List<IExpressionUIState>();
                        var rawList = entry.UnwrappedFromList().ToList ();
						foreach (var t in rawList)
                            {
                            // -1 means the cell does not hold the cursor; isCursor then becomes
                            // the editing flag handed to the text factory.
                            int cursorLogicalIndex = t.GetCursorLogicalIndexOrMinus1();
                            bool isCursor = cursorLogicalIndex != -1;
                            // A nested list inside a cell abandons the whole grid at once,
                            // discarding rows already built.
                            if (t.IsListExpression())
                                {
                                return null;
                                }
                            // Cells without the cursor get 0 as the cursor override instead of -1.
                            var state = factory.SpecificFromToken(t, window, isCursor, cursorLogicalIndex == -1 ? 0 : cursorLogicalIndex);
                            var prepStatedEntry = PrepEntry (state, columnIndex);
                            columnIndex++;
                            // The inner break stops this row, and the success check after the loop
                            // stops all the remaining rows, so the result stays null.
                            if (prepStatedEntry == null)
                                {
                                success = false;
                                break;
                                }
                            rowStates.Add(prepStatedEntry);
                            }
                        if (!success)
                            {
                            break;
                            }
                        // PrepList only ever receives a complete row whose cells have all been
                        // prepared.
                        var rowStatesPrepped = PrepList(rowStates);
                        resultRows.Add(rowStatesPrepped);
                        }
                    if (success)
                        {
                        result = new ConcreteExpressionUIStateGrid(resultRows);
                        }
                    }
                }
            return result;
            }

        public abstract List<IExpressionUIState> PrepList(List<IExpressionUIState> rawList);

        public abstract IExpressionUIState PrepEntry(IExpressionUIState entry, int columnIndex);
        }

    public partial class AdjustableGridExpressionUIStateFactory : GridExpressionUIStateFactory
        {
        public AdjustableGridExpressionUIStateFactory (Action notify)
            : base()
            {
            this.Notify = notify;
            }

        /// <summary>
        /// Handed to every adjustable number state that PrepEntry creates.
        /// </summary>
        public Action Notify { get; set; }

        public override IExpressionUIState PrepEntry(IExpressionUIState entry, int columnIndex)
            {
            var finalEntry = entry;
            var entryText = entry as TextExpressionUIState;
            if (entryText != null)
                {
                // Int32.MinValue is the fallback passed to TryParse and counts as 'not a number';
                // any other result replaces the text cell.
                var asNumber = entryText.GetText().TryParse(Int32.MinValue);
                if (asNumber != Int32.MinValue)
                    {
                    var notify = this.Notify;
                    // The state holds five times the cell value and the converter divides by 5.0,
                    // so a cell reading "3" is stored as 15 and maps back to 3.0.
                    finalEntry = new AdjustableNumberExpressionUIState(asNumber * 5, x => x / 5.0, notify);
                    }
                }
            return finalEntry;
            }
        }


    /// <summary>
    /// Both hooks pass their input through unchanged, so the grid holds the plain text states from
    /// the text factory.
    /// </summary>
    public class GridExpressionUIStateFactory : AbstractGridExpressionUIStateFactory
        {
        public override List<IExpressionUIState> PrepList(List<IExpressionUIState> rawList)
            {
            return rawList;
            }

        public override IExpressionUIState PrepEntry(IExpressionUIState entry, int columnIndex)
            {
            return entry;
            }
        }

    public partial class MatrixExpressionUIStateFactory : ExpressionUIStateFactory<MatrixExpressionUIState>
        {
        public MatrixExpressionUIStateFactory (GridExpressionUIStateFactory inner)
            {
            InnerFactory = inner;
            }

        /// <summary>
        /// Called without a recycle candidate, so each call builds a new grid.
        /// </summary>
        public GridExpressionUIStateFactory InnerFactory { get; set; }

        /// <summary>
        /// A null grid gives a null result. When recycleMe is supplied, it takes the new grid and is
        /// returned in place of a new state.
        /// </summary>
        public override MatrixExpressionUIState SpecificFromToken (ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = default(int?), MatrixExpressionUIState recycleMe = null)
            {
            var grid = InnerFactory.SpecificFromToken(token, window, editing, cursorLogicalIndexOverride);
            // A recycled state is returned as the same object, and the next line gives it the new
            // grid.
            MatrixExpressionUIState result = grid == null ? null : recycleMe == null ? new MatrixExpressionUIState(grid) : recycleMe;
            if (grid != null && recycleMe != null) recycleMe.ContentState = grid;
            return result;
            }
        }

    internal partial class SystemOfEquationsExpressionUIStateFactory : AbstractGridExpressionUIStateFactory
        {
        /// <summary>
        /// Shifts a one-character string by delta character codes, so "x" with -2 gives "v";
        /// strings of any other length come back unchanged.
        /// </summary>
        static string AlphabeticalDelta(string str, int delta)
            {
            string result = str;
            if (str.Length == 1)
                {
                result = ((char)(str[0] + delta)).ToString();
                }
            return result;
            }

        /// <summary>
        /// Up to three names start at "x", so 2 gives x and y; for more than three the start moves
        /// back so the run ends at "z", so 5 gives v, w, x, y, z. A count of 0 or less gives an
        /// empty list.
        /// </summary>
        public static List<string> TypicalVariableNames(int nVariables)
            {
            var result = new List<string>();
            var thisStr = "x";
            if (nVariables > 3)
                {
                thisStr = AlphabeticalDelta(thisStr, 3 - nVariables);
                }
            for (int i = 0;
                i < nVariables;
                i++)
                {
                result.Add(thisStr);
                thisStr = AlphabeticalDelta(thisStr, 1);
                }
            return result;
            }

        public override List<IExpressionUIState> PrepList(List<IExpressionUIState> rawList)
            {
            // InsertEqualsSign works on the row in place, and the same list object is returned.
            ExpressionUIStateFunctions.InsertEqualsSign(rawList);
            return rawList;
            }

        public override IExpressionUIState PrepEntry(IExpressionUIState entry, int columnIndex)
            {
            // The property is read on every call, so replacing VariableNames changes the names
            // used for cells prepared afterwards.
            var variableNames = VariableNames;
            return ExpressionUIStateFunctions.PrepSystemOfEquationsListEntry(entry, columnIndex, variableNames);
            }

        public SystemOfEquationsExpressionUIStateFactory(List<string> variableNames)
            {
            VariableNames = variableNames;
            }

        public List<string> VariableNames { get; set; }

        }

    public class TextExpressionUIStateFactory : ExpressionUIStateFactory<TextExpressionUIState>
        {
        /// <summary>
        /// The display string comes from any token type, but a cursor position is computed only for
        /// a TokenExpression; all other tokens get 0.
        /// </summary>
        public override TextExpressionUIState SpecificFromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = default(int?), TextExpressionUIState recycleMe = null)
            {
            TokenExpression expToken = token as TokenExpression;
            var str = token.GetDisplayString(window);
            var cursorLocation = expToken == null
              ? 0
              : expToken.CursorDisplayIndex(window, cursorLogicalIndexOverride);
            var result = Create(str, cursorLocation, editing, recycleMe);
            return result;
            }

        /// <summary>
        /// Empty text with the cursor at 0.
        /// </summary>
        public static TextExpressionUIState CreateEmpty(bool editing)
            {
            return Create(string.Empty, 0, editing);
            }

        /// <summary>
        /// Every read builds a new non-editing state with the cursor at 0.
        /// </summary>
        public static TextExpressionUIState NoExpressionError
            {
            get
                {
                return Create("Old data? If a regular event, please report", 0, false);
                }
            }
        }
    }
