using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// A static class for building <see cref="TokenExpression"/> objects.
    /// </summary>
    static class TokenExpressions
    {
        /// <summary>
        /// Gets the expression consisting of the number 1.
        /// </summary>
        /// <param name="asDigit">Whether it should be built out of a number token (as in "1") or just a constant token (as in "1 + 0i")</param>
        /// <returns>the expression</returns>
        public static TokenExpression One(bool asDigit)
        {
            TokenExpression result;
            if (asDigit)
            {
                // Decode gives the plain digit text; Constant builds a number token, which the
                // parameter docs say encodes as "1 + 0i".
                result = TokenExpression.Decode("1");
            }
            else result = TokenExpressions.Constant(1);
            return result;
        }
        /// <summary>
        /// Constructs an expression containing one token.
        /// </summary>
        public static TokenExpression Singleton(ITreeToken content)
        {
            TokenExpression result = new TokenExpression();
            result.Add(content);
            return result;
        }
        /// <summary>
        /// Constructs an expression corresponding to a real constant value.
        /// </summary>
        /// <param name="value">the number the expression should evaluate to</param>
        /// <param name="display">what its display string should be (if different from the default)</param>
        public static TokenExpression Constant(double value, string display = null)
        {
            TokenExpression result = new TokenExpression();
            var token = CalculatorTokens.CreateNumberToken(value);
            // Inserting at the cursor of a new, empty expression comes to the same thing as
            // appending the token.
            result.InsertTokenAtCursorPosition(token);
            result.AttributeDisplayString = display;
            return result;
        }

        /// <summary>
        /// Constructs an expression corresponding to a *complex* constant value.
        /// </summary>
        /// <param name="value">the number the expression should evaluate to</param>
        /// <param name="display">what its display string should be (if different from the default)</param>
        public static TokenExpression Constant(Complex value, string display = null)
        {
            TokenExpression result = new TokenExpression();
            var token = CalculatorTokens.CreateNumberToken(value);
            result.InsertTokenAtCursorPosition(token);
            result.AttributeDisplayString = display;
            return result;
        }

        /// <summary>
        /// Creates a token expression from a <see cref="ConstantExpression"/>.
        /// </summary>
        public static TokenExpression FromConstantExpression(ConstantExpression value)
        {
            TokenExpression result = new TokenExpression(value);
            return result;
        }

        /// <summary>
        /// Constructs an expression corresponding to a function - takes as its parameter a list of token expressions serving as arguments.
        /// </summary>
        /// <param name="functionNameWithOrWithoutParen">The name of the function (whether or not it ends with open paren)</param>
        /// <param name="arguments">List of arguments, in order</param>
        public static TokenExpression Function(string functionNameWithOrWithoutParen, params IWrapper[] arguments)
        {
            string functionOpenName = functionNameWithOrWithoutParen.StringWithSuffix("(");
            // The arguments are inserted directly as tokens, with commas placed between them.
            var tokens = new List<ITreeToken>();
            for (int i = 0; i < arguments.Length; i++)
            {
                if (i > 0) tokens.Add(CalculatorTokens.CreateCommaToken());
                tokens.Add(arguments[i]);
            }
            ITreeToken first = CalculatorTokens.CreateFunctionToken(functionOpenName);
            tokens.Insert(0, first);
            tokens.Add(CalculatorTokens.CreateCloseParenToken());
            return new TokenExpression(tokens);
        }

        

        /// <summary>
        /// Constructs an expression containing a error with a message.
        /// </summary>
        public static TokenExpression Error(string errorMessage)
        {
            TokenExpression result = new TokenExpression();
            ErrorWrapper wrapper = new ErrorWrapper(errorMessage);
            result.Add(wrapper);
            return result;
        }
        /// <summary>
        /// Constructs an expression Hold(inner) 
        /// </summary>
        public static TokenExpression HeldFunction(TokenExpression inner)
        {
            // The input is cloned so that the caller's expression is not changed by the wrapping.
            TokenExpression result = inner.CloneTokenExpression();
            result.Insert(0, CalculatorTokens.CreateFunctionToken("Hold("));
            result.Add(CalculatorTokens.CreateCloseParenToken());
            return result;
        }

        /// <summary>
        /// Constructs a polynomial with degree = <paramref name="coefficients"/>.Length - 1.
        /// </summary>
        /// <param name="variableName">The variable that is the argument of the polynomial.</param>
        /// <param name="coefficients">
        /// List of coefficients, beginning with the leading term: I.e., "2.0" represents the polynomial "2". 
        /// "2., 0, 1." represents the polynomial "2x^2 + 1". "2.,-1" represents the polynomial "2x-1".
        /// </param>
        public static TokenExpression Polynomial(string variableName, params double[] coefficients)
        {
            List<double> coefficientList = coefficients.ToList();
            return Polynomial(variableName, coefficientList);
        }

        /// <summary>
        /// Constructs a polynomial with degree = <paramref name="coefficients"/>.Count - 1.
        /// </summary>
        /// <param name="variableName">The variable that is the argument of the polynomial.</param>
        /// <param name="coefficients">
        /// List of coefficients, beginning with the leading term: I.e., "2.0" represents the polynomial "2". 
        /// "2., 0, 1." represents the polynomial "2x^2 + 1". "2.,-1" represents the polynomial "2x-1".
        /// </param>
        public static TokenExpression Polynomial(string variableName, List<double> coefficients)
        {
            int n = coefficients.Count;
            //edge cases
            switch (n)
            {
                case 0:
                    return Constant(0);
                default:
                    while (coefficients.Count > 0 && coefficients[0] == 0) coefficients.RemoveAt(0);
                    n = coefficients.Count;
                    if (n == 0) return Constant(0);
                    break;
            }
            
            
            TokenExpression result = new TokenExpression();
            //This is the leading term, so we shouldn't add a plus if the coefficient is positive.
            double firstCoefficient = coefficients[0];
            // No plus sign goes before the leading term; a negative leading coefficient still
            // gives a minus token.
            InsertMonomialAtCursorPosition(result, firstCoefficient, n - 1, variableName, false);

            for (int i = 1; i < n; i++)
            {
                int exponent = n - i - 1;
                double coefficient = coefficients[i];
                InsertMonomialAtCursorPosition(result, coefficient, exponent, variableName, true);
            }
            return result;
        }

        /// <summary>
        /// Constructs an expression corresponding to an empty expression.
        /// </summary>
        public static TokenExpression EmptyExpression()
        {
            return new TokenExpression();
        }

        /// <summary>
        /// Constructs an expression consisting of the given tokens.
        /// </summary>
        public static TokenExpression FromTokens(params ITreeToken[] tokens)
        {
            TokenExpression result = new TokenExpression();
            int braceBalance = 0;
            foreach(ITreeToken token in tokens)
            {
                int braceChange = token.GetBraceNestingLevelChange();
                braceBalance += braceChange;
                // Null tokens are dropped only at brace depth zero, so placeholders inside nested
                // lists are kept. A braceBalance of zero here means the outermost level.
                if (braceBalance != 0 || !token.IsNull())
                {
                    result.Add(token);
                }
            }
            return result;
        }

        /// <summary>
        /// Constructs an expression consisting of the given tokens.
        /// </summary>
        public static TokenExpression FromTokens(List<ITreeToken> list)
        {
            return FromTokens(list.ToArray());
        }

        /// <summary>
        /// Constructs an expression consisting of the given tokens.
        /// </summary>
        public static TokenExpression FromTokensEnumerable(IEnumerable<ITreeToken> tokens)
        {
            return FromTokens(tokens.ToArray());
        }
        /// <summary>
        /// Inserts an actual *term* ax^n into the polynomial "expression".
        /// </summary>
        /// <param name="expression">The expression to insert the term into.</param>
        /// <param name="coefficient">The coefficient.</param>
        /// <param name="exponent">The power.</param>
        private static void InsertMonomialAtCursorPosition(TokenExpression expression, double coefficient, int exponent, string variableName, bool leadingPlus)
        {
            // Zero terms are left out, e.g. coefficients 2, 0, 1 give "2x^2+1" with no x term.
            if (coefficient != 0)
            {
                bool isPositive = coefficient > 0;
                coefficient = Math.Abs(coefficient);
                if (isPositive)
                {
                        if (leadingPlus)
                    {
                    expression.InsertTokenAtCursorPosition(CalculatorTokens.CreateAddToken());
                    }
                }
                else expression.InsertTokenAtCursorPosition(CalculatorTokens.CreateSubtractToken());
                // A coefficient of 1 is left out except on the constant term, e.g. 1x gives "x"
                // but 1x^0 gives "1".
                if (coefficient != 1 || exponent == 0)
                {
                    expression.InsertTokenAtCursorPosition(Wrappers.Double(coefficient));
                }
                if (exponent != 0)
                {
                    if (exponent == 1)
                    {
                        expression.InsertTokenAtCursorPosition(CalculatorTokens.CreateVariableToken(variableName));
                    }
                    else
                    {
                        expression.InsertTokenAtCursorPosition(CalculatorTokens.CreateVariableToken(variableName));
                        expression.InsertTokenAtCursorPosition(CalculatorTokens.CreatePowerToken());
                        expression.InsertTokenAtCursorPosition(Wrappers.Double(exponent));
                    }
                }
            }
        }

        /// <summary>
        /// Constructs an expression corresponding to the linear polynomial slope*x + yIntercept.
        /// </summary>
        /// <param name="variableName">What the name of the variable is, e.g., "x"</param>
        public static TokenExpression Linear(string variableName, double slope, double yIntercept)
        {
            return Polynomial(variableName, slope, yIntercept);
        }

        /// <summary>
        /// Constructs an expression corresponding to a list having the given children, e.g. "{1, 2, 3}".
        /// </summary>
        public static TokenExpression List(IEnumerable<TokenExpression> children)
        {
            TokenExpression result = new TokenExpression();
            ITreeToken opener = CalculatorTokens.CreateOpenBraceToken();
            ITreeToken closer = CalculatorTokens.CreateCloseBraceToken();
            result.Add(opener);
            bool first = true;
            foreach (TokenExpression child in children)
            {
                if (!first)
                {
                    ITreeToken comma = CalculatorTokens.CreateCommaToken();
                    result.Add(comma);
                }
                result.AddAll(child);
                first = false;
            }
            // A single child that adds no tokens would give "{}", which cannot be told apart from
            // an empty list, so a null wrapper marks that the list has one element.
            if (children.Count() == 1 && result.Count == 1)
            {
                //we must add something, since otherwise we won't be able to distinguish one-element lists from naked arguments.
                ITreeToken unused = CalculatorTokens.NullWrapper;
                result.Add(unused);
            }
            result.Add(closer);
            return result;
        }

        /// <summary>
        /// Constructs an expression corresponding to a list, i.e. "{,,}".
        /// </summary>
        public static TokenExpression List(params TokenExpression[] children)
        {
            return List(children.ToList());
        }
        /// <summary>
        /// Constructs an expression equal to coefficient * x^exponent.
        /// </summary>
        /// <param name="variableName">string that is the name of the variable. Default value: "x"</param>
        public static TokenExpression Power(Complex coefficient, Complex exponent, string variableName = "x")
        {
            TokenExpression result = new TokenExpression();
            result.Add(CalculatorTokens.CreateNumberToken(coefficient));
            result.Add(CalculatorTokens.CreateVariableToken(variableName));
            result.Add(CalculatorTokens.CreatePowerToken());
            result.Add(CalculatorTokens.CreateNumberToken(exponent));
            return result;
        }

        /// <summary>
        /// Constructs an empty list {}.
        /// </summary>
        public static TokenExpression EmptyListExpression()
        {
            return List(new TokenExpression[0]);
        }

        /// <summary>
        /// Constructs an Expression corresponding to a vector v in a space of the dimension "<paramref name="dimensions"/>", so that v has a "1" in the specified axis "<paramref name="axisIndex"/>" and zero otherwise.
        /// </summary>
        public static TokenExpression UnitVector(int axisIndex, int dimensions, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.UnitVector(axisIndex, dimensions, zeroZero));
        }

        /// <summary>
        /// Constructs a vector whose entries run from <paramref name="initialValue"/>, ..., <paramref name="initialValue"/> + <paramref name="length"/> - 1, inclusive.
        /// </summary>
        /// <param name="length">the length of the vector</param>
        public static TokenExpression RangeVector(int initialValue, int length)
        {
            return List(TokenExpressionEnumerableFactory.Range(initialValue, length));
        }

        /// <summary>
        /// Constructs an expression corresponding to a vector x, with entries the given values.
        /// </summary>
        public static TokenExpression Vector(IEnumerable<Complex> entries)
        {
            return List(TokenExpressionEnumerableFactory.Vector(entries));
        }

        /// <summary>
        /// Constructs an expression corresponding to a vector x, with entries the given values.
        /// </summary>
        public static TokenExpression Vector(params Complex[] entries)
        {
            return List(TokenExpressionEnumerableFactory.Vector(entries));
        }

        /// <summary>
        /// Constructs an expression corresponding to a matrix, given as an enumerable of enumerables of entries; each inner enumerable becomes one list.
        /// </summary>
        public static TokenExpression Matrix(IEnumerable<IEnumerable<TokenExpression>> entries)
        {
            // Each inner enumerable becomes a nested list, so the result is a list of rows.
            return List(entries.Select(ete => List(ete)));
        }

        /// <summary>
        /// Constructs an expression corresponding to a matrix A of width <paramref name="width"/> and height <paramref name="height"/>, with the given entries. They should run along each row from left to right, then back to the left and down a row. An example would be Matrix(2, 2, 2.0, 3.0, 4.0, 5.0) = {{2, 3}, {4, 5}}.
        /// </summary>
        /// <param name="width">The number of columns</param>
        /// <param name="height">The number of rows</param>
        /// <param name="entriesInRowMajorOrder">The entries in row major order</param>
        public static TokenExpression Matrix(int width, int height, IEnumerable<Complex> entriesInRowMajorOrder)
        {
            // Each "column" built here is really one row of width entries, and there are height of
            // them. The result is null when the number of entries is not width * height.
            IEnumerable<TokenExpression> columns = TokenExpressionEnumerableFactory.Vectors(width, height, entriesInRowMajorOrder);
            TokenExpression result = null;
            if (columns != null)
            {
                result = List(columns);
            }
            return result;
        }

        /// <summary>
        /// Constructs an expression corresponding to a matrix A of width <paramref name="width"/> and height <paramref name="height"/>, with the given entries. They should run along each row from left to right, then back to the left and down a row. An example would be Matrix(2, 2, 2.0, 3.0, 4.0, 5.0) = {{2, 3}, {4, 5}}.
        /// </summary>
        /// <param name="width">The number of columns</param>
        /// <param name="height">The number of rows</param>
        /// <param name="entriesInRowMajorOrder">The entries in row major order</param>
        public static TokenExpression Matrix(int width, int height, params Complex[] entriesInRowMajorOrder)
        {
            return Matrix(width, height, (IEnumerable<Complex>)entriesInRowMajorOrder);
        }

        /// <summary>
        /// Constructs an expression corresponding to an identity matrix of dimension <paramref name="size"/>.
        /// </summary>
        /// <param name="zeroZero">whether the 0 should be encoded as "0" or "0+0i"</param>
        public static TokenExpression IdentityMatrix(int size, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.AllUnitVectors(size, zeroZero));
        }

        /// <summary>
        /// Constructs an expression corresponding to a diagonal matrix whose nth diagonal entry is given by values[n].
        /// </summary>
        public static TokenExpression DiagonalMatrix(bool zeroZero, params Complex[] values)
        {
            return List(TokenExpressionEnumerableFactory.DiagonalMatrix(zeroZero, values));
        }

        /// <summary>
        /// Constructs an expression corresponding to a diagonal matrix whose nth diagonal entry is given by values[n].
        /// </summary>
        public static TokenExpression DiagonalMatrix(bool zeroZero, params double[] values)
        {
            return List(TokenExpressionEnumerableFactory.DiagonalMatrix(zeroZero, values));
        }

        /// <summary>
        /// Constructs an expression corresponding to the 0 vector in the <paramref name="size"/>-dimensional space.
        /// </summary>
        public static TokenExpression ZeroVector(int size, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.ZeroVector(size, zeroZero));
        }

        /// <summary>
        /// Constructs an expression corresponding to a matrix of size <paramref name="width"/> by <paramref name="height"/> consisting of all 0's.
        /// </summary>
        /// <param name="width">The number of columns</param>
        /// <param name="height">The number of rows</param>
        public static TokenExpression ZeroMatrix(int width, int height, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.ZeroVectors(width, height, zeroZero));
        }

        /// <summary>
        /// Constructs an expression corresponding to a vector in a space of dimension <paramref name="dimensions"/> that is nonzero along axis <paramref name="axisIndex"/>, with entry <paramref name="value"/>.
        /// </summary>
        public static TokenExpression VectorAlongAxis(int axisIndex, int dimensions, Complex value, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.VectorAlongAxis(axisIndex, dimensions, value, zeroZero));
        }

        /// <summary>
        /// Constructs an expression corresponding to a vector in a space of dimension <paramref name="dimensions"/> that is nonzero along axis <paramref name="axisIndex"/>, with entry <paramref name="value"/>.
        /// </summary>
        public static TokenExpression VectorAlongAxis(int axisIndex, int dimensions, double value, bool zeroZero)
        {
            return List(TokenExpressionEnumerableFactory.VectorAlongAxis(axisIndex, dimensions, value, zeroZero));
        }

        /// <summary>
        /// Constructs an expression corresponding to a matrix of size <paramref name="columns"/> by <paramref name="rows"/> whose entries are as close to being the identity matrix as possible. If <paramref name="columns"/> = <paramref name="rows"/>, then this will be the identity matrix.
        /// </summary>
        public static TokenExpression NonSquareIdentityMatrix(int columns, int rows, bool zeroZero)
        {
            IEnumerable<TokenExpression> firstColumns = TokenExpressionEnumerableFactory.AllUnitVectors(columns, zeroZero);
            IEnumerable<TokenExpression> entireColumns;
            // The first rows rows of the identity are kept when there are no more rows than
            // columns; when there are more, zero rows of length columns are added, e.g. 2 columns
            // and 3 rows give {{1,0},{0,1},{0,0}}.
            if (rows <= columns) entireColumns = firstColumns.Take(rows);
            else
            {
                int nMissingRows = rows - columns;
                IEnumerable<TokenExpression> addTheseColumns = TokenExpressionEnumerableFactory.ZeroVectors(columns, nMissingRows, zeroZero);
                entireColumns = firstColumns.Concat(addTheseColumns);
            }
            return List(entireColumns);
        }

        /// <summary>
        /// Constructs an expression corresponding to string(content), e.g. if token == "blah", a vector containing the token "blah".
        /// </summary>
        /// <param name="content">The string that the token should encompass</param>
        public static TokenExpression String(string content)
        {
            ITreeToken insertMe = CalculatorTokens.CreateStringToken(content);
            return Singleton(insertMe);
        }

        /// <summary>
        /// Constructs an expression in which each token is a string consisting of a single character. For example, given "Blah Blah Blah!", yields a vector with tokens ("B", "l", "a", "h", " ", "B", "l", "a", "h", " ", "B", "l", "a", "h", "!")
        /// </summary>
        public static TokenExpression Letters(string content)
        {
            char[] charsInString = content.ToCharArray();
            TokenExpression resultTokenExpression = new TokenExpression();
            foreach (char c in charsInString)
            {
                // Every UTF-16 char becomes its own token, so a surrogate pair is split in two.
                ITreeToken insertMe = CalculatorTokens.CreateStringToken(new String(c, 1));
                resultTokenExpression.Add(insertMe);
            }
            return resultTokenExpression;
        }
        /// <summary>
        /// Constructs a TokenExpression corresponding to a size x size matrix whose entries run from 1, 2, ..., <paramref name="size"/>^2, going across the rows starting at the top.
        /// </summary>
        public static TokenExpression RangeMatrix(int size)
        {
            return List(TokenExpressionEnumerableFactory.RangeVectors(1, size, size));
        }
        /// <summary>
        /// Constructs an expression consisting of a single ParseError. Intended for testing.
        /// </summary>
        public static TokenExpression ParseError()
        {
            return Singleton(ErrorWrappers.ParseError);
        }

        /// <summary>
        /// Given a TokenExpressions outer that is "generic" in a variable variableName, constructs outer into a new TokenExpression by replacing occurances of variableName variable with "inner". For example, if inner == TokenExpressions.Linear("x", 4.0, 1.0) and outer == (TokenExpression) "2x", then the output is "2(4x + 1)".
        /// </summary>
        /// <param name="variableName">name of a variable (as a string)</param>
        public static TokenExpression Compose(string variableName, TokenExpression outer, TokenExpression inner)
        {
            TokenExpression result = new TokenExpression();
            int outerCount = outer.Count();
            for (int i = 0; i < outerCount; i++)
            {
                var token = outer[i];
                if (token is VariableToken && ((VariableToken)token).VariableName == variableName)
                {
                    // Parentheses go around inner unless it holds together without them, or unless
                    // a variable that is not at either end is already kept apart by outer.
                    bool wantParens = !inner.HangsTogetherWithoutExtraParens() && outerCount != 0 && (i == 0 || i == outerCount - 1 || !outer.IsolatesChild(i));
                    if (wantParens) result.Add(CalculatorTokens.CreateOpenParenToken());
                    foreach (ITreeToken innerToken in inner)
                    {
                        // Tokens are cloned so that the result shares no token objects with outer
                        // or inner.
                        result.Add(innerToken.Clone());
                    }
                    if (wantParens) result.Add(CalculatorTokens.CreateCloseParenToken());
                }
                else result.Add(token.Clone());
            }
            return result;
        }
    }
}
