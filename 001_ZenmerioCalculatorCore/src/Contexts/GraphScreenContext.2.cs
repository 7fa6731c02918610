using System.Collections.Generic;
using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Contexts
{
	/// <summary>
	/// Graph screen. Computed plots are kept per equation until the cache is cleared.
	/// </summary>
	public class GraphScreenContext
		: AbstractScreenContext, IScreenContext, ISave, IClearCache
	{
		/// <summary>
		/// Registers for edit cursor changes so that cached plots are dropped whenever the cursor
		/// moves.
		/// </summary>
		public GraphScreenContext() {
			this.BecomeNotificationObserver();
			this.CachePlots = new Dictionary<UserEquation, CoordSpacePlot>();
		}


		void BecomeNotificationObserver() {
			var center = NotificationCenter.DefaultCenter;
			var change = NotificationKey.NKEditCursorLocationDidChange;
			// Any cursor move clears every cached plot, not just the plot for the edited equation.
			center.AddObserver(this, change, n => {
				this.ClearCache();
			});
		}

		public void ClearCache() {
			this.CachePlots.Clear();
		}

		public Dictionary<UserEquation, CoordSpacePlot> CachePlots { get; set; }
		
		public void SaveToDB() {
			Settings.S.SaveToDB();
		}

		public override ScreenContextType GetScreenContextType() {
			return ScreenContextType.Graph;
		}

		public override bool IsBookmark() {
			return true;
		}

		/// <summary>
		/// Both border distances use the same value of 400. Graph settings are read each time the
		/// element is created.
		/// </summary>
		protected override IElement CreateElement() {
			var info = Settings.GS.GraphInfo;
			var borderDistances = 400f;
			var el = new GraphElement(this, info, borderDistances, borderDistances, 7.5);
			return el;
		}

	}
}
