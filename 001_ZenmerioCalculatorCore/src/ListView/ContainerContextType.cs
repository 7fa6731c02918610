/*
 * Says whether a container context is a list or a scroll view.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.ListView
{
    public enum ContainerContextType
    {
        List,
        Scroll
    }
}
