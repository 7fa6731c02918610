namespace Zenmerio.Common
{
    /// <summary>
    /// How a tab bar tab shows its label and icon.
    /// </summary>
    public enum TabBarTabType
    {
        TextLeftOfIcon,
        IconOnly,
        /// <summary>
        /// The label alone, no icon.
        /// </summary>
        Text
    }
}
