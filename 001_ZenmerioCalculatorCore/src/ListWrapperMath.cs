/*
 * Linear algebra on list wrappers with complex entries. Each operation converts its ListWrapper
 * arguments to Math.NET complex vectors or matrices, checks their sizes, computes with Math.NET,
 * and wraps the result as a ListWrapper, ComplexWrapper, StringWrapper or ErrorWrapper. Inner
 * multiplies by the conjugate of its second argument and feeds the cross product formulas. Several
 * operations return null when conversion fails and leave that case to the caller.
 */
using System;
using System.Numerics;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;

using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using static Zenmerio.Common.Maths.NumberFormatAdditions;
using static Zenmerio.Common.Maths.DisplayStrings.DecimalDisplayOptionsFactory;
using Zenmerio.Calculator.Core.Expressions.Parser;
using static Zenmerio.Common.ComplexAdditions;
using static Zenmerio.Common.ListAdditions;

namespace Zenmerio.Calculator.Core
{
    static class ListWrapperMath
    {
        /// <summary>
        /// Returns u times the conjugate of v, so u = 1 and v = i gives -i; for real values it is
        /// the plain product.
        /// </summary>
        public static Complex Inner(this Complex u, Complex v)
        {
            var vAdjunct = v.Conjugate();
            return u * vAdjunct;
        }

        /// <summary>
        /// Uses the usual cross product pattern with each product taken as u times conj(v): w0 =
        /// u1·conj(v2) − u2·conj(v1), and so on. For real inputs (1,0,0) and (0,1,0) this gives
        /// (0,0,1).
        /// </summary>
        public static ListWrapper CrossProduct3d(Complex u0, Complex u1, Complex u2, Complex v0, Complex v1, Complex v2)
        {
            var w0 = u1.Inner(v2) - u2.Inner(v1);
            var w1 = u2.Inner(v0) - u0.Inner(v2);
            var w2 = u0.Inner(v1) - u1.Inner(v0);
            return ListWrappers.FromComplexes(w0, w1, w2);
        }

        public static IWrapper CrossProduct(this ListWrapper list1, ListWrapper list2)
        {
            IWrapper returnValue = null;
            // Any exception during conversion or computation is swallowed. Like a failed
            // conversion or unequal lengths, it then ends in the equal-length error below.
            try
            {
                var returnNullOnFail = true;
                var obeyNormalFlag = false;
                var complexList1 = list1.ToMathNetComplexVector(returnNullOnFail, obeyNormalFlag);
                var complexList2 = list2.ToMathNetComplexVector(returnNullOnFail, obeyNormalFlag);
                if ((complexList1 != null) && (complexList2 != null))
                {
                    var dimension1 = complexList1.Count;
                    var dimension2 = complexList2.Count;
                    if (dimension1 == dimension2)
                    {
                        // Dimension 2 gives a complex scalar with explanatory text, and 3 gives a
                        // vector. Dimension 4 and every other length, including 0 and 1, give a
                        // text message instead of a number.
                        switch (dimension1)
                        {
                            case 2:
                                {
                                    var u0 = complexList1[0];
                                    var u1 = complexList1[1];
                                    var v0 = complexList2[0];
                                    var v1 = complexList2[1];
                                    // For real (1,2) and (3,4) this is 1·4 − 2·3 = -2.
                                    var answer = u0.Inner(v1) - u1.Inner(v0);
                                    var displayAnswer = answer.DisplayString(GenericForUser);
                                    var attribute = $"One point of view is that the the result is a scalar, in this case {displayAnswer}.";
                                    returnValue = new ComplexWrapper(answer)
                                    {
                                        AttributeDisplayString = attribute
                                    };
                                }
                                break;
                            case 3:
                                returnValue = CrossProduct3d(complexList1[0], complexList1[1], complexList1[2],
                                    complexList2[0], complexList2[1], complexList2[2]);
                                break;
                            case 4:
                                returnValue = new StringWrapper("One point of view is that the cross product of two four-dimensional vectors would be a tensor. This calculator does not compute it.");
                                break;
                            default:
                                returnValue = new StringWrapper("There are multiple points of view as to what the answer ought to be.");
                                break;
                        }
                    }
                }
            }
            catch
            {

            }
            returnValue = returnValue ?? new ErrorWrapper(ErrorMessages.CrossProductRequiresVectorsOfEqualLength);
            return returnValue;
        }

