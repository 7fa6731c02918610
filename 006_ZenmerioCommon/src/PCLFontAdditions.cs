namespace Zenmerio.Common
{
    public static class PCLFontAdditions
    {
        /// <summary>
        /// Falls back to LastResorts.Font when the check fails.
        /// </summary>
        public static PCLFont SafeWithCheck(this PCLFont font)
        {
            var ret = font.SafeWithCheck(LastResorts.Font);
            return ret;
        }

        /// <summary>
        /// The font; when there is none, a breakpoint, then fallback's size, bold and italic as a
        /// PCLFont.
        /// </summary>
        public static PCLFont SafeWithCheck(this PCLFont font, CommonFont fallback)
        {
            if (font != null)
            {
                return font;
            }
            Debugging.CommonDebug.ReturningNullCheck((object)null);
            return new PCLFont(fallback.GetPointSize(), fallback.GetBold(), fallback.GetItalic());
        }
    }
}
