namespace Zenmerio.Common.Commands
{
    /// <summary>
    /// One menu entry; GetChildMenu returns null when there is no submenu.
    /// </summary>
    public interface ICommonMenuItem{
        IAttributedString GetTitle();
        void HandleSelected();
        string GetToolTip();
        // Gets a child ICommonMenu if there is one; else returns null
        ICommonMenu GetChildMenu(bool recursiveOK);
        string GetKeyboardShortcut();
        // Client data -- not required for BaseCommonMenuItem
        object Context { get; }
    }
}
