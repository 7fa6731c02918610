/*
 * Walks a token tree and appends text to Result. Plain tokens add their display string, digit
 * tokens add their raw text, and token expressions contribute only their children. Wrappers, lists
 * included, pass through the settings' output form and are then formatted with the decimal
 * options. Setup resets Result, so one instance can be reused for another pass.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Calculator.Core.Expressions.TreeVisitors
{
    /// <summary>
    /// Returns the concatenated DisplayStrings, according to the settings.
    /// </summary>
    internal class DisplayStringWithSettingsVisitor : DefaultTreeTokenVisitor
    {
        public NumberDisplaySettings Settings { set; get; }
        public WrapperDisplayStringFunction InnerVisitor { get; set; }
        public IWrapperFunction OutputForm { get; set; }
        /// <summary>
        /// Falls back to the identity output form when the settings' output form is null or is not
        /// an IWrapperFunction, because the as cast in Setup yields null in that case.
        /// </summary>
        public IWrapperFunction NonNullOutputForm => OutputForm ?? CalculatorOutputForms.Identity;
        public string Result { get; set; }
        public DisplayStringWithSettingsVisitor(NumberDisplaySettings settings)
        {
            Setup(settings);
        }

        public void Setup(NumberDisplaySettings settings)
        {
            Settings = settings;
            var options = settings.DecimalOptions;
            InnerVisitor = new WrapperDisplayStringFunction(options);
            OutputForm = settings.OutputForm as IWrapperFunction;
            Result = "";
        }

        public DecimalDisplayOptions Options => InnerVisitor.DisplayOptions;

        protected override void DefaultVisit(ITreeToken visitedToken)
        {
            string extra = visitedToken.GetDisplayString();
            Result += extra;
        }

        public override void Visit(DigitToken visitedToken)
        {
            Result += visitedToken.Text;
        }


        public override void Visit(ListWrapper visitedToken)
        {
            // Routing lists to VisitWrapper stops the base class from also appending each child,
            // so a list is rendered once as a whole.
            VisitWrapper(visitedToken);
        }

        public override void VisitWrapper(Wrapper visitedToken)
        {
            var options = Options;
            var temporaryDisplayWrapper = NonNullOutputForm.F1(null,visitedToken);
            var display = temporaryDisplayWrapper.GetDisplayString(options);
            Result += display;
        }

        public override void Visit(TokenExpression visitedToken)
        {
            VisitChildren(visitedToken);
        }
    }
}
