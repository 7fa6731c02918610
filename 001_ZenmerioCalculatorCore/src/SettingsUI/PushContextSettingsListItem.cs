/*
 * A settings list row that shows a submenu accessory and, when selected, posts a request to push a
 * new screen. The supplied getter runs on every selection, so each press pushes whatever context
 * the getter returns at that moment. The selecting context is passed as the screen the push starts
 * from.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Calculator.Core.ListView;
using System;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public class PushContextSettingsListItem : SelectableSettingsListItem
    {
        public PushContextSettingsListItem(string text, Func<IScreenContext> pushContextGetter)
            : base(text, 
                  fromContext =>
                  {
                      var newContext = pushContextGetter.Invoke();
                      NotificationCenter.DefaultCenter.PostPushScreenRequest(fromContext, newContext, false);
                  })
        {

        }

        public override AccessoryType GetAccessoryType()
        {
            return AccessoryType.Submenu;
        }
    }
}
