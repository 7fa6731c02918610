namespace Zenmerio.Calculator.Core.Expressions
{
    using Zenmerio.Common;

    static public class ICalculatorTokenAdditions
    {
        static public void ApplyAttributes(this ICalculatorToken token, string encodedAttributes)
        {
            // Decodes the encoded text into a collection and then applies it through
            // SetAttributes, which takes a collection.
            AttributeCollection attributes = new AttributeCollection(encodedAttributes);
            token.SetAttributes(attributes);
        }
    }
}
