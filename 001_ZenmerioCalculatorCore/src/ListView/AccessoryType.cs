/*
 * The kinds of accessory a list item can show; None is 0 and so is the default.
 */
namespace Zenmerio.Calculator.Core.ListView
{
    public enum AccessoryType
    {
        None,
        InfoButton,
        Submenu,
        Other
    }
}
