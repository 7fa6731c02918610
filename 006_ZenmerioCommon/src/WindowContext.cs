/*
 * Base window context whose PostStartup hook does nothing unless a subclass overrides it.
 */
using Zenmerio.Common.Notifications;
using Newtonsoft.Json;


namespace Zenmerio.Common
{
    public class WindowContext : IWindowContext
    {
        public virtual void PostStartup( )
        {
        }
    }
}
