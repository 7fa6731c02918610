/*
 * Copy and paste support, plus asking whether an edit action applies.
 */
using Zenmerio.Common.Actions;

namespace Zenmerio.Common
{
    public interface ICopyPaste : ICopyText, IPasteTo
    {
        bool CanPerform (EditAction action);
    }
}
