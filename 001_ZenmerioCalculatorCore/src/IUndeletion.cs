/*
 * Supplies undeletion entries as common menu items.
 */
using System.Collections.Generic;
using Zenmerio.Common.Commands;

namespace Zenmerio.Calculator.Core
{
    public interface IUndeletion
    {
        IEnumerable<ICommonMenuItem> GetUndeletionMenuItems();
    }
}
