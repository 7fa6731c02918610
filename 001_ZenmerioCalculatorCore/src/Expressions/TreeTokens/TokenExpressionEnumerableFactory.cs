using Zenmerio.Common.Debugging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// A class containing static methods for constructing <see cref="TokenExpression"/>.
    /// </summary>
    static class TokenExpressionEnumerableFactory
    {

        /// <summary>
        /// Constructs an enumerable consisting of a single <see cref="TokenExpression"/>.
        /// </summary>
        /// <returns>the required expression</returns>
        public static IEnumerable<TokenExpression> Singleton(TokenExpression expression)
        {
            var list = new List<TokenExpression> { expression };
            return list;
        }

        /// <summary>
        /// Constructs an enumerable consisting of <see cref="Complex"/> expressions with the specified components.
        /// </summary>
        /// <param name="entries">the components</param>
        /// <returns>the enumerable</returns>
        public static IEnumerable<TokenExpression> Vector(params Complex[] entries)
        {
            return entries.Select(z => TokenExpressions.Constant(z));
        }

        /// <summary>
        /// Constructs an enumerable consisting of <see cref="Complex"/> expressions with the specified components.
        /// </summary>
        /// <param name="entries">the components</param>
        /// <returns>the enumerable</returns>
        public static IEnumerable<TokenExpression> Vector(IEnumerable<Complex> entries)
        {
            return entries.Select(z => TokenExpressions.Constant(z));
        }

        /// <summary>
        /// Entry i of vector k is entries[k * vectorLength + i], e.g. length 2 and 3 vectors read
        /// entries 0-1, 2-3 and 4-5.
        /// </summary>
        private static IEnumerable<TokenExpression> VectorsUnchecked(int vectorLength, int nVectors, IEnumerable<Complex> entries)
        {
            for (int i = 0; i < nVectors; i++)
            {
                // Skip and Take re-walk the entries for every vector, so a lazy source is
                // enumerated again per vector; each call to this method also builds its vectors
                // lazily.
                var list = entries.Skip(i * vectorLength).Take(vectorLength);
                TokenExpression item = TokenExpressions.Vector(list);
                yield return item;
            }
        }
        /// <summary>
        /// Constructs an enumerable of <paramref name="nVectors"/> vectors of length <paramref name="vectorLength"/>. The entries are <paramref name="entries"/>, taken in order, one vector after the other.
        /// Returns <code>null</code> if nEntries != vectorLength * nVectors.
        /// </summary>
        public static IEnumerable<TokenExpression> Vectors(int vectorLength, int nVectors, IEnumerable<Complex> entries)
        {
            // Count() enumerates the entries once here and then again in VectorsUnchecked, so the
            // source has to give the same items each time. A count mismatch gives null rather than
            // a short or padded result, so callers must check for null.
            if (entries.Count() == vectorLength * nVectors) return VectorsUnchecked(vectorLength, nVectors, entries);
            return null;
        }

        /// <summary>
        /// Constructs an Enumerable corresponding to a vector v in a space of the dimension "<paramref name="dimensions"/>", so that v has a "1" in the specified axis "<paramref name="axisIndex"/>" and zero otherwise.
        /// </summary>
        /// <param name="axisIndex">the axis along which the vector has a single "1"</param>
        /// <param name="dimensions">the dimension of the ambient space</param>
        /// <param name="zeroZero">whether the zero entry should be represented by "0" or "0+0i" when encoded</param>
        /// <returns>the corresponding enumerable</returns>
        public static IEnumerable<TokenExpression> UnitVector(int axisIndex, int dimensions, bool zeroZero)
        {
            return ConstantExpressionAdditions.UnitVector(axisIndex, dimensions, zeroZero).Select(c => new TokenExpression(c));
        }

        /// <summary>
        /// Constructs an Enumerable corresponding to a vector v in a space of the dimension "<paramref name="dimensions"/>", so that v has entry "value" in the specified axis "<paramref name="axisIndex"/>" and zero otherwise.
        /// </summary>
        public static IEnumerable<TokenExpression> VectorAlongAxis(int axisIndex, int dimensions, Complex value, bool zeroZero)
        {
            // Only the entry equal to ConstantExpression.One is replaced by the value, so this
            // relies on UnitVector putting One on the given axis alone.
            return ConstantExpressionAdditions.UnitVector(axisIndex, dimensions, zeroZero)
                .Select(c => (c == ConstantExpression.One ? TokenExpressions.Constant(value) : new TokenExpression(c)));
        }

        /// <summary>
        /// Constructs an Enumerable corresponding to a vector v in a space of the dimension "<paramref name="dimensions"/>", so that v has entry "value" in the specified axis "<paramref name="axisIndex"/>" and zero otherwise.
        /// </summary>
        public static IEnumerable<TokenExpression> VectorAlongAxis(int axisIndex, int dimensions, double value, bool zeroZero)
        {
            return ConstantExpressionAdditions.UnitVector(axisIndex, dimensions, zeroZero)
                .Select(c => (c == ConstantExpression.One ? TokenExpressions.Constant(value) : new TokenExpression(c)));
        }
        /// <summary>
        /// Constructs an Enumerable corresponding to the 0 vector in the <paramref name="size"/>-dimensional space.
        /// </summary>
        /// <param name="size">size of the ambient space</param>
        /// <param name="zeroZero">whether the encoded representation of "0" should be written as "0" or "0+0i"</param>
        /// <returns>the corresponding enumerable</returns>
        public static IEnumerable<TokenExpression> ZeroVector(int size, bool zeroZero)
        {
            return ConstantExpressionAdditions.ZeroVector(size, zeroZero).Select(c => new TokenExpression(c));
        }

        /// <summary>
        /// Constructs an <see cref="IEnumerable{TokenExpression}"/> consisting of <paramref name="nVectors"/> zero vectors of length <paramref name="vectorLength"/>.
        /// </summary>
        /// <param name="vectorLength">the size of each vector</param>
        /// <param name="nVectors">the number of vectors</param>
        /// <param name="zeroZero">whether entries should be represented as "0" or "0+0i" when encoded</param>
        /// <returns>the enumerable</returns>
        public static IEnumerable<TokenExpression> ZeroVectors(int vectorLength, int nVectors, bool zeroZero)
        {
            for(int i = 0; i < nVectors; i++)
            {
                TokenExpression vector = TokenExpressions.ZeroVector(vectorLength, zeroZero);
                yield return vector;
            }
            
        }

        /// <summary>
        /// Constructs an Enumerable containing each unit vector of length <paramref name="dimension"/>.
        /// </summary>
        public static IEnumerable<TokenExpression> AllUnitVectors(int dimension, bool zeroZero)
        {
            for(int i = 0; i < dimension; i++)
            {
                TokenExpression vector = TokenExpressions.UnitVector(i, dimension, zeroZero);
                yield return vector;
            }
        }

        /// <summary>
        /// Constructs an <see cref="IEnumerable{TokenExpression}"/> whose entries run from <paramref name="initial"/>, ..., <paramref name="initial"/> + <paramref name="length"/> - 1, inclusive.
        /// </summary>
        /// <param name="length">the number of elements</param>
        /// <returns>the enumerable</returns>
        public static IEnumerable<TokenExpression> Range(int initial, int length)
        {
            // Writing the bound as initial + length can overflow when initial is close to
            // int.MaxValue; a length of zero or less yields nothing.
            for(int i = initial; i < initial + length; i++)
            {
                TokenExpression item = TokenExpressions.Constant(i);
                yield return item;
            }
        }
        /// <summary>
        /// Constructs an <see cref="IEnumerable{TokenExpression}"/> consisting of <paramref name="nVectors"/> vectors whose entries run from <paramref name="initial"/>, ..., <paramref name="initial"/> + <paramref name="length"/> - 1, inclusive.
        /// </summary>
        /// <param name="initial">the smallest entry</param>
        /// <param name="length">the length of each vector</param>
        /// <param name="nVectors">the number of vectors</param>
        /// <returns>the enumerable</returns>
        public static IEnumerable<TokenExpression> RangeVectors(int initial, int length, int nVectors)
        {
            for (int i = 0; i < nVectors; i++)
            {
                // Each vector continues from the last entry of the one before, e.g. initial 1 and
                // length 3 give {1,2,3}, {4,5,6}, and so on.
                TokenExpression vector = TokenExpressions.RangeVector(initial + i*length, length);
                yield return vector;
            }
        }

        /// <summary>
        /// Constructs an <see cref="IEnumerable{TokenExpression}"/> consisting of vectors in a space of the dimension of the number of given <paramref name="values"/>, so that the vector with index axisIndex has entry values[axisIndex] in the "axisIndex" axis and zero otherwise.
        /// </summary>
        public static IEnumerable<TokenExpression> DiagonalMatrix(bool zeroZero, params Complex[] values)
        {
            int size = values.Count();
            for(int i = 0; i < size; i++)
            {
                TokenExpression vector = TokenExpressions.VectorAlongAxis(i, size, values[i], zeroZero);
                yield return vector;
            }
        }

        /// <summary>
        /// Constructs an <see cref="IEnumerable{TokenExpression}"/> consisting of vectors in a space of the dimension of the number of given <paramref name="values"/>, so that the vector with index axisIndex has entry values[axisIndex] in the "axisIndex" axis and zero otherwise.
        /// </summary>
        public static IEnumerable<TokenExpression> DiagonalMatrix(bool zeroZero, params double[] values)
        {
            int size = values.Count();
            for (int i = 0; i < size; i++)
            {
                TokenExpression vector = TokenExpressions.VectorAlongAxis(i, size, values[i], zeroZero);
                yield return vector;
            }
        }

        /// <summary>
        /// A helper method for use when constructing an <see cref="IEnumerable{TokenExpression}"/> of expressions in which the cursor will live.
        /// </summary>
        static int UpdateCursorIndex(TokenExpression entry, int cursorIndex, out bool hasCursor)
        {
            // The cursor index counts the logical positions through the entries in order. A
            // negative index means that no cursor is left to place.
            hasCursor = false;
            if (cursorIndex >= 0)
            {
                int entryLength = entry.GetCursorLength();
                // An entry with length L takes positions 0..L inclusive, so L + 1 slots are used
                // up before the next entry; the separator after an entry shares its end slot.
                if (cursorIndex <= entryLength)
                {
                    hasCursor = true;
                    entry.SetCursorLogicalIndex(cursorIndex);
                }
                else cursorIndex -= (entryLength + 1);
            }
            return cursorIndex;
        }

        /// <summary>
        /// A helper method for use when constructing an <see cref="IEnumerable{TokenExpression}"/> of expressions in which the cursor will live.
        /// </summary>
        public static int UpdateCursorIndex(TokenExpression entry, int cursorIndex)
        {
            bool hasCursor;
            return UpdateCursorIndex(entry, cursorIndex, out hasCursor);
        }

        /// <summary>
        /// Unwraps a TokenExpression consisting of possibly several list-valued subexpressions into a list of those subexpressions. If it is not a list, just returns null.
        /// </summary>
        public static IEnumerable<TokenExpression> UnwrappedFromList(this TokenExpression list)
        {
            List<TokenExpression> returnList = new List<TokenExpression>();
            // An empty result list with no entries is told apart from a non-list, which gives
            // null.
            if (list != null && !UnwrapListTokenExpression(list, returnList, out int _, null)) returnList = null;
            return returnList;
        }

        /// <summary>
        /// This closes the subexpression between prevCommaIndex and i in rest, where i is either a
        /// top-level comma or rest.Count.
        /// </summary>
        static void UpdateForSubexpression(int i, ref int prevCommaIndex, bool needReturnList, ref int cursorIndex, bool needSubexpressionStartIndexes, List<ITreeToken> rest, List<TokenExpression> returnList, List<int> subexpressionStartIndexes, ref int activeIndex, ref int nFound)
        {
            // This length is zero when two commas are next to each other or when the list starts
            // with a comma.
            int subexpressionLength = (i - prevCommaIndex - 1);
            bool hasCursor = false;
            if (needReturnList)
            {
                var subexpression = TokenExpressions.FromTokens(rest.GetRange(prevCommaIndex + 1, subexpressionLength));
                returnList.Add(subexpression);
                // After an entry has claimed the cursor, the later entries are not given one.
                if (activeIndex == -1) cursorIndex = UpdateCursorIndex(subexpression, cursorIndex, out hasCursor);
            }
            prevCommaIndex = i;
            // This start index is the next entry's position in the full child list: after the
            // comma at i in rest, with the opening brace, that is i + 2.
            if (needSubexpressionStartIndexes) subexpressionStartIndexes.Add(i + 2);
            if (hasCursor) activeIndex = nFound;
            nFound++;
        }

        /// <summary>
        /// Unwraps a TokenExpression consisting of possibly several list-valued subexpressions, and appends the subexpressions to the given list. If the TokenExpression is not a list, does nothing, and returns false. Otherwise, returns true.
        /// </summary>
        public static bool UnwrapListTokenExpression(this TokenExpression list, List<TokenExpression> returnList, out int activeIndex, List<int> subexpressionStartIndexes)
        {
            activeIndex = -1;
            List<ITreeToken> children = list.Children;
            bool needReturnList = returnList != null;
            bool needSubexpressionStartIndexes = subexpressionStartIndexes != null;
            bool success = false;
            // A list needs at least its opening and closing braces.
            if (children.Count >= 2)
            {
                ITreeToken first = children.First();
                ITreeToken last = children.Last();
                if (ITreeTokenAdditions.IsOpenBrace(first) && ITreeTokenAdditions.IsCloseBrace(last))
                {
                    success = true;
                    List<ITreeToken> rest = children.GetRange(1, children.Count - 2);
                    int braceBalance = 0;
                    int parenBalance = 0;
                    int prevCommaIndex = -1;
                    int totalIterations = rest.Count;
                    // The first entry starts at child index 1, just after the opening brace.
                    if (totalIterations > 0 && needSubexpressionStartIndexes) subexpressionStartIndexes.Add(1);
                    // The minus one drops the opening brace from the cursor position, so that
                    // logical indices count from the first entry.
                    int cursorIndex = list.GetCursorLogicalIndexOrMinus1() - 1;
                    
                    int nFound = 0;
                    for (int i = 0; i < totalIterations; i++)
                    {
                        ITreeToken token = rest[i];
                        int braceChange = token.GetBraceNestingLevelChange();
                        braceBalance += braceChange;
                        int parenChange = token.GetParenNestingLevelChange();
                        parenBalance += parenChange;
                        // A closing bracket that goes past the outer level means that the outer
                        // braces do not enclose the whole expression, so this is not one list,
                        // e.g. "{1},{2}".
                        if (braceBalance < 0 || parenBalance < 0)
                        {
                            success = false;
                            break;
                        }
                        else if (braceBalance == 0 && parenBalance == 0 && token.IsComma())
                        {
                            UpdateForSubexpression(i, ref prevCommaIndex, needReturnList, ref cursorIndex, needSubexpressionStartIndexes, rest, returnList, subexpressionStartIndexes, ref activeIndex, ref nFound);
                        }
                    }
                    // The last entry has no comma after it, so it is closed here. Its start index
                    // was already added after the last comma, so the flag is false.
                    if (!list.IsEmptyList())
                    {
                        UpdateForSubexpression(totalIterations, ref prevCommaIndex, needReturnList, ref cursorIndex, false, rest, returnList, subexpressionStartIndexes, ref activeIndex, ref nFound);
                    }

                }
            }
            if (!success)
            {
                // On failure the caller's list is cleared, including items it held before the
                // call, and not only the ones added here.
                returnList?.Clear();
            }
            return success;
        }
    }
}
