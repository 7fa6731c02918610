/*
 * Builds whole TokenExpressions from tokens made by CalculatorTokenFactory. It covers constants,
 * errors, polynomials, strings, and brace-delimited lists. Vectors and matrices are brace lists
 * whose entries come from TokenExpressionEnumerableFactory, with nested lists serving as rows or
 * columns. Single values are inserted at the cursor of a fresh expression. Lists and token
 * sequences are appended with Add and AddAll. Polynomials are written as signed monomials, highest
 * power first, and each monomial is placed at the cursor of the expression being built.
 */
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
public static class TokenExpressionFactory
{
    public static TokenExpression One(bool asDigit)
    {
        TokenExpression result;

        // asDigit gives the expression decoded from the text "1". Otherwise the value is a numeric
        // wrapper token.
        if (asDigit)
        {
            result = TokenExpression.Decode("1");
        }
        else
        {
            result = Constant(1);
        }

        return result;
    }

    #region constants
    public static TokenExpression Constant(double value)
    {
        var result = new TokenExpression();
        var wrapper = CalculatorTokenFactory.CreateNumberToken(value);
        result.InsertTokenAtCursorPosition(wrapper);
        return result;
    }


    /// <summary>
    /// Calls that give only a value, such as Constant(5.0), bind to the one-parameter overload,
    /// because C# prefers a candidate that needs no default arguments. The call below therefore
    /// reaches that overload and does not recurse.
    /// </summary>
    public static TokenExpression Constant(double value, string display = null)
    {
        var result = Constant(value);
        result.AttributeDisplayString = display;
        return result;
    }


    public static TokenExpression Constant(Complex value)
    {
        var result = new TokenExpression();
        var wrapper = CalculatorTokenFactory.CreateNumberToken(value);
        result.InsertTokenAtCursorPosition(wrapper);
        return result;
    }



    public static TokenExpression Constant(Complex value, string display = null)
    {
        var result = Constant(value);
        result.AttributeDisplayString = display;
        return result;
    }


    public static TokenExpression FromConstantExpression(ConstantExpression value)
    {
        var result = new TokenExpression(value);
        return result;
    }

    public static TokenExpression Error(string errorMessage)
    {
        var result = new TokenExpression();
        var errorToken = new ErrorWrapper(errorMessage);
        // Unlike the constant builders, the error token is appended with Add rather than inserted
        // at the cursor.
        result.Add(errorToken);
        return result;
    }

    #endregion constants

    #region polynomials
    /// <summary>
    /// Coefficients run from the highest power down to the constant term. For example, ("x", 2, 0,
    /// -1, 3) gives "2 x ^ 3 - x + 3": the zero term is skipped, and -1 shows only its sign. With
    /// no coefficients, the result is the constant 0.
    /// </summary>
    public static TokenExpression Polynomial(string variableName, params double[] coefficients)
    {
        TokenExpression result;

        var length = coefficients.Count();
        if (length == 0)
        {
            result = Constant(0);
        }
        else
        {
            var adjusted = coefficients.ToList();
            var initial = adjusted[0];
            // Leading zeros would lower the degree, so they are stripped and the shorter array is
            // built recursively. If every coefficient is zero, the array ends up empty and the
            // result is Constant(0).
            if (initial == 0.0)
            {
                while (adjusted.Count > 0 && adjusted[0] == 0)
                {
                    adjusted.RemoveAt(0);
                }
                var coefficientsArray = adjusted.ToArray();
                result = Polynomial(variableName, coefficientsArray);
            }
            else
            {
                result = new TokenExpression();

                var c0 = adjusted[0];
                // Only the first term is inserted without a leading "+". A negative first term
                // still gets its "-".
                InsertMonomialAtCursorPosition(result, c0, length - 1, variableName, false);

                for (int i = 1; i < length; ++i)
                {
                    // In this branch, adjusted holds the same items as coefficients, so the term
                    // at index i has power length - i - 1.
                    var exponent = length - i - 1;
                    var c = adjusted[i];
                    InsertMonomialAtCursorPosition(result, c, exponent, variableName, true);
                }
            }
        }
        return result;
    }
    #endregion polynomials

    public static TokenExpression EmptyExpression()
    {
        return new TokenExpression();
    }

    #region token list
    /// <summary>
    /// Tracks brace depth across the sequence. Null tokens are dropped only when the running depth
    /// after them is 0, so null placeholders inside braces (such as the one List adds) survive.
    /// </summary>
    public static TokenExpression FromTokens(params ITreeToken[] tokens)
    {
        var result = new TokenExpression();

        int levelValue = 0;
        foreach (var token in tokens)
        {
            var delta = token.GetBraceNestingLevelChange();
            levelValue += delta;

            if (levelValue == 0)
            {
                if (token.IsNull())
                {
                    continue;
                }
            }

            result.Add(token);
        }

        return result;
    }

