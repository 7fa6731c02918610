/*
 * Turns a wrapped value into its display string. Each typed visit method formats its payload and
 * stores the text via _SetResultString, and GetResultString reads it back. Doubles, complex values
 * and significant-figure values use the DisplayOptions passed to the constructor. Booleans,
 * BigIntegers and fractions use ToString, and strings pass through unchanged. Lists are formatted
 * recursively by visiting each child with this same instance.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Maths;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
    class WrapperDisplayStringFunction : UnwrappingFunction
    {
        /// <summary>
        /// Returns null when no result has been set, because of the null-conditional access.
        /// </summary>
        public virtual string GetResultString()
        {
            return _Result?.StringPayload;
        }

        public WrapperDisplayStringFunction(DecimalDisplayOptions options)
        {
            DisplayOptions = options;
        }

        public DecimalDisplayOptions DisplayOptions { get; set; }

        public override int MinimumNumberOfArguments => 1;
        public override string FunctionName => "Display string";
        public override string GetParserName()
        {
            return "DisplayString";
        }

        protected override void Fb(bool b)
        {
            string result = b.ToString();

            _SetResultString(result);
        }

        protected override void Fz(System.Numerics.Complex z)
        {
            DecimalDisplayOptions options = DisplayOptions;
            string result = z.DisplayString(options);
            _SetResultString(result);
        }

        protected override void Fx(double x)
        {
            DecimalDisplayOptions options = DisplayOptions;
            string result = x.DisplayString(options);
            _SetResultString(result);
        }

        protected override void FSig(SigFigDouble s)
        {
            DecimalDisplayOptions options = DisplayOptions;

            string result = s.DisplayString(options);
            _SetResultString(result);
        }

        protected override void Fs(string str)
        {
            _SetResultString(str);
        }

        protected override void FBig(System.Numerics.BigInteger big)
        {
            string result = big.ToString();
            _SetResultString(result);
        }

        protected override void Ff(Common.Maths.Numbers.Fraction<BigIntegerWrapper> f)
        {
            string result = f.ToString();
            _SetResultString(result);
        }

        protected override void Fl(ListWrapper list)
        {
            var children = list.Children;
            // Each child's Accept call overwrites this instance's result, so its string is read
            // immediately before the next child is visited. The pieces are joined with ", " and
            // wrapped in curly braces, so children yielding "1" and "2" give "{1, 2}".
            var strings = children.ToCommaSeparatedList((wrapper) =>
            {
                wrapper.Accept(this);

                string strippedOfOuterParens =
                    GetResult().StringPayload;

                return strippedOfOuterParens;
            }, ", ", ParenTypes.CurlyBraces);

            _SetResultString(strings);
        }
    }
}
