using System.Drawing;

using Zenmerio.Common;

namespace Zenmerio.Common
{
    /// <summary>
    /// Platform text measurement. The Raw methods measure text directly, with maxWidth limiting the
    /// wrap width when it is given (NaN: no wrapping). TextSizingAdditions rounds the raw sizes
    /// to whole units for layout.
    /// </summary>
    public abstract class TextSizing
    {
        static TextSizing _Current;

        /// <summary>
        /// The sizing that layout and drawing use; a platform's sizing built with makeCurrent
        /// takes this place. Until one is built, the current platform builds its own here.
        /// </summary>
        public static TextSizing Current
        {
            get { return _Current ?? WJOperatingSystem.Current?.TextSizing; }
            set { _Current = value; }
        }

        protected TextSizing() : this(false)
        {
        }

        protected TextSizing(bool makeCurrent)
        {
            if (makeCurrent)
            {
                Current = this;
            }
        }

        #region Methods

        public abstract RectangleF RawBoundingRectangle(IAttributedString s, bool useDrawingFont, float maxWidth = float.NaN);
        public abstract float RawAscent(CommonFont font);
        public abstract float RawDescent(CommonFont font);

        /// <summary>
        /// How far the cursor moves past the text drawn with its drawing font. By default, the
        /// single-line width.
        /// </summary>
        public virtual float CursorAdvance(IAttributedString s)
        {
            return RawBoundingRectangle(s, true).Width;
        }

        /// <summary>
        /// Platforms that cache measurements empty the caches here.
        /// </summary>
        public virtual void ClearCache()
        {
        }

        #endregion Methods
    }
}
