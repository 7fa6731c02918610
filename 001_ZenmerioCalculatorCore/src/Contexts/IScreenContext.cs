using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Gestures;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using System.Linq;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * A context which one can return to, via the back stack.  A context which one can be created from the main list of functions/features of the calculator.
	 */
	public interface IScreenContext : IContext, IScreenMetadata, ILeftRightButtonListener, ITitle, IBookmark, IAd, ILeftButtonListener, IRightButtonListener
	{
		#region Attributes
		ScreenContextType GetScreenContextType ();

		NotificationKey PopKey { get; }
		#endregion
		#region Actions
		/// <summary>
		/// OnPause and OnResume come as a pair; GetReloadTypeOnResume tells how much must be
		/// refreshed afterwards.
		/// </summary>
		void OnPause ();

		void OnResume ();

		/**
		 * Tell context that it was closed.
		 */
		void OnDisappeared ();

		/**
		 * Make a new titlebar element initialized with the appropriate view type for the context.
		 * @param meta
		 * @param invalidate
		 * @return
		 */
		TitleBarElement UpdateTitleBar (ScreenElementMetadata meta, bool invalidate);
		#endregion
		#region UI Updates
		/// <summary>
		/// None skips the reload, Full reloads from the top level down, and ListViewRows reloads
		/// only the list rows.
		/// </summary>
		ReloadType GetReloadTypeOnResume ();

		IElement GetContentElement ();
		#endregion

		#region Edit window getters
		WindowElement GetWindowElement ();

		/// <summary>
		/// Overload taking explicit metadata instead of none.
		/// </summary>
		WindowElement GetWindowElement (ScreenElementMetadata meta);
		#endregion
		
	}
}
