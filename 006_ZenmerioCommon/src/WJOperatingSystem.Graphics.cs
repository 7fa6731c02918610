using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Splat;
using Zenmerio.Calculator.Core;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common
{
	/// <summary>
	/// The drawing side of the platform layer: the screen, text sizing, bitmaps, off-screen drawing,
	/// native sizes and list rows.
	/// </summary>
	public abstract partial class WJOperatingSystem
	{
		#region Screen and widgets

		/// <summary>
		/// The platform's main screen; the base has none.
		/// </summary>
		public virtual Screen CreateScreen(object platformContext)
		{
			return null;
		}

		public virtual OSWidgets CreateOSWidgets()
		{
			return new OSWidgets();
		}

		/// <summary>
		/// Makes the main screen and the widgets of this platform; runs in MainThreadStartup.
		/// </summary>
		partial void MainScreenStartup(object platformContext)
		{
			var screen = CreateScreen(platformContext);
			if (screen != null)
			{
				Screen.MainScreen = screen;
			}
			OSWidgets.Current = CreateOSWidgets();
		}

		public virtual IWindow GetWindow(IGetNativeObject helper)
		{
			return Screen.MainScreen.SharedFullScreenWindow();
		}

		#endregion

		#region Text

		TextSizing _TextSizing;

		public TextSizing TextSizing
		{
			get
			{
				return _TextSizing ?? (_TextSizing = CreateTextSizing());
			}
		}

		/// <summary>
		/// The base has no text measuring.
		/// </summary>
		protected virtual TextSizing CreateTextSizing()
		{
			return null;
		}

		/// <summary>
		/// The current platform's text sizing.
		/// </summary>
		public static TextSizing TS
		{
			get
			{
				return Current.TextSizing;
			}
		}

		public static float CursorPositioningFudgeFactor(CommonFont font)
		{
			return Current.CursorPositioningFudgeFactor(font.GetPointSize());
		}

		#endregion

		#region Bitmaps and off-screen drawing

		WJBitmapLoader _BitmapLoader;

		public WJBitmapLoader BitmapLoader
		{
			get
			{
				return _BitmapLoader ?? (_BitmapLoader = CreateBitmapLoader());
			}
		}

		/// <summary>
		/// The base loads no bitmaps.
		/// </summary>
		protected virtual WJBitmapLoader CreateBitmapLoader()
		{
			return null;
		}

		public virtual bool ShouldDrawBitmapsWhenDrawingElements()
		{
			return true;
		}

		public virtual bool CanDrawOffScreen()
		{
			return false;
		}

		public virtual GraphicsContext BeginOffscreenDrawing(Size size, bool useScreenScale = false)
		{
			return null;
		}

		public virtual IBitmap EndOffscreenDrawing(GraphicsContext g)
		{
			return null;
		}

		/// <summary>
		/// Saves a picture for the user; the base cannot.
		/// </summary>
		public virtual Task<IVisibleResult> Save(IBitmap bitmap, IGetNativeObject helper)
		{
			IVisibleResult result = VisibleResults.Failed();
			return Task.FromResult(result);
		}

		#endregion

		#region Native views and touches

		/// <summary>
		/// Without a native element only the platform could size an element; the base cannot.
		/// </summary>
		public virtual SizeF TryGetNativeSize(IElement element)
		{
			return new SizeF(float.NaN, float.NaN);
		}

		public virtual bool TryExpandTouchRegion(INativeElement nativeView, ThicknessF outset, bool recurseAsNeeded)
		{
			return false;
		}

		public virtual IGestureRecognizer CreateCopyPasteRecognizer(IGestureRecognizerListener listener)
		{
			return null;
		}

		#endregion

		#region Lists

		public abstract bool FrontEndHandlesCellSelection(IListViewModel model);

		public virtual bool DoWantsCustomIconsOnListViewRows(AccessoryType accessory)
		{
			return false;
		}

		/// <summary>
		/// Whether the platform puts its own icons on list rows with this accessory.
		/// </summary>
		public bool WantsCustomIconsOnListViewRows(AccessoryType accessory)
		{
			return DoWantsCustomIconsOnListViewRows(accessory);
		}

		/// <summary>
		/// Rows the platform adds to the developer options.
		/// </summary>
		public virtual IEnumerable<IListItem> GetPlatformDeveloperOptionsListItems()
		{
			return Enumerable.Empty<IListItem>();
		}

		#endregion
	}
}
