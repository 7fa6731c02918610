/*
 * CastTo wraps a command for TDetail in a CastingCommand, so it can be used as a command for
 * TPublic. It runs only when the context is also a TDetail.
 */
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public static class ICommandDetailsAdditions
    {
        //-----------------------------------------------------------------------
        public static ICommandDetails<IActionContext, TPublic> CastTo<TPublic, TDetail>(this ICommandDetails<IActionContext, TDetail> inner)
            where TPublic : class, IActionContext
            where TDetail : class, IActionContext
        {
            return new CastingCommand<TDetail, TPublic>(inner);
        }
    }
}
