using Zenmerio.Common.Maths.DisplayStrings;

namespace Zenmerio.Common.Maths.DisplayStrings
{
    public static class DecimalDisplayOptionsAdditions
    {
        public static string IntegerFormatStringWhenBelowSciCutoff(this DecimalDisplayOptions options)
        {
            // Returns the "N0" format for grouped digits when Commas is set, otherwise the default
            // format.
            return options.Commas ? "N0" : "";
        }
    }
}
