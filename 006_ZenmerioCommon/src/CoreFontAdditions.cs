/*
 * Extensions that turn a null CoreFont into the shared LastResorts.Font; the mutable variant then
 * copies that shared font so a caller's edits cannot change it.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
    public static class CoreFontAdditions
    {
        public static CoreFont NotNull(this CoreFont font)
        {
			CoreFont result = font.NotNull(LastResorts.Font);
            return result;
        }
        
        public static CoreFont MutableNotNull(this CoreFont font)
        {
            CoreFont nntFont = NotNull(font); // Local variable for performance
            // A real font is returned as is; only the shared fallback instance is replaced by a
            // new copy.
            CoreFont result = ReferenceEquals(nntFont, LastResorts.Font) ? new CoreFont(nntFont) : nntFont;
            return result;
        }
    }
}
