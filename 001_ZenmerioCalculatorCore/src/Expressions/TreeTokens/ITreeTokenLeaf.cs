/*
 * Leaf tree token with an attribute-free display string and a local encoding whose attribute
 * handling the caller chooses.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    public interface ITreeTokenLeaf : ITreeToken
    {
        string DisplayStringWithoutAttributes { get; }
        string GetLocalEncoding(EncodingAttributeHandling handling);
    }
}
