using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    /// <summary>
    /// This class delegates its properties to a stylesheet retrieved later.
    /// This is used to make the standard-stylesheets on instances, even though they must be instantiated before the stylesheet object exists.
    /// </summary>
    public class WrappingStyleSheet : StyleSheet
    {
        public Func<IStyleSheet> GetInner { get; set; }

        /// <summary>
        /// The actual inner stylesheet.
        /// </summary>
        public IStyleSheet Inner
        {
            get
            {
                IStyleSheet r = null;
                try
                {
                    // The getter runs on every property read, so a sheet created later is picked
                    // up.
                    r = GetInner();
                }
                catch (Exception e)
                { e.LogAndBreak(); }
                // An exception or a null result falls back to the last-resort sheet, so callers
                // never get null.
                r = r ?? LastResorts.StyleSheet;
                return r;
            }
        }

        public WrappingStyleSheet(Func<IStyleSheet> getInner) : base()
        {
            GetInner = getInner;
        }

        /// <summary>
        /// Convenience version for static stylesheets.
        /// </summary>
        /// <param name="inner"></param>
        public WrappingStyleSheet(IStyleSheet inner) : this(() => inner)
        { }

        /// <summary>
        /// As <see cref="StyleSheet.GetHorizontalAlignmentQ(IStylable, IStylable)"/>.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider)
        {
            return Inner.GetHorizontalAlignmentQ(target, provider);
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider)
        {
            return Inner.GetVerticalAlignmentQ(target, provider);
        }

        public override Color? GetBackgroundColorQ(IStylable target, IStylable provider)
        {
            return Inner.GetBackgroundColorQ(target, provider);
        }

        public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
        {
            return Inner.GetFontQ(target, provider, scale);
        }

        public override Color? GetTextColorQ(IStylable target, IStylable provider)
        {
            return Inner.GetTextColorQ(target, provider);
        }

        public override ThicknessF GetPaddingQ(IStylable target, IStylable provider)
        {
            return Inner.GetPaddingQ(target, provider);
        }
    }
}