    public static TokenExpression FromTokens(List<ITreeToken> list)
    {
        return FromTokens(list.ToArray());
    }

    public static TokenExpression FromToken(ITreeToken token)
    {
        return new TokenExpression(token);
    }
    #endregion token list

    #region polynomial private methods
    /// <summary>
    /// A zero coefficient inserts nothing. The sign goes in as its own add or subtract token before
    /// the magnitude.
    /// </summary>
    private static void InsertMonomialAtCursorPosition(TokenExpression expression, double coefficient, int exponent, string variableName, bool leadingPlus)
    {
        if (coefficient != 0.0)
        {
            var isPositive = coefficient > 0.0;
            var coefficientMagnitude = Math.Abs(coefficient);
            if (isPositive)
            {
                if (leadingPlus)
                {
                    expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreateAddToken());
                }
            }
            else
            {
                expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreateSubtractToken());
            }

            // A magnitude of 1 is left out next to the variable, so the result is "x" rather than
            // "1 x". It is kept for the constant term, where exponent 0 would otherwise leave no
            // token.
            var needsCoefficient = coefficientMagnitude != 1.0 || exponent == 0;
            if (needsCoefficient)
            {
                expression.InsertTokenAtCursorPosition(new DoubleWrapper(coefficientMagnitude));
            }

            switch (exponent)
            {
                case 0:
                    break;

                case 1:
                    expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreateVariableToken(variableName));
                    break;

