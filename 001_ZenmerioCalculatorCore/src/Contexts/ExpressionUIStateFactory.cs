/*
 * Defines the base for factories that turn a tree token into a display state. The generic subclass
 * lets a factory return its own state type while still serving callers of the untyped FromToken.
 */
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;

namespace Zenmerio.Calculator.Core.Contexts
{
    public abstract class ExpressionUIStateFactory : IExpressionUIStateFactory
    {
        public abstract AbstractExpressionUIState FromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null);
    }

    public abstract class ExpressionUIStateFactory<TOutput> : ExpressionUIStateFactory
    where TOutput : AbstractExpressionUIState
    {
        #region Methods

        public abstract TOutput SpecificFromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null);

        /// <summary>
        /// Forwards the arguments unchanged to SpecificFromToken and returns its TOutput as the
        /// base state type, so a null from the specific method comes back as null.
        /// </summary>
        public override AbstractExpressionUIState FromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
        {
            TOutput specific = SpecificFromToken(token, editing, cursorLogicalIndexOverride);
            return specific;
        }

        #endregion Methods
    }
}
