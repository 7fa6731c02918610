using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;
using System;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// A class encapsulating all encodings of numeric (as opposed to symbolic) real and complex numbers in the token expression tree.
    /// </summary>
    public class DigitToken : TreeTextToken, IDigitText
    {
        protected DigitToken() { }
        /// <summary>
        /// Create a numeric token encoding the given string, e.g. "-1.5".
        /// </summary>
        /// <param name="text"></param>
        public DigitToken(string text) : base(text) { }

        /// <summary>
        /// The text actually encoded by the text field.
        /// </summary>
        public override string DigitText => this.Text;

        /// <summary>
        /// The "R" round-trip format keeps the text enough to parse back to the same double.
        /// </summary>
        public DigitToken(Double value) : this(value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)) { }

        public DigitToken(Complex z) : this(z.ToString(true)) { }

        public override void Accept(ITreeTokenVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override ITreeToken Clone()
        {
            return new DigitToken(this.DigitText);
        }

        public override int EncodingWantsSpaceAfter()
        {
            // Text ending in an uppercase "I" wants a space after it; all other numbers want none.
            if (this.Text.EndsWithInvariant("I")) return 1;
            return 0;
        }
    }
}
