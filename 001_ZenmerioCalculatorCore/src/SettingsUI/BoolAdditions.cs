namespace Zenmerio.Calculator.Core.SettingsUI
{
    /// <summary>
    /// A two-way setting shown as a pick list of two rows: false is row 0, true row 1.
    /// </summary>
    public static class BoolAdditions
    {
        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        public static bool ToBool(this int value)
        {
            return value != 0;
        }
    }
}