                default:
                    expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreateVariableToken(variableName));
                    expression.InsertTokenAtCursorPosition(CalculatorTokenFactory.CreatePowerToken());
                    // Exponents of 2 or more are written as variable, "^", and the exponent as a
                    // number token.
                    expression.InsertTokenAtCursorPosition(new DoubleWrapper(exponent));
                    break;
            }
        }
    }

    #endregion polynomial private methods

    #region more constant expression factories

    public static TokenExpression Linear(string variableName, double slope, double yIntercept)
    {
        // This produces "slope x + yIntercept". For example, ("x", 2, -3) gives "2 x - 3", and a
        // zero slope reduces the result to the plain constant.
        var polynomial = Polynomial(variableName, slope, yIntercept);
        return polynomial;
    }
    #endregion more constant expression factories

    #region lists and arrays
    /// <summary>
    /// The result is "{", the children's tokens separated by commas, then "}". No children gives
    /// "{}".
    /// </summary>
    public static TokenExpression List(IEnumerable<TokenExpression> children)
    {
        var result = new TokenExpression();
        var openToken = CalculatorTokenFactory.CreateOpenBraceToken();
        var closeToken = CalculatorTokenFactory.CreateCloseBraceToken();


        result.Add(openToken);
        var isFirst = true;

        foreach (var child in children)
        {
            if (!isFirst)
            {
                var commaToken = CalculatorTokenFactory.CreateCommaToken();
                result.Add(commaToken);
            }

            // Each child's tokens are appended directly, so nested lists become nested brace runs
            // inside this one.
            result.AddAll(child);
            isFirst = false;
        }

        // A single child that added no tokens would give "{}", which looks the same as an empty
        // list. A null token is inserted so it reads "{null}" instead. Count() walks children a
        // second time.
        if (children.Count() == 1 && result.Count == 1)
        {
            var nullToken = CalculatorTokenFactory.NullWrapper;
            result.Add(nullToken);
        }

        result.Add(closeToken);
        return result;
    }
    
    
    public static TokenExpression List(params TokenExpression[] children)
    {
        return List(children.ToList());
    }

    public static TokenExpression EmptyListExpression()
    {
        var ListElements = Enumerable.Empty<TokenExpression>();

        var result = List(ListElements);
        return result;
    }


    #endregion lists and arrays

    #region vectors
    public static TokenExpression UnitVector(int axisIndex, int dimensions, bool zeroZero)
    {
        var entries = TokenExpressionEnumerableFactory.UnitVector(axisIndex, dimensions, zeroZero);
        var result = List(entries);
        return result;
    }

    public static TokenExpression RangeVector(int initialValue, int length)
    {
        var entries = TokenExpressionEnumerableFactory.Range(initialValue, length);
        var result = List(entries);
        return result;
    }


    public static TokenExpression Vector(IEnumerable<Complex> entries)
    {
        var axis = TokenExpressionEnumerableFactory.Vector(entries);
        var result = List(axis);
        return result;
    }

    public static TokenExpression Vector(params Complex[] entries)
    {
        var axis = TokenExpressionEnumerableFactory.Vector(entries);
        var result = List(axis);
        return result;
    }


    public static TokenExpression Matrix(int width, int height, IEnumerable<Complex> entriesInRowMajorOrder)
    {
        var vectors = TokenExpressionEnumerableFactory.Vectors(width, height, entriesInRowMajorOrder);
        TokenExpression result = null;
        // When TokenExpressionEnumerableFactory.Vectors returns null, this method returns null
        // instead of a list.
        if (vectors != null)
        {
            result = List(vectors);
        }
        return result;
    }

    public static TokenExpression Matrix(int width, int height, params Complex[] entriesInRowMajorOrder)
    {
        return Matrix(width, height, entriesInRowMajorOrder.AsEnumerable());
    }



    public static TokenExpression IdentityMatrix(int size, bool zeroZero)
    {
        var columns = TokenExpressionEnumerableFactory.AllUnitVectors(size, zeroZero);
        var result = List(columns);
        return result;
    }

    public static TokenExpression DiagonalMatrix(bool zeroZero, params Complex[] values)
    {
        var columns = TokenExpressionEnumerableFactory.DiagonalMatrix(zeroZero, values);
        var result = List(columns);
        return result;
    }

    public static TokenExpression DiagonalMatrix(bool zeroZero, params double[] values)
    {
        var columns = TokenExpressionEnumerableFactory.DiagonalMatrix(zeroZero, values);
        var result = List(columns);
        return result;
    }


    public static TokenExpression ZeroVector(int size, bool zeroZero)
    {
        var columns = TokenExpressionEnumerableFactory.ZeroVector(size, zeroZero);
        var result = List(columns);
        return result;
    }

    public static TokenExpression ZeroMatrix(int width, int height, bool zeroZero)
    {
        var columns = TokenExpressionEnumerableFactory.ZeroVectors(width, height, zeroZero);
        var result = List(columns);
        return result;
    }




    public static TokenExpression VectorAlongAxis(int axisIndex, int dimensions, Complex value, bool zeroZero)
    {
        var columns = TokenExpressionEnumerableFactory.VectorAlongAxis(axisIndex, dimensions, value, zeroZero);
        var result = List(columns);
        return result;
    }

    public static TokenExpression VectorAlongAxis(int axisIndex, int dimensions, double value, bool zeroZero)
    {
        var columns = TokenExpressionEnumerableFactory.VectorAlongAxis(axisIndex, dimensions, value, zeroZero);
        var result = List(columns);
        return result;
    }


    /// <summary>
    /// The result always has exactly rows entries. For rows &lt;= columns, these are the first rows
    /// unit vectors of size columns. Otherwise all columns unit vectors come first, followed by
    /// rows - columns entries from ZeroVectors. For example, columns 2 and rows 3 gives two unit
    /// vectors plus one zero entry.
    /// </summary>
    public static TokenExpression NonSquareIdentityMatrix(int columns, int rows, bool zeroZero)
    {
        var unitVectors = TokenExpressionEnumerableFactory.AllUnitVectors(columns, zeroZero);

        IEnumerable<TokenExpression> combined;
        if (rows <= columns)
            {
            combined = unitVectors.Take(rows);
            }
        else
            {
            var numOfZeroRows = rows - columns;
            var zeroRows = TokenExpressionEnumerableFactory.ZeroVectors(columns, numOfZeroRows, zeroZero);
            combined = unitVectors.Concat(zeroRows);
            }

        var result = List(combined);
        return result;
    }


    #endregion vectors

    #region strings

    public static TokenExpression String(string content)
    {
        var token = CalculatorTokenFactory.CreateStringToken(content);
        var result = new TokenExpression(token);
        return result;
    }
    
    
    /// <summary>
    /// Makes one string token per UTF-16 char, so "ab" gives two tokens, "a" and "b". A surrogate
    /// pair becomes two separate tokens.
    /// </summary>
    public static TokenExpression Letters(string content)
    {
        var charArray = content.ToCharArray();
        var result = new TokenExpression();
        foreach (var character in charArray)
        {
            var charString = new string(character, 1);
            var charToken = CalculatorTokenFactory.CreateStringToken(charString);
            result.Add(charToken);
        }
        return result;
    }


    #endregion

    #region rangeMatrix
    public static TokenExpression RangeMatrix(int size)
    {
        // The entries come from RangeVectors with start 1, and size is passed as both of the other
        // two arguments, so the matrix is square.
        var columns = TokenExpressionEnumerableFactory.RangeVectors(1, size, size);
        var result = List(columns);
        return result;
    }

    #endregion

}
}
