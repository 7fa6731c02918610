/*
 * A title the user can set, with model, display and default forms.
 */
namespace Zenmerio.Common
{
    public interface IEditableTitle
    {
        void UserSetTitle(string title);
        string GetModelTitle();
        string GetDisplayTitle();
        string GetDefaultTitle();
    }
}
