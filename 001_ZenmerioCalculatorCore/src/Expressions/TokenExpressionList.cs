/*
 * Converts list-shaped TokenExpression values into flat lists and rectangular matrices of
 * TokenExpression, and builds filled lists and identity matrices from calculator constants.
 * TokenExpressionEnumerableFactory.UnwrappedFromList does the unwrapping, and a null from it marks
 * input that is not a list; that null is passed up to the caller. The matrix builder calls the
 * list builder once per row, so each row must itself unwrap as a list. The file also holds
 * strategies for padding a leading or trailing relation token with a zero, and a small holder for
 * one string.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions
{
    internal class TokenExpressionList : MyList<TokenExpression>
    {
        public TokenExpressionList() : base()
        {
        }

        /// <summary>
        /// Returns null when the expression does not unwrap as a list, and otherwise a new list
        /// holding the unwrapped items in enumeration order. An empty enumeration gives an empty,
        /// non-null list.
        /// </summary>
        public static TokenExpressionList FromListTokenExpression(TokenExpression expression)
        {
            TokenExpressionList retVal;
            IEnumerable<TokenExpression> un = TokenExpressionEnumerableFactory.UnwrappedFromList(expression);
            if (un == null)
            {
                retVal = null;
            } else
            {
                retVal = new TokenExpressionList();
                foreach (TokenExpression te in un)
                {
                    retVal.Add(te);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Every entry wraps the same constant: ONE when zeroZero is true and ZERO otherwise, so
        /// Zero(3, false) gives three ZERO entries. A length of zero or less gives an empty list.
        /// </summary>
        public static TokenExpressionList Zero(int length, bool zeroZero)
        {
            ConstantExpression val0 = zeroZero ? CalculatorConstantExpressions.ONE : CalculatorConstantExpressions.ZERO;
            TokenExpressionList retVal = new TokenExpressionList();
            for (int i = 0; i < length; i++)
            {
                retVal.Add(new TokenExpression(val0));
            }
            return retVal;
        }

        /// <summary>
        /// Resets the state of this parse tree.
        /// </summary>
        public void ClearAll()
        {
            foreach (TokenExpression expression in this)
            {
                expression.Clear();
            }
        }
    }

    internal class TokenExpressionMatrix : MyList<TokenExpressionList>
    {
        public int NRows
        {
            get
            {
                return this.Count;
            }
        }

        /// <summary>
        /// Takes the width from the first row only and is 0 for a matrix with no rows;
        /// FromTokenExpression is what keeps all rows the same width.
        /// </summary>
        public int NColumns
        {
            get
            {
                int retVal = 0;
                if (this.NRows > 0)
                {
                    retVal = this[0].Count;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Resets the state of this parse tree.
        /// </summary>
        public void ClearAll()
        {
            foreach (var list in this)
            {
                list.ClearAll();
            }
        }

        public TokenExpressionMatrix() : base()
        {
        }

        /// <summary>
        /// Returns null if the input is not a list, if any row is not a list, or if a row's length
        /// differs from the first row's. For rows of 2, 2 and 3 items, the third row sets the
        /// result to null and stops the loop. An empty outer list gives an empty matrix, not null.
        /// </summary>
        public static TokenExpressionMatrix FromTokenExpression(TokenExpression matrix)
        {
            TokenExpressionMatrix retVal = null;
            IEnumerable<TokenExpression> un = TokenExpressionEnumerableFactory.UnwrappedFromList(matrix);
            if (un != null)
            {
                retVal = new TokenExpressionMatrix();
                if (!un.IsEmptyEnumerable())
                {
                    int? size = null;
                    foreach (TokenExpression um in un)
                    {
                        TokenExpressionList v = TokenExpressionList.FromListTokenExpression(um);
                        if (v == null)
                        {
                            retVal = null;
                            break;
                        }
                        retVal.Add(v);
                        if (size == null)
                        {
                            size = v.Count;
                        } else if (size != v.Count)
                        {
                            retVal = null;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds the identity as a TokenExpression first and then converts it, so the result is
        /// null whenever FromTokenExpression rejects what TokenExpressions.IdentityMatrix returns.
        /// </summary>
        public static TokenExpressionMatrix IdentityMatrix(int size, bool zeroZero)
        {
            TokenExpression identity = TokenExpressions.IdentityMatrix(size, zeroZero);
            return TokenExpressionMatrix.FromTokenExpression(identity);
        }
    }

    /// <summary>
    /// Strategy applied to an expression whose first or last token may be a relation token with
    /// nothing on that side.
    /// </summary>
    internal abstract class OneSidedRelationHandling
    {
        public abstract TokenExpression HandleOneSidedRelations(TokenExpression inputExpression);
    }

    internal class OneSidedRelationHandlingNone : OneSidedRelationHandling
    {
        public override TokenExpression HandleOneSidedRelations(TokenExpression inputExpression)
        {
            return inputExpression;
        }
    }

    internal static class OneSidedRelationHandlings
    {
        /// <summary>
        /// Shared single instances; neither strategy has fields, so one instance each serves every
        /// caller.
        /// </summary>
        public static OneSidedRelationHandling Zero { get; } = new OneSidedRelationHandlingZero();
        public static OneSidedRelationHandling None { get; } = new OneSidedRelationHandlingNone();
    }

    internal class OneSidedRelationHandlingZero : OneSidedRelationHandling
    {
        public override TokenExpression HandleOneSidedRelations(TokenExpression inputExpression)
        {
            TokenExpression retVal = inputExpression;
            // Null or empty input is returned as it is.
            if ((!inputExpression.IsNull()) && (inputExpression.Count > 0))
            {
                ITreeToken beginningToken = inputExpression[0];
                ITreeToken endToken = inputExpression.Last;
                // Both ends are tested on the original tokens, so a one-token expression holding
                // only a relation token R gets a zero on each side: [R] becomes [0, R, 0].
                if (beginningToken.IsRelationToken())
                {
                    // Inserts go into the result of CloneTokenExpression rather than into
                    // inputExpression itself. The second clone starts from the already padded
                    // result, so a leading pad is kept when a trailing one is added.
                    retVal = retVal.CloneTokenExpression();
                    retVal.Insert(0, CalculatorTokens.CreateZeroToken());
                }
                if (endToken.IsRelationToken())
                {
                    retVal = retVal.CloneTokenExpression();
                    retVal.Insert(retVal.Count, CalculatorTokens.CreateZeroToken());
                }
            }
            return retVal;
        }
    }

    internal class ManualFileParserToken
    {
        public string Content { get; set; }
            
        public ManualFileParserToken(string content)
        {
            this.Content = content;
        }
    }
}
