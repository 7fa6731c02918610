/*
 * Holds two assembly-internal string keys: one for the encoding attribute and a separate one for
 * serialization.
 */
#region Using directives

using System.Text;

#endregion

namespace Zenmerio.Calculator.Core
{
    internal static class EncodeAttributeKeys
    {
        public const string EncodingKey = "Encoding",
                            DummyEncodingKey = "EncodingForSerialization";
    }
}
