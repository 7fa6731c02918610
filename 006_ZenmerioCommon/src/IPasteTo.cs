/*
 * Receives a paste action to apply.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common
{
    public interface IPasteTo
    {
        void PasteTo(PasteAction pasteMe);
    }
}
