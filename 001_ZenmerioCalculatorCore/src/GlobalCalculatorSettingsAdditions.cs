/*
 * Adds an extension that records a token expression in the recents menus. When the recents
 * actually change and the caller asks for it, it saves all settings and flushes the local table
 * cache.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core
{
	internal static class GlobalCalculatorSettingsAdditions
    {
        public static bool UpdateRecents(this GlobalCalculatorSettings settings, TokenExpression te, bool save)
        {
            bool result = settings.RecentsMenus.UpdateRecents(te);
            // Nothing is saved when the recents are unchanged, even if save is true. Both operands
            // are plain bools, so using & rather than && has no side effect.
            if (result & save)
            {
                settings.SaveToTable();
                TableCache.Global.SaveLocal();
            }
            return(result);
        }
    }
}
