/*
 * A screen that stands in for one inner screen it holds and forwards almost every query and event
 * to it, so the visible screen can change without replacing the wrapper. DoGetCurrentScreenContext
 * returns the held screen, or the wrapper itself when none is held, and most members forward
 * through GetCurrentScreenContext. SetCurrentContext swaps the held screen and, while the wrapper
 * is running, pauses and hides the old screen and then resumes the new one. The wrapper records
 * the screen that was current at the last resume, so a screen switched in since then reports a
 * full reload.
 */
using System.Drawing;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Timers;

namespace Zenmerio.Common.Contexts {
    public abstract class WrapperScreenContext : ScreenContextRoot, IScreenContext, ISaveLoad {

        public override System.Drawing.Color GetBackgroundColor()
        {
            IScreenContext screenContext = this.GetCurrentScreenContext();
            // Transparent when there is no current screen.
            System.Drawing.Color r = screenContext?.GetBackgroundColor() ?? System.Drawing.Color.Transparent;
            return r;
        }

        public override bool AcceptsExternalKeyboardInput()
        {
            // Reads the held screen directly, so a wrapper holding nothing reports false.
            bool r = _CurrentContext?.AcceptsExternalKeyboardInput() ?? false;
            return r;
        }

        public override object GetNativeObject()
        {
            // Null when the wrapper holds no screen.
            return _CurrentContext?.GetNativeObject();
        }

        /// <summary>
        /// The screen being shown; null means the wrapper holds nothing.
        /// </summary>
        IScreenContext _CurrentContext { get; set; }
        /// <summary>
        /// The screen that was current at the last OnResume, compared in
        /// GetReloadTypeNextOrCurrentResume.
        /// </summary>
        IScreenContext _PreviousContext { get; set; }

        /// <summary>
        /// True between OnResume and OnPause; SetCurrentContext uses it to decide whether to run
        /// the lifecycle around a swap.
        /// </summary>
        bool _IsRunning { get; set; }


        public override bool ShouldRecreateOnPurchase() {
            return this.GetCurrentScreenContext().ShouldRecreateOnPurchase();
        }

        public override void ForceMajorReloadNextResume()
        {
            // Goes to the held screen directly, so a screen must be set first.
            _CurrentContext.ForceMajorReloadNextResume();
        }

        /// <summary>
        /// Plain storage; OnPause sets it back to None.
        /// </summary>
        public override BarPositionType BannerAdPosition { get; set; }

        public override BarPositioningStrategy GetAdPositioningStrategy()
        {
            return this.GetCurrentScreenContext().GetAdPositioningStrategy();
        }

        public virtual void SaveToTable() {
            ISave save = this.GetCurrentScreenContext() as ISave;
            // Only a current screen that implements ISave is saved; any other screen is skipped.
            save?.SaveToTable();
        }

        public virtual void LoadFromDB() {
            ILoad save = this.GetCurrentScreenContext() as ILoad;
            save?.LoadFromDB();
        }        

        public override bool WantsProUpgradeBottomBar() {
            IScreenContext screenContext = this.GetCurrentScreenContext();
            bool r = screenContext?.WantsProUpgradeBottomBar() ?? false;
            return r;
        }

        public override IScreenContext DoGetCurrentScreenContext() {
            return _CurrentContext ?? this;
        }

        public virtual void SetCurrentContext(IScreenContext context) {
            // Setting the screen that is already current does nothing, so no pause and resume
            // cycle runs.
            if (this.GetCurrentScreenContext() != context) {
                // OnPause clears _IsRunning, so the flag is copied first. Pause and disappear run
                // before the swap and reach the old screen; resume runs after it and reaches the
                // new one. Example: swapping A for B while running calls A.OnPause,
                // A.OnDisappeared, then B.OnResume, which also records B as the previous screen.
                bool isRunning = _IsRunning;
                if (isRunning) {
                    OnPause();
                    OnDisappeared();
                }
                // The incoming screen records this wrapper as its wrapper; a null context clears
                // the held screen without setting any wrapper link.
                context?.SetWrapper(this);
                _CurrentContext = context;
                if (isRunning) {
                    OnResume();
                }
            }
        }

        public override bool IsWeb() {
            return this.GetCurrentScreenContext().IsWeb();
        }

        public override FuzzyBool WantsAd()
        {
            return this.GetCurrentScreenContext().WantsAd();
        }

        public override float GetAdTopMarginCoefficient()
        {
            return this.GetCurrentScreenContext().GetAdTopMarginCoefficient();
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard) {
            TitleBarInfo r = this.GetCurrentScreenContext().GetTitleBarInfo(tryHard);
            return r;
        }

        public override void ScrollWheel(ScrollWheel wheel) {
            this.GetCurrentScreenContext()?.ScrollWheel(wheel);
        }


        public override bool IsBookmark() {
            bool r = this.GetCurrentScreenContext().IsBookmark();
            return r;
        }

