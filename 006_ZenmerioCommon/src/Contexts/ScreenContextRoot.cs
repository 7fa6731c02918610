/*
 * Base for screen contexts. It declares the abstract lifecycle, layout, ad, undo and reload
 * members each screen must supply. It also gives do-nothing or neutral defaults for the buttons,
 * external keys, copy, paste and help, and the screen serves as its own copy and paste target.
 * Parent and wrapper links are weak references, so a child screen does not keep its parent or
 * wrapper alive. IsPopping is worked out from a stored time, so the flag clears itself three
 * seconds after it is set.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;

namespace Zenmerio.Common.Contexts
{
    public abstract class ScreenContextRoot : ModelObject, IScreenContext, IGetParent<IScreenContextParent>, IGetCurrentScreenContext
    {
        public abstract void OnPause();
        public abstract void OnDisappeared();
        public abstract void OnResume();
        public abstract IElement GetContentElement();
        public abstract Color GetBackgroundColor();
        public abstract IScreenContext GetModalContext();
        public abstract bool RemoveModalChild();
        public abstract bool IsWeb();
        public abstract void FontSizeSettingChanged();
        public abstract bool IsPaused();
        public abstract BarPositioningStrategy GetAdPositioningStrategy();
        public abstract IBarElement UpdateTopBar(ScreenElementMetadata meta, bool invalidate = true);
        public abstract ReloadType GetReloadTypeNextOrCurrentResume();
        public abstract WindowElement GetWindowElement();
        public abstract WindowElement GetWindowElement(ScreenElementMetadata meta);
        public abstract ResizeHandlingType GetResizeHandling(SizeF oldPixelSize, SizeF newPixelSize);
        public abstract void ResizeComponents(RectangleF fromRect, RectangleF toRect, ScreenElementMetadata meta, bool force);
        public abstract bool ShouldRecreateOnPurchase();
        public abstract string GetBackTitle(int maxLength = 10);
        public abstract void SetBackOverride(string backOverride);
        public abstract bool Reload();
        public abstract void ReloadWhenPossible();
        public abstract void ForceMajorReloadNextResume();
        public abstract TitleBarInfo GetTitleBarInfo(bool tryHard);
        public abstract bool IsBookmark();
        public abstract FuzzyBool WantsAd();
        public abstract bool WantsProUpgradeBottomBar();
        public abstract float GetAdTopMarginCoefficient();
        public abstract bool UpdateFromUndoState(IContextState state);
        public abstract IContextState GetUndoState();
        public abstract void ScrollWheel(ScrollWheel wheel);
        public abstract object GetNativeObject();
        public abstract Requirements LocalMetRequirements { get; }
        public abstract UndoManager UndoManager { get; }

        /// <summary>
        /// Screens that do not override this report Unknown.
        /// </summary>
        public virtual ScreenContextType GetScreenContextType()
        {
            return ScreenContextType.Unknown;
        }

        public virtual void HandleExternalKeypress(Key key, object data)
        {
            // DO NOTHING by default
        }

        public virtual void RightButtonPressed()
        {
            // do nothing.
        }
        public virtual void LeftButtonPressed()
        {
            // do nothing
        }

        public virtual bool AcceptsExternalKeyboardInput()
        {
            return false;
        }

        public virtual BarPositionType BannerAdPosition { get; set; }

        /// <summary>
        /// Returns the screen itself; subclasses change copying by overriding CopyText and
        /// CanPerform, not this method.
        /// </summary>
        public ICopyText GetCopyText()
        {
            return this;
        }

        /// <summary>
        /// Returns the screen itself; pasting behaviour lives in the PasteTo override.
        /// </summary>
        public IPasteTo GetPasteTo()
        {
            return this;
        }

        /// <summary>
        /// Return true IFF the action is taken, false otherwise.
        /// 
        /// For instance, paste should return false if the clipboard is empty.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public virtual bool CanPerform(EditAction action)
        {
            // The base screen performs no edit actions.
            return false;
        }

        public virtual string CopyText()
        {
            return "";
        }

        public virtual void PasteTo(PasteAction pasteMe)
        {
            // do nothing.
        }

        public virtual IScreenContext GetScreenContext()
        {
            return this;
        }

        /// <summary>
        /// Weak, so holding this link does not keep the parent alive.
        /// </summary>
        public WeakReference<IScreenContextParent> ParentReference { get; set; }
        public WeakReference<IScreenContext> WrapperReference { get; set; }

        public IScreenContextParent GetParent()
        {
            return ParentReference.TryGetTarget();
        }

        public IScreenContext GetWrapper()
        {
            return WrapperReference.TryGetTarget();
        }

        public void SetParent(IScreenContextParent parent)
        {
            // CreateOrUpdate is given the existing reference along with the new target.
            ParentReference = WeakReferenceAdditions.CreateOrUpdate(parent, ParentReference);
        }

        public void SetWrapper(IScreenContext wrapper)
        {
            // WrapperScreenContext.SetCurrentContext calls this with itself as the wrapper, so the
            // assertion holds there.
            CommonDebug.Assert(wrapper != null);
            WrapperReference = WeakReferenceAdditions.CreateOrUpdate(wrapper, WrapperReference);
        }

        /// <summary>
        /// A plain screen is its own current screen; wrappers override this to return the screen
        /// they hold.
        /// </summary>
        public virtual IScreenContext DoGetCurrentScreenContext()
        {
            return this;
        }

        public virtual string GetHelpHtml()
        {
            return "";
        }

        public Task SaveTask { get; set; }

        public SaveState SaveState { get; set; }

        public SaveRequestType SaveRequestType { get; set; }

        /// <summary>
        /// Time the screen was marked as popping; DateTime.MinValue stands for not popping.
        /// </summary>
        public DateTime PopDateTime { get; set; }

        public virtual bool IsPopping
        {
            get
            {
                DateTime myDate = PopDateTime;
                TimeSpan timeSince = DateTime.Now.Subtract(myDate);
                TimeSpan maxTimeDiff = TimeSpan.FromSeconds(3);
                // The elapsed time must be strictly between zero and three seconds. Example: set
                // at 12:00:00 and read at 12:00:02 gives 2 s, so true; read at 12:00:04 gives
                // false. MinValue gives a huge span, so false, and a time ahead of now gives a
                // negative span, also false.
                return timeSince > TimeSpan.Zero && timeSince < maxTimeDiff;
            }
            set
            {
                // Storing MinValue for false makes the getter report false from then on.
                DateTime newTime = value ? DateTime.Now : DateTime.MinValue;
                PopDateTime = newTime;
            }
        }

        
    }
}
