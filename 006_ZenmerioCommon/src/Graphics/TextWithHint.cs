using System;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// This is most commonly used for an editable text box.  The text might need to be drawn very differently then the hint,
    /// so the drawings are separated here with a few functions to place them.
    /// </summary>
    public class TextWithHint : DrawerModel, IGetText
    {
        public override bool IsText() => true;

        public override string GetText() => Text;

        public override bool ResolveDraw(GraphicsContext g, System.Drawing.RectangleF rect, FamilyDrawer drawer) => drawer.GetDrawer(this).DrawImplementation(g, rect, this);

        public override System.Drawing.SizeF ResolveDoUnadjustedMeasure(System.Drawing.SizeF available, FamilyDrawer drawer) => drawer.GetDrawer(this).DoUnadjustedMeasureImplementation(available, this);

        public override System.Drawing.RectangleF ResolveGetDrawingBounds(System.Drawing.RectangleF available, FamilyDrawer drawer) => drawer.GetDrawer(this).GetDrawingBoundsImplementation(available, this);

        public float Scale { get; protected set; }

        private Func<string> TextGetter { get; set; }

        private Func<string> HintGetter { get; set; }

        public bool ShrinksWidthIfPossible { get; set; }

        /// <summary>
        /// This can be used to add an error condition to the hint - particularly important for password hints, which are often the only
        /// way for the user to know what is wrong with their password.
        /// NOTE: this will stack if you call it multiple times!
        /// </summary>
        /// <param name="suffix"></param>
        public void AddHintSuffix(string suffix)
        {
            var old = HintGetter;
            // The old getter is captured, so each call wraps the last one and suffixes build up in
            // order.
            Func<string> g = () => old().StringWithSuffix(suffix);
            HintGetter = g;
        }

        /// <summary>
        /// A getter that was set to null makes Text null instead of throwing.
        /// </summary>
        public string Text { get => TextGetter?.Invoke(); protected set => TextGetter = () => value; }

        public string Hint { get => HintGetter?.Invoke(); protected set => HintGetter = () => value; }

        public void Update(string text, string hint)
        {
            Text = text;
            Hint = hint;
        }

        /// <summary>
        /// Gets passed a scale AND a stylesheet because these determine to coloring and sizing strategies.
        /// </summary>
        /// <param name="textGetter"></param>
        /// <param name="hintGetter"></param>
        /// <param name="scale"></param>
        /// <param name="sheet"></param>
        public TextWithHint(Func<string> textGetter, Func<string> hintGetter, float scale = float.NaN, IStyleSheet sheet = null)
        {
            // With no sheet given, the shared TextWithHint stylesheet is used.
            IStyleSheet s = sheet ?? StyleSheets.TextWithHint;

            // NaN is the default and means no explicit scale.
            Scale = scale;
            TextGetter = textGetter;
            HintGetter = hintGetter;
            SetStyleSheet(s);
        }

        /// <summary>
        /// The values are captured once, so Text and Hint stay constant until Update is called.
        /// </summary>
        public TextWithHint(string text, string hint = null, float scale = float.NaN, IStyleSheet sheet = null) : this(() => text, () => hint, scale, sheet)
        {
        }

        public override string ToString()
        {
            string s = "text: " + Text + " hint: " + Hint + " scale: " + Scale;
            return s;
        }
    }
}
