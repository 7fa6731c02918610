/*
 * Supplies padding for settings elements. The first and third values are a fixed 0.1, the second
 * and fourth a caller-chosen dy, and the default property uses a dy of 0.02.
 */
using Zenmerio.Common;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core
{
    public static class SettingsElementDefaults
    {
        public static ThicknessF SettingsElementPaddingWithDY( float dy )
        {
            float dx = 0.1f;
            var result = ThicknessF.ProportionalThicknessIN( dx, dy, dx, dy );

            return result;
        }
        public static ThicknessF SettingsElementPadding
        {
            get
            {
                return SettingsElementPaddingWithDY( 0.02f );
            }
        }
    }
}
