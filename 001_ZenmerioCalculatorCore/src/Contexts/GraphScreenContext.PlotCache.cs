/*
 * Part of the graph screen context: it holds a map from each user equation to its plotted
 * coordinate-space result, reports the Graph screen type, and saves by forwarding to SaveToTable.
 */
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
	public partial class GraphScreenContext
	{
		/// <summary>
		/// Initialize (through New) registers for edit cursor changes, so that cached plots are
		/// dropped whenever the cursor moves.
		/// </summary>
		protected GraphScreenContext(IGetWindowModel getStore) : base(getStore) {
		}

		/// <summary>
		/// Has no initial value, so it stays null until something assigns it.
		/// </summary>
		public Dictionary<UserEquation, CoordSpacePlot> CachePlots { get; set; }
		
		/// <summary>
		/// Only forwards to SaveToTable.
		/// </summary>
		public void SaveToDB() {
			this.SaveToTable();
		}

		public override ScreenContextType GetScreenContextType() {
			return ScreenContextType.Graph;
		}

	}
}
