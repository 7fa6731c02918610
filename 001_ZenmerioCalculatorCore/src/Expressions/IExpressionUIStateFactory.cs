using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
    /// <summary>
    /// An internal interface for the way we create AbstractExpressionUIStates.
    /// </summary>
    internal interface IExpressionUIStateFactory<TOutput> : IExpressionUIStateFactory where TOutput : AbstractExpressionUIState
    {
        /// <summary>
        /// Converts a token into a TOutput AbstractExpressionUIState object.
        /// </summary>
        /// <param name="token">The token to convert.</param>
        /// <param name="editing">If true, then the element will be editable.</param>
        /// <param name="cursorLogicalIndexOverride">The optional editing cursor position (in logical indicies)</param>
        /// <param name="recycleMe">If non-null, a TOutput to be recycled into the result, rather than reallocated.</param>
        TOutput SpecificFromToken(Zenmerio.Calculator.Core.Expressions.TreeTokens.ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null, TOutput recycleMe = default(TOutput));
    }
}
