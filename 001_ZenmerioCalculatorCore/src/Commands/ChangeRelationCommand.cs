/*
 * Edits the relation token of the current expression through a caller-supplied string transform.
 * If the expression has no relation token, a new one is inserted at the front. If it has one, its
 * text is rewritten, the cursor moves just past it, and the tokens to its right can optionally be
 * removed. The work happens only on a real execution, but a trial run still reports success. Undo
 * relies on a snapshot.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using System;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
    internal class ChangeRelationCommand : CommandBase<ICurrentExpressionContext>
    {
        /// <summary>
        /// Maps the current relation text to the new text. It receives null when the expression has
        /// no relation token, so it must accept null.
        /// </summary>
        public Func<string, string> ChangeRelationString { get; set; }

        /// <summary>
        /// When true, tokens after an existing relation are removed. It has no effect when a
        /// relation is newly inserted.
        /// </summary>
        public bool ClearRightSide { get; set; }

        public override bool DoExecute(ICurrentExpressionContext context, object data, bool really)
        {
            if (really)
            {
                var expressionStore = context.GetCurrentExpression();

                var expression = expressionStore.Value;

                // If the match is not a RelationToken, the cast yields null and the insertion
                // branch runs.
                var relationToken = expression.FindDescendant(t => t.TokenType.IsRelation()) as RelationToken;

                if (relationToken == null)
                {
                    // The new relation goes to index 0, and this branch leaves the cursor
                    // unchanged.
                    expression.Insert(0, new RelationToken(ChangeRelationString(null)));
                }
                else
                {
                    var relationString = relationToken.Text;
                    relationToken.Text = ChangeRelationString(relationString);

                    var index = expression.IndexOf(relationToken);

                    // Puts the cursor right after the relation. For example, a relation at index 2
                    // gives cursor logical index 3.
                    expression.SetCursorLogicalIndex(index + 1);

                    if (ClearRightSide)
                    {
                        // Keeps removing at index + 1 until only the tokens up to the relation
                        // remain. For example, with count 6 and the relation at 2, three removals
                        // at index 3 leave count 3.
                        while(expression.Count> index + 1)
                        {
                            expression.RemoveAt(index + 1);
                        }
                    }
                }

                // Runs in both branches, so observers see the inserted or rewritten relation.
                expressionStore.Notify();
            }

            // Reports true even when really is false, so a trial run always succeeds.
            return true;
        }

        public ChangeRelationCommand(Func<string, string> changeRelationString, bool clearRightSide)
        {
            this.ChangeRelationString = changeRelationString;
            this.ClearRightSide = clearRightSide;
        }

        public override UndoHandling GetUndoHandling(IActionContext target)
        {
            return UndoHandlings.Snapshot;
        }
    }
}
