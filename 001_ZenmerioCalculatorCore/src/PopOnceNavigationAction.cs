/*
 * Requests one step of back navigation by posting NavigationActionPop on the default notification
 * center, with itself as sender and no payload; the context argument is ignored.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
    public class PopOnceNavigationAction : ContextAction
    {
        public PopOnceNavigationAction()
        {
        }
        public override void PerformInContext(IScreenContext context)
        {
            var center = NotificationCenter.DefaultCenter;
            center.Post(NotificationKey.NavigationActionPop, this, null);
        }       
    }
}
