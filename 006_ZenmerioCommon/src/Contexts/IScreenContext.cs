using System.Threading.Tasks;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Resources;

namespace Zenmerio.Common.Contexts
{
	/// <summary>
	/// Screen-level context that combines lifecycle, bars, ads, input listeners, layout resizing
	/// and saving; a wrapper, a parent and a modal child can sit around it.
	/// </summary>
	public interface IScreenContext : IContext, IGetCurrentScreenContext,
		IScreenMetadata, 
		ITitle, IBookmark, IAd, 
		ILeftRightButtonListener, ILeftButtonListener, IRightButtonListener, IExternalKeyboard, IUndoRedo, IScrollWheel, ICopyPaste, ICopyText, IPasteTo,
		IGetCopyTextObject, IGetPasteTo, IGetNativeObject, IScreenContextParent, IGetHelpHtml, IGetBackgroundColor
		, IGetParent<IScreenContextParent>
	{
		ScreenContextType GetScreenContextType();
		IScreenContext GetWrapper();
		IScreenContext GetModalContext();
		/// <summary>
		/// Returns whether a modal child was actually removed, so callers can tell if anything
		/// changed.
		/// </summary>
		bool RemoveModalChild();
		void SetWrapper(IScreenContext wrapper);
		void SetParent(IScreenContextParent parent);
		bool IsWeb();

		/// <summary>
		/// Run when the screen is about to be paused</summary>
		void OnPause();

		/// <summary>
		/// Run when the screen is about to be resumed</summary>
		void OnResume();

		/// <summary>
		/// Run when the screen is no longer on the screen</summary>
		void OnDisappeared();

		/// <summary>
		/// Run when font size setting changes</summary>
		void FontSizeSettingChanged();

		/// <summary>
		/// Return true if this screen is either entirely paused or just partially paused (like when having a dialog up)</summary>
		bool IsPaused();

		/// <summary>
		/// The ad positioning strategy and BannerAdPosition together decide where a banner bar is
		/// placed.
		/// </summary>
		BarPositioningStrategy GetAdPositioningStrategy();
		BarPositionType BannerAdPosition { get; set; }

		/// <summary>
		/// Argument invalidate currently only used as false on iOS</summary>
		IBarElement UpdateTopBar(ScreenElementMetadata meta, bool invalidate = true);

		/// <summary>
		/// If the bottom bar would take a standard ad, should it buy the pro upgrade instead?</summary>
		bool WantsProUpgradeBottomBar();

		/// <summary>
		/// If going to a screen, return the type of reload; if we are aleady on the screen, return the type of reload if the user were to press back to come back</summary>
		ReloadType GetReloadTypeNextOrCurrentResume();

		/// <summary>
		/// The content element sits inside the window element; GetWindowElement(meta) builds or
		/// updates it from the given metadata.
		/// </summary>
		IElement GetContentElement();
		WindowElement GetWindowElement();
		WindowElement GetWindowElement(ScreenElementMetadata meta);
		bool IsPopping { get; set; }
		/// <summary>
		/// Compares old and new pixel sizes to choose between rebuilding from scratch and moving
		/// existing components around.
		/// </summary>
		ResizeHandlingType GetResizeHandling(System.Drawing.SizeF oldPixelSize, System.Drawing.SizeF newPixelSize);
		void ResizeComponents(System.Drawing.RectangleF fromRect, System.Drawing.RectangleF toRect, ScreenElementMetadata meta, bool force);

		/// <summary>
		/// Returns true if this screen must be remade when the user upgrades the app</summary>
		bool ShouldRecreateOnPurchase();

		/// <summary>
		/// maxLength bounds the returned back title, ten characters by default.
		/// </summary>
		string GetBackTitle(int maxLength = 10);
		void SetBackOverride(string backOverride);

		/// <summary>
		/// Returns whether a reload happened; ReloadWhenPossible defers it instead of reloading
		/// now.
		/// </summary>
		bool Reload();
		void ReloadWhenPossible();

		/// <summary>
		/// Even if we're doing a lighter weight reload, do a more expensive type of reload when resuming from this context</summary>
		void ForceMajorReloadNextResume();

		/// <summary>
		/// SaveTask holds any save in progress, so callers can await it before acting on saved
		/// state.
		/// </summary>
		SaveRequestType SaveRequestType { get; set; }
		Task SaveTask { get; set; }
	}
}
