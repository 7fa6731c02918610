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
    }
}
