using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics.TestGraphics;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.GenericProperties;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// This is a test context I am using to examine the flakey sizing of the cursor element seen in early 2016 by Android users.
    /// </summary>
    class TestCursorPositioningContext : EditableExpressionContext
    {
        public static TestCursorPositioningContext New(IGetWindowModel getStore)
        {
            var result = new TestCursorPositioningContext(getStore);
            return result;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TestCursorPositioningContext(IGetWindowModel getStore) : base(getStore)
        {
            var gps = new TokenExpressionGenericPropertyStore(TokenExpressionGenericPropertyStores.__DefaultConvert(getStore));
            // The seed expression is a string token followed by a number, used as fixed sample
            // content.
            var te = TokenExpression.Decode(@"""ABC"" 123");
            gps.Value = te;
            // Edits go through CurrentExpressionWasChanged, which pushes the new display into the
            // test element.
            gps.NotifyDisplay = (property) => { CurrentExpressionWasChanged(property); };
            CurrentExpression = gps;
        }

        /// <summary>
        /// The gps we're using to store the expresion
        /// </summary>
        public TokenExpressionGenericPropertyStore CurrentExpression
        {
            get;
            set;
        }

        /// <summary>
        /// The return expression is just CurrentExpression.
        /// </summary>
        public override TokenExpressionGenericPropertyStore GetCurrentExpression()
        {
            return CurrentExpression;
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            return TitleBarInfos.FromTitles(new[] { "Cursor" });
        }

        public override void CurrentExpressionWasChanged(IGetDisplay<IExpressionUIState> getDisplay)
        {
            TestCursorFudgeFactorElement tcf = _TCFFElement;
            // Changes that arrive before CreateElement has run are ignored, because there is no
            // element to update yet.
            if (tcf != null)
            {
                var display = getDisplay.GetDisplay();
                var content = tcf.Content;
                // Updates the content immediately rather than on a later invalidation.
                content.Update(display, InvalidationTimes.Now);
            }
        }

        /// <summary>
        /// The TestCursorFudgeFactorElement created by CreateElement.
        /// </summary>
        private TestCursorFudgeFactorElement _TCFFElement
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a TestCursorFudgeFactorElement
        /// </summary>
        protected override IElement CreateElement()
        {
            // Keeps the element so later expression changes can reach its Content.
            return _TCFFElement = new TestCursorFudgeFactorElement(this);
        }

        /// <summary>
        /// Not supported here; always throws.
        /// </summary>
        public override IRightParenKeyUpdater GetRightParenKeyUpdater()
        {
            // This test context has no right-paren key handling, so any call to it is treated as
            // an error.
            throw new BreakingException();
        }
    }
}
