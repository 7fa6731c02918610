/*
 * Menu contract: an attributed title plus its list of menu items.
 */
using System.Collections.Generic;
using Zenmerio.Common.Portable;

namespace Zenmerio.Common.Commands
{
    public interface ICommonMenu{
        AttributedString GetTitle();
        List<ICommonMenuItem> GetMenuItems();
    }
}
