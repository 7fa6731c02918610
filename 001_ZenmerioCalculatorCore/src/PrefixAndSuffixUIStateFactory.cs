/*
 * Builds a display list of three entries for a token: a prefix, the token's text and a suffix,
 * each given as a function that maps a state to a state. The token's text can leave out its
 * attribute display string, depending on a flag and on whether that string is a mystery-function
 * string. A recycleMe list that is passed in is reused instead of allocating a new one.
 */
using System;

using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
    public class PrefixAndSuffixUIStateFactory : ExpressionUIStateFactory<ExpressionUIStateList>
    {
        public PrefixAndSuffixUIStateFactory(Func<IExpressionUIState, IExpressionUIState> prefixGetter, Func<IExpressionUIState, IExpressionUIState> suffixGetter, bool ignoreAttributeDisplayString)
        {
            PrefixGetter = prefixGetter;
            SuffixGetter = suffixGetter;
            IgnoreAttributeDisplayString = ignoreAttributeDisplayString;
        }

        public Func<IExpressionUIState, IExpressionUIState> PrefixGetter { get; set; }

        public Func<IExpressionUIState, IExpressionUIState> SuffixGetter { get; set; }

        public bool IgnoreAttributeDisplayString { get; set; }

        private bool ShouldIgnoreAttributeDisplayString(ITreeToken token)
        {
            // Mystery-function strings are always kept, whatever IgnoreAttributeDisplayString
            // says.
            if (GuessMyFunctionGameStatics.IsMysteryFunctionString(token.AttributeDisplayString))
            {
                return false;
            }

            return IgnoreAttributeDisplayString;
        }

        public override ExpressionUIStateList SpecificFromToken(ITreeToken token, IGetWindowModel window, bool editing = true, int? cursorLogicalIndexOverride = null, ExpressionUIStateList recycleMe = null)
        {
            if (recycleMe == null)
            {
                recycleMe = new ExpressionUIStateList();
            }

            var getPrefix = PrefixGetter;
            var getSuffix = SuffixGetter;

            ITreeToken innerToken;
            var text = ExpressionUIStateFactories.Text;
            if (ShouldIgnoreAttributeDisplayString(token))
            {
                // The token is cloned so that clearing the attribute string does not change the
                // caller's token.
                innerToken = token.Clone();

                innerToken.AttributeDisplayString = null;
            }
            else
            {
                innerToken = token;
            }

            // The entry's current state is passed as the text factory's last argument, which is
            // the recycling slot in this signature. Editing is always true and no cursor override
            // is passed, whatever this call received.
            Func<IExpressionUIState, IExpressionUIState> tokenState = state => text.FromToken(innerToken, window, true, null, state);

            recycleMe.CreateOrUpdateEntry(0, getPrefix);
            recycleMe.CreateOrUpdateEntry(1, tokenState);
            recycleMe.CreateOrUpdateEntry(2, getSuffix);
            return recycleMe;

        }
    }

}
