using System.Drawing;

using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Platform text measurement. The Raw methods measure text directly, with maxWidth limiting the
    /// wrap width when it is given.
    /// </summary>
    public abstract class TextSizing
    {
        #region Methods

        public abstract RectangleF RawBoundingRectangle(AttributedString s, float? maxWidth = null);
        public abstract float RawAscent(PCLFont font);
        public abstract float RawDescent(PCLFont font);
        public abstract float CursorAdvance(AttributedString s);

        #endregion Methods
    }
}
