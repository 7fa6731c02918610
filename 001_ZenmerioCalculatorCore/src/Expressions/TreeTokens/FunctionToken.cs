using System;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// A class encapsulating operators applied to defined values (including built-in Calculator functions).
    /// </summary>
    public class FunctionToken : TreeTextToken, IProgrammable, IWindowModelDisplayString
    {
        /// <summary>
        /// Constructs the FunctionToken corresponding to the given input string.
        /// </summary>
        internal FunctionToken(string name) : base(name)
        {
        }

        /// <summary>
        /// Determines whether the given function always takes arguments. Does not count functions like PureMatrix that don't have built-in names.
        /// </summary>
        public virtual bool ExpectsParens()
        {
            return ExpectsParens(this.Text);
        }

        #region ITreeToken
        /// <summary>
        /// Returns TreeTokenType.FUNC if the last character is '(', and TreeTokenType.MYCONSTANT otherwise.
        /// </summary>
        public override TreeTokenType TokenType
        {
            get
            {
                string text = GetText();
                // Whether this is a function or a constant depends only on the trailing "(" in the
                // text.
                if (text.EndsWithInvariant("(")) return TreeTokenType.FUNC;
                return TreeTokenType.MYCONSTANT;
            }
        }
        #endregion

        /// <summary>
        /// Returns the name of the function without an open paren at the end.
        /// </summary>
        private string FunctionName
        {
            get
            {
                string fulltext = GetText();
                // TrimEnd removes every trailing "(", not just one.
                char[] charsToTrim = "(".ToCharArray();
                return fulltext.TrimEnd(charsToTrim);
            }
        }

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override ITreeToken Clone()
        {
            return new FunctionToken(this);
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        internal FunctionToken(FunctionToken cloneMe) : base(cloneMe)
        {
        }

        /// <summary>
        /// Constructs a FunctionToken corresponding to the given input function, but customized to display the specified display name to the user.
        /// </summary>
        internal FunctionToken(string functionName, string displayName) : this(functionName)
        {
            this.AttributeDisplayString = displayName;
        }

        /// <summary>
        /// True if it's a user matrix function; otherwise defers to the base class.
        /// </summary>
        public override bool RefuseToEncodeDisplayString()
        {
            if (this.IsUserMatrix()) return true;
            return base.RefuseToEncodeDisplayString();
        }

        /// <summary>
        /// Gets the minimum number of arguments taken by this function (e.g., 2 if the function is "Subtract(").
        /// </summary>
        public static int NumberOfArguments(string functionText)
        {
            // Commas, parentheses and spaces are trimmed from both ends so that "Subtract(" and
            // "Subtract( , )" find the same function.
            char[] trimChars = ",( ".ToCharArray();
            IWrapperFunction function = FunctionLookups.FunctionNamed(functionText.Trim(trimChars));
            int result;
            if (function == null)
            {
                //probably a user function
                result = 1;
            }
            else result = function.MinimumNumberOfArguments;
            return result;
        }

        /// <summary>
        /// Gets whether the function in the string definitely expects arguments.
        /// </summary>
        public static bool ExpectsParens(string functionText)
        {
            bool result = false;
            int numberOfArgs = NumberOfArguments(functionText);
            string funcNameLowered = functionText.ToLowerInvariant().TrimEnd("(".ToCharArray());
            // "error" is given parentheses even when its lookup reports zero arguments.
            if (numberOfArgs > 0 || funcNameLowered == "error")
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Gets the expected number of arguments, for purpose of evaluation.
        /// </summary>
        public int ExpectedNumberOfArguments
        {
            get
            {
                return NumberOfArguments(GetText());
            }
        }

        private int NArgumentsForEncoding
        {
            get
            {
                int nArgs = ExpectedNumberOfArguments;
                if (nArgs < 0)
                {
                    CommonDebug.UnexpectedInputBreakpoint();
                }
                return nArgs;
            }
        }

        public override int EncodingWantsSpaceAfter()
        {
            // Functions that expect parentheses return -2, and the rest want a space after them.
            if (this.ExpectsParens()) return -2;
            return 1;
        }

        /// <summary>
        /// Gets the "parse-able" string that represents this function --- e.g. "Contains( , )"
        /// </summary>
        public string ProgrammingString
        {
            get
            {
                string baseString = this.FunctionName;
                int nArgs = NArgumentsForEncoding;
                if (nArgs < 0)
                {
                    throw new SomethingIsWrongException();
                }
                string insert = " ";
                // The argument slots are one space plus ", " for each argument after the first,
                // e.g. 2 arguments give "Contains( , )".
                for (int i = 1; i < nArgs; i++)
                {
                    insert += ", ";
                }
                string result;
                // Functions with no arguments are written without parentheses.
                if (nArgs == 0) result = baseString;
                else result = baseString + "(" + insert + ")";
                return result;

            }
        }

        public override string GetDisplayString()
        {
            return base.GetDisplayString();
        }

        /// <summary>
        /// Gets the display string. E.g. used to determine that the display string of the derivative functional DD(Subtract(x, 1.0), x) is "Subtract'(x, 1.0)".
        /// </summary>
        /// <param name="window"></param>
        public override string GetDisplayString(IGetWindowModel window)
        {
            /*
             * 1. Take its name, look it up in the environment, and take its user-defined display name
             * 2. Otherwise, take its inherent name (i.e., Text).
             * 3. Ensure that it has an open paren at the end, if it expects arguments.
             */
            string functionNameHardcoded = this.Text; //this instead of AttributeDisplayString because we want DDy(Subtract(x, Constants.One), x){x = 1} to have display string Subtract'(1, 1) and not Subtract'(x, 1)
            string displayString = null;
            if (window != null)
            {
                // A user-defined display name found by the raw Text takes the place of the
                // built-in name.
                UserExpression userExpression = window.GetExpressionStoreViaWM()?.InvokableUserExpressionNamed(functionNameHardcoded);
                displayString = userExpression?.DisplayNameResolved;
            }
            if (displayString == null) displayString = functionNameHardcoded;
            if (this.ExpectsParens()) displayString = displayString.StringWithSuffix("(");
            return displayString;
        }
    }
    /// <summary>
    /// Extension methods for <see cref="FunctionToken"/>.
    /// </summary>
    static class FunctionTokenAdditions {
        public static bool IsUserMatrix(this FunctionToken token)
        {
            string text = token.Text;
            // This matches "Matrix" plus exactly one more character, ignoring case.
            if (text.StartsWithInvariantIgnoreCase("Matrix") && text.Length == "Matrix".Length + 1) return true;
            return false;
        }
    }
    
}
