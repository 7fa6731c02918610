/*
 * Builds ready-made list rows for the calculator's menus. Each row pushes a new screen context
 * when chosen, and that context is created only at that moment: a polynomial solver for one
 * degree, the linear system solver, or the about page of a reference that can be downloaded.
 */
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Model.ReferenceEditor;

using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.ListView
{
    public static class CalculatorListItems
    {
        public static IListItem PolynomialSolverSelectionListItem(int degree)
        {
            return ListItems.PushContext<IWindowActionScreenContext>(PolynomialNames.PolynomialDegreeName(degree, false), (parent) => PolynomialSolverContext.New(parent, degree));
        }
        public static IListItem SystemSolverListItem()
        {
            return ListItems.PushContext<IWindowScreenContext>("Linear system solver", (window) => SystemOfEquationsContext.New(window));
        }
        public static IListItem Download(ReferenceMetaModel meta)
        {
            string title = meta.Title;
            string author = meta.Author;

            // The title is shown with the author as its hint, and the submenu accessory marks that
            // choosing the row opens another screen.
            var item = ListItems.Drawer(new TextWithHint(title, author), AccessoryType.Submenu, null);
            var action = ContextActions.Push(() => new AboutReferenceContext(meta, AboutReferenceContextStyle.PotentialDownload));
            item.SetSelectionAction(action);
            return item;
        }
    }
}
