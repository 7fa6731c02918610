using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
    public abstract partial class ElementWithOrientationDependentKeyboard : WindowModelElement, IGetKeyboardElement
    {
        #region Context/Keyboard/Element

        public IActionContext GetActionContext() => _Context;

        private DeviceDisplayMode _DisplayMode;

        public DeviceDisplayMode DisplayMode
        {
            get { return _DisplayMode; }
            set
            {
                // Setting the same mode again is a no-op, so repeated SetDisplayMode calls with an
                // unchanged size keep the existing keyboard.
                if (value != _DisplayMode)
                {
                    _DisplayMode = value;
                    DropCachedKeyboard();
                }
            }
        }

        void DropCachedKeyboard()
        {
            //remove any cached keyboard: the new one will be different
            var cached = CacheKeyboard;
            // The cached keyboard is only detached and dropped on the main thread. Off it,
            // the stale keyboard stays cached, and Keyboard keeps returning it until the
            // mode changes again on the main thread.
            if (cached != null && CalculatorThreadInfo.IsMainThread())
            {
                this.RemoveNativeChild(cached, ErrorHandling.BreakPoint, NativeElementUnregistrationHandling.Recursive);
                CacheKeyboard = null;
            }
        }

        public virtual DeviceDisplayMode GetDisplayMode(SizeF size) => DeviceDisplayModes.FromSize(size);

        public override void SetDisplayMode(SizeF size)
        {
            base.SetDisplayMode(size);
            DisplayMode = GetDisplayMode(size);
        }

        public ElementWithOrientationDependentKeyboard(IElement parent, IWindowActionScreenContext context) : base(parent, context)
        {
            _Context = context;
            // A new portrait keyboard width (Settings, Portrait Keyboard) is another keyboard.
            WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.SettingsKeyboardType, () =>
            {
                DropCachedKeyboard();
                this.InvalidateTree();
            });
            // NoMode makes CreateRawKeyboard return null, so no keyboard is built until a
            // real size sets a display mode.
            DisplayMode = DeviceDisplayMode.NoMode;
        }

        
        public IGetKeyboardElement Keyboard
        {
            get
            {
                var cache = CacheKeyboard;
                if (cache != null)
                    return cache;
                // A null result is cached as null too, so the next get calls CreateKeyboard again
                // rather than returning a stale value.
                cache = CreateKeyboard();
                var context = GetActionContext();
                // The keyboard is cached before UpdateKeyboard runs, so code reached from that
                // update that reads Keyboard gets this instance instead of building another.
                CacheKeyboard = cache;
                if (cache != null)
                //we just created a new keyboard, so have the window model check the context for updates, since the keyboard  depends on
                //the calculator's mode as well as anything else on the context.
                {
                    context.UpdateKeyboard();
                }
                return cache;
            }
        }

        public KeyboardElement GetKeyboardElement() => Keyboard.TryGetKeyboardElement();

        public KeyboardElement CreateRawKeyboard(KeyboardLayout layout)
        {
            var context = GetActionContext();
            var result = new KeyboardElement(this, layout, context);
            return result;
        }

        public KeyboardElement CreateRawKeyboard()
        {
            var group = WhichKeyboard;
            var mode = DisplayMode;
            var type = this.GetPortraitKeyboardTypeViaWM();
            KeyboardElement result;
            // In NoMode no layout is looked up and the result is null; callers must allow
            // for a missing keyboard.
            if (mode != DeviceDisplayMode.NoMode)
            {
                var layout = KeyboardLayoutEngine.GetKeyboard(group, mode, type);
                result = CreateRawKeyboard(layout);
            }
            else
                result = null;
            return result;
        }
        
        public IGetKeyboardElement CreateKeyboard()
        {
            var raw = CreateRawKeyboard();
            IGetKeyboardElement result;
            // On Android the raw keyboard is always wrapped in a DummyKeyboardOwningElement,
            // because the else branch is never taken; elsewhere the raw KeyboardElement, possibly
            // null, is used directly.
            if (WJOperatingSystem.Current.IsDroid())
            {
                if (true.HideCompilerWarnings())
                {
                    result = new DummyKeyboardOwningElement(this, raw);
                }
                else
                    result = raw;
            }
            else
            {
                result = raw;
            }
            return result;
        }

        public override void Measure(SizeF available)
        {
            // Reading Keyboard here forces the keyboard to be created and cached before the base
            // class measures the children.
            var keyboard = Keyboard;
            base.Measure(available);
        }

        public override void ReLayout(RectangleF newArranged, bool setDisplayMode, Zenmerio.Common.Graphics.InvalidationType invalidate, PointF externalDXY)
        {
            // Read before base.ReLayout, which may change the display mode and so drop the cached
            // keyboard. Comparing old and new then shows whether a replacement was made.
            var oldKeyboard = Keyboard;
            base.ReLayout(newArranged, setDisplayMode, invalidate, externalDXY);

            //invalidations required to recalculate the keyboard, if the newArranged rect triggers a new display mode
            //are performed by base.ReLayout.
            var newKeyboard = Keyboard;
            if (newKeyboard != oldKeyboard)
            {
                //very strange issue on Android: we never were getting the keyboard into the Native List on iOS. On Android the keyboard
                //stayed in our list from laying out WhichTab (the GenericCalculatorKeyboard) even when WhichTab was in the process of 
                //replacing it with RadixConvertersKeyboard, which didn't get native implementation until some user input later.
                //so sending this message every time the keyboard changes solves that problem.
                this.AddNativeChild(newKeyboard);
            }
        }

        #endregion
    }
}
