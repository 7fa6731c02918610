using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Maths;
using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.Commands
{
    /// <summary>
    /// Moves the cursor within an expression; a legality tester decides which cursor indices may be
    /// used.
    /// </summary>
    public abstract class TokenExpressionCursorMover
    {
        /// <summary>
        /// Moves cursor to the location of the start of the desired motion if it is impeded.
        /// E.g., if the cursor starts far left from the field it will move it to the left
        /// side of the field.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="legalityTester"></param>
        public abstract void MoveCursorToLegalPosition(
            TokenExpression expression
            , Func<TokenExpression, int, bool> legalityTester);

        public abstract bool MoveCursor(TokenExpression expression, bool really,
            Func<TokenExpression, int, bool> legalityTester);
    }

    internal static class TokenExpressionCursorMoverAdditions
    {
        public static void MoveCursorToLegalPosition(this TokenExpressionCursorMover mover
            , TokenExpression expression
            , CursorIndexLegalityTester legalityTester)
        {
            Func<TokenExpression, int, bool> f = legalityTester.CursorIndexIsLegal;

            mover.MoveCursorToLegalPosition(expression, f);
        }

        public static bool MoveCursor(this TokenExpressionCursorMover mover,
            TokenExpression expression
            , bool really, CursorIndexLegalityTester tester)
        {
            Func<TokenExpression, int, bool> f = tester.CursorIndexIsLegal;

            return mover.MoveCursor(expression, really, f);
        }

        public static bool MoveCursor(this TokenExpressionCursorMover mover
            , IGetCurrentExpression getExpressionStore
            , bool really
            , CursorIndexLegalityTester tester
            , bool notify)
        {
            var expressionStore = getExpressionStore.GetCurrentExpression();

            var expression = expressionStore.Value;

            var changed = mover.MoveCursor(expression, really, tester);

            // The store is notified only for a real move that changed something, and only when the
            // caller asks for it.
            if (changed && really && notify)
            {
                expressionStore.Notify();
            }

            return changed;
        }
    }

    internal class TokenExpressionCursorMoverDelta : TokenExpressionCursorMover
    {
        private int Delta { get; set; }

        public TokenExpressionCursorMoverDelta(int delta)
        {
            this.Delta = delta;
        }

        public override void MoveCursorToLegalPosition(
            TokenExpression expression,
            Func<TokenExpression,int,bool> legalityTester)
        {
            // Steps by Delta until a legal index is found; if it reaches either end first, it
            // restarts from the original index and steps the other way.
            var cursorIndex = expression.GetCursorLogicalIndex();
            var originalIndex = cursorIndex;
            var delta = this.Delta;

            var length = expression.GetCursorLength();
            var legal = legalityTester(expression, cursorIndex);

            while (!legal)
            {
                // Index 0 and the length both count as ends, so a cursor sitting at either end
                // goes straight to the backward search.
                if(cursorIndex > 0 && cursorIndex < length)
                {
                    cursorIndex += delta;
                    legal = legalityTester(expression, cursorIndex);
                }
                else
                {
                    // we couldn't find anything going forwards, so let's try backwards

                    cursorIndex = originalIndex;

                    // The backward loop can leave the index one step past 0 or the length when it
                    // gives up, and that index is still handed to the tester.
                    while(!legal && cursorIndex >= 0 && cursorIndex <= length)
                    {
                        cursorIndex -= delta;
                        legal = legalityTester(expression, cursorIndex);
                    }

                    break;
                }
            }

            if (legal)
            {
                expression.SetCursorLogicalIndex(cursorIndex);
            }
            else
            {
                // Reached when the tester rules out every index tried in both directions; the
                // cursor is then left where it was.
                CommonDebug.BreakPoint("No legal index found!");

                // something is wrong with the legalityTester ... it is ruling out every location
            }
        }

        public override bool MoveCursor(TokenExpression expression, bool really,
            Func<TokenExpression, int ,bool> legalityTester)
        {
            // Keeps stepping by Delta until the tester accepts an index; at an end the index is
            // clamped to 0 or the length and one last test decides.
            var current = expression.GetCursorLogicalIndex();

            var cursorIndex = current;

            var delta = this.Delta;

            var length = expression.GetCursorLength();

            var legal = false;

            var cont = true;
            while (cont && !legal)
            {
                cursorIndex += delta;

                if (cursorIndex < 0 || cursorIndex > length)
                {
                    // With Delta 1 and length 4, stepping from 4 gives 5, which clamps back to 4
                    // and stops the search.
                    cursorIndex = cursorIndex.RestrictToRange(0, length, false);
                    cont = false;
                }

                legal = legalityTester(expression, cursorIndex);
            }

            // The cursor is set only when really is true, so a dry run reports whether a move is
            // possible without making it.
            if (legal && really && cursorIndex != current)
            {
                expression.SetCursorLogicalIndex(cursorIndex);
            }

            // True only when a legal index differs from the start, so a move clamped back to the
            // same place counts as no move.
            return legal && !(cursorIndex == current);
        }
    }

    /// <summary>
    /// Moves the cursor vertically within a grid by changing the entry of the
    /// cursor index path that lies three places from its end.
    /// The index never goes below 0.
    /// </summary>
    internal class TokenExpressionCursorMoverGridVerticalDelta : TokenExpressionCursorMover
    {
        public int VerticalDelta { get; set; }

        public TokenExpressionCursorMoverGridVerticalDelta(int verticalDelta)
        {
            this.VerticalDelta = verticalDelta;
        }


        /// <summary>
        /// For vertical moves the legal-position fallback is the same as for a left move.
        /// </summary>
        public override void MoveCursorToLegalPosition(TokenExpression expression
            , Func<TokenExpression
            , int,bool> legalityTester)
        {
            TokenExpressionCursorMovers.Left.MoveCursorToLegalPosition(expression, legalityTester);
        }

        public override bool MoveCursor(TokenExpression expression, bool really,
            Func<TokenExpression, int, bool> legalityTester)
        {
            var verticalDelta = VerticalDelta;

            var originalPath = expression.GetCursorIndexPath();

            var originalLength = originalPath.Count;

            var cursorSet = false;

            // a 2d grid has 'index' 0
            // a 2d grid inside a 2d grid has a path of [0,0,0]
            // a 2d grid inside a 2d grid inside a 2d grid has a path of [0,0,0,0,0]

            if(originalLength >= 3)
            {
                // Using the example paths above, in [r,c,i] the row entry is r; a path shorter
                // than three entries is not in a grid and leaves the cursor where it is.
                var verticalIndex = originalLength - 3;

                var original = originalPath[verticalIndex];
                var updated = original + verticalDelta;

                if(updated < 0)
                {
                    // we can't go higher than up top
                    updated = 0;
                }

                // Only the lower bound is clamped here; a row below the last is left for
                // SetCursorIndexPath to accept or refuse.
                originalPath[verticalIndex] = updated;


                var setHandling = CursorIndexPathSetHandlings.Default;

                cursorSet = expression.SetCursorIndexPath(really, setHandling, originalPath);
            }

            return cursorSet;
        }
    }
}