        public override ReloadType GetReloadTypeNextOrCurrentResume() {
            ReloadType r;
            IScreenContext current = this.GetCurrentScreenContext();
            // A screen that differs from the one current at the last resume always gets a full
            // reload; otherwise the held screen decides. Example: after SetCurrentContext(B) while
            // paused, the previous screen is still A, so the next resume reports Full.
            if (current != _PreviousContext) {
                r = ReloadType.Full;
            }
            else {
                r = current.GetReloadTypeNextOrCurrentResume();
            }
            return r;
        }

        public override IElement GetContentElement() {
            return this.GetCurrentScreenContext().GetContentElement();
        }


        public override void RightButtonPressed() {
            this.GetCurrentScreenContext().RightButtonPressed();
        }
        public override void LeftButtonPressed() {
            this.GetCurrentScreenContext().LeftButtonPressed();
        }
        public override void OnPause()
        {            
            _IsRunning = false;
            // The banner ad position is reset to None whenever the wrapper pauses.
            BannerAdPosition = BarPositionType.None;
            this.DoGetCurrentScreenContext().OnPause();
        }

        public override bool IsPaused() {
            return this.GetCurrentScreenContext().IsPaused();
        }

        public override void OnDisappeared()
        {
            this.DoGetCurrentScreenContext().OnDisappeared();
        }

        public override void OnResume() {
            _IsRunning = true;
            // Pause, disappear and resume go to the screen this wrapper holds, so a wrapper held
            // inside it gets them too and passes them on.
            this.DoGetCurrentScreenContext().OnResume();
            // Recorded after the inner resume, for the next reload type check.
            _PreviousContext = this.GetCurrentScreenContext();
        }


        public override IBarElement UpdateTopBar(ScreenElementMetadata meta, bool invalidate) {
            IBarElement r = this.GetCurrentScreenContext().UpdateTopBar(meta, true);
            return r;
        }


        public override WindowElement GetWindowElement() {
            return this.GetCurrentScreenContext().GetWindowElement();            
        }

        /// <summary>
        /// Read from the current screen on every access, not stored.
        /// </summary>
        public override Requirements LocalMetRequirements => this.GetCurrentScreenContext().LocalMetRequirements;


        public override WindowElement GetWindowElement(ScreenElementMetadata meta)
        {
            return this.GetCurrentScreenContext().GetWindowElement(meta);
        }

        public override ResizeHandlingType GetResizeHandling(SizeF oldPixelSize, SizeF newPixelSize)
        {
            return this.GetCurrentScreenContext().GetResizeHandling(oldPixelSize, newPixelSize);
        }

        public override void FontSizeSettingChanged()
        {
            
        }

        public override void ResizeComponents(RectangleF fromRect, RectangleF toRect, ScreenElementMetadata meta, bool force)
        {
            this.GetCurrentScreenContext().ResizeComponents(fromRect, toRect, meta, force);
        }

        public override void HandleExternalKeypress(Key key, object data)
        {
            this.GetCurrentScreenContext().HandleExternalKeypress(key, data);
        }

        public override bool UpdateFromUndoState(IContextState state)
        {
            return this.GetCurrentScreenContext().UpdateFromUndoState(state);            
        }

        public override IContextState GetUndoState()
        {
            return this.GetCurrentScreenContext().GetUndoState();
        }

        public override string GetBackTitle(int maxLength = 10)
        {
            IScreenContext curr = this.GetCurrentScreenContext();
            // Falls back to "back" when there is no current screen or it returns null.
            return curr?.GetBackTitle(maxLength) ?? "back";
        }

        public override IScreenContext GetModalContext()
        {
            IScreenContext c = this.GetCurrentScreenContext();
            // The current screen counts as the modal context only when it has a modal owner.
            return c.GetModalOwner() == null ? null : c;
        }

        public override void SetBackOverride(string backOverride)
        { 
        }

        public override string GetHelpHtml()
        {
            return this.GetCurrentScreenContext().GetHelpHtml();
        }

        public override UndoManager UndoManager
        {
            get
            {
                return this.GetCurrentScreenContext().UndoManager;
            }
        }

        public override bool CanPerform(EditAction action)
        {
            return this.GetCurrentScreenContext().CanPerform(action);
        }

        public override string CopyText()
        {
            return this.GetCurrentScreenContext().CopyText();
        }

        public override void PasteTo(PasteAction pasteMe)
        {
            this.GetCurrentScreenContext().PasteTo(pasteMe);
        }

        public override bool Reload()
        {
            return this.GetCurrentScreenContext().Reload();
        }

        public override void ReloadWhenPossible()
        {
            this.GetCurrentScreenContext().ReloadWhenPossible();
        }

        public override bool RemoveModalChild()
        {
            // Removing the modal child means popping the current screen as a modal; the result of
            // that pop is returned.
            return this.GetCurrentScreenContext().PopAsModal();

        }
    }
}