        public static IWrapper DotProduct(this ListWrapper list1, ListWrapper list2)
        {
            // A failed conversion of either list returns null rather than an error, unlike
            // CrossProduct.
            var complexList1 = list1.ToMathNetComplexVector(true, false);
            IWrapper returnValue = null;
            if (complexList1 != null)
            {
                var complexList2 = list2.ToMathNetComplexVector(true, false);
                if (complexList2 != null)
                {
                    var list1Count = complexList1.Count;
                    var list2Count = complexList2.Count;
                    if (list1Count == list2Count)
                    {
                        // Math.NET conjugates the vector it is called on, so this sums
                        // list1[k]·conj(list2[k]); for (i) and (i) that gives i·(−i) = 1.
                        returnValue = new ComplexWrapper(complexList2.ConjugateDotProduct(complexList1));
                    }
                    else
                    {
                        returnValue = new ErrorWrapper(ErrorMessages.VectorLengthMismatchNoun("dot product", list1Count, list2Count));
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// The left column count must equal the right row count, so 2x3 times 3x4 gives 2x4. A
        /// mismatch gives an error naming both counts, and a failed conversion gives null.
        /// </summary>
        public static IWrapper MatrixProduct(this ListWrapper list1, ListWrapper list2, Boolean nullOnFailure)
        {
            var complexMatrix1 = list1.ToMathNetComplexMatrix(nullOnFailure);
            var complexMatrix2 = list2.ToMathNetComplexMatrix(nullOnFailure);
            IWrapper returnValue = null;
            if (complexMatrix1 != null && complexMatrix2 != null)
            {
                var lhsColumnCount = complexMatrix1.ColumnCount;
                var rhsRowCount = complexMatrix2.RowCount;
                if (lhsColumnCount == rhsRowCount)
                {
                    returnValue = new ListWrapper(complexMatrix1.Multiply(complexMatrix2));
                }
                else
                {
                    returnValue = new ErrorWrapper(ErrorMessages.MatrixMultiplicationSizeMismatch(lhsColumnCount, rhsRowCount));
                }
            }
            return returnValue;
        }

        public static IWrapper MatrixInverse(this ListWrapper matrix, Boolean nullOnFailure)
        {
            var complexMatrix = matrix.ToMathNetComplexMatrix(nullOnFailure);
            IWrapper returnValue = null;
            if (complexMatrix != null)
            {
                if (complexMatrix.RowCount == complexMatrix.ColumnCount)
                {
                    try
                    {
                        var inverse = complexMatrix.Inverse();
                        // An empty inverse, or one whose top-left entry isn't finite, is reported
                        // as "Singular matrix"; exceptions from Math.NET become errors carrying
                        // their message.
                        if (!inverse.IsEmpty() && inverse.At(0, 0).IsFinite())
                        {
                            returnValue = new ListWrapper(inverse);
                        }
                        returnValue = returnValue ?? Wrappers.Error("Singular matrix");
                    }
                    catch (Exception ex)
                    {
                        returnValue = new ErrorWrapper(ex.Message);
                    }
                }
                else
                {
                    returnValue = new ErrorWrapper(ErrorMessages.InvertNonsquareMatrix);
                }
            }
            return returnValue;
        }

        public static IWrapper MatrixPower(this ListWrapper matrix, IWrapper exponent)
        {
            // The predicate accepts every entry, so only the square shape and the complex entries
            // matter.
            var matrixIsSquare = matrix.IsSquareComplexMatrix(z => true);
            var intValue = exponent.IntPayload;
            IWrapper returnValue;
            if (!matrixIsSquare)
            {
                // A non-square matrix is accepted only for exponent 1, which returns a clone; any
                // other exponent gives an error.
                if (intValue == 1)
                {
                    returnValue = matrix.CloneIWrapper();
                }
                else
                {
                    returnValue = Wrappers.Error("To raise a matrix to a power, the matrix must be square!");
                }
            }
            else
            {
                var mathMatrix = matrix.ToMathNetComplexMatrix(true);
                if (mathMatrix == null)
                {
                    returnValue = Wrappers.Error("Invalid matrix entries!");
                }
                else if (intValue == null)
                {
                    returnValue = Wrappers.Error("Taking a non-integer power of a matrix is a problematic undertaking.  If there is an answer, it is generally not unique.");
                }
                else
                {
                    var power = intValue.Value;

                    if (power < 0)
                    {
                        try
                        {
                            // A negative power inverts first and then raises to the absolute
                            // value, so -2 computes the square of the inverse.
                            returnValue = new ListWrapper(mathMatrix.Inverse().Power(-power));
                        }
                        catch (Exception ex)
                        {
                            returnValue = new ErrorWrapper(ex.Message);
                        }
                    }
                    else
                    {
                        try
                        {
                            returnValue = new ListWrapper(mathMatrix.Power(power));
                        }
                        catch (Exception ex)
                        {
                            returnValue = new ErrorWrapper(ex.Message);
                        }
                    }
                }
            }
            return returnValue;
        }

        public static IWrapper MatrixTimesVector(this ListWrapper list1, ListWrapper list2, Boolean nullOnFailure)
        {
            // Returns null when either conversion yields null. Otherwise the result is Math.NET's
            // matrix-times-column-vector product, whose length is the matrix row count.
            var complexMatrix1 = list1.ToMathNetComplexMatrix(nullOnFailure);
            var complexList2 = list2.ToMathNetComplexVector(false, nullOnFailure);
            ListWrapper returnValue = null;
            if ((complexMatrix1 != null) && (complexList2 != null))
            {
                returnValue = new ListWrapper(complexMatrix1 * complexList2);
            }
            return returnValue;
        }

        public static IWrapper VectorTimesMatrix(this ListWrapper list1, ListWrapper list2, Boolean nullOnFailure)
        {
            var complexList1 = list1.ToMathNetComplexVector(false, nullOnFailure);
            var complexMatrix2 = list2.ToMathNetComplexMatrix(nullOnFailure);
            ListWrapper returnValue = null;
            if ((complexMatrix2 != null) && (complexList1 != null))
            {
                // Row vector times matrix gives a vector whose length is the matrix column count,
                // wrapped as a plain vector.
                returnValue = ListWrapper.FromMathNetVector(complexList1 * complexMatrix2, VectorType.Plain);
            }
            return returnValue;
        }

        public static IWrapper Determinant(this ListWrapper list)
        {
            var nullOnFailure = true;
            IWrapper returnValue = null;
            var matrix = list.ToMathNetComplexMatrix(nullOnFailure);
            if (matrix != null)
            {
                // Any converted matrix goes to Math.NET. A non-square one makes Determinant throw,
                // and its message becomes the ErrorWrapper.
                try
                {
                    returnValue = new ComplexWrapper(matrix.Determinant());
                }
                catch (Exception ex)
                {
                    returnValue = new ErrorWrapper(ex.Message);
                }
            }
            else
            {
                returnValue = new ErrorWrapper("To take the determinant, input must be a square matrix with complex entries.");
            }
            return returnValue;
        }
    }
}
