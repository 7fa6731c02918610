/*
 * Parses an EditAction from its name ignoring case, so "COPY" yields Copy and unknown text yields
 * None.
 */
using System;

namespace Zenmerio.Common
{
    public static class EditActionAdditions
    {
        public static EditAction FromString(string s)
        {
            // Only values numbered from Copy up to, not including, None are tried.
            for (EditAction e = EditAction.Copy; e < EditAction.None; e++)
            {
                if (e.ToString().ToLower() == s.ToLower())
                {
                    return e;
                }
            }
            return EditAction.None;
        }
    }
}
