/*
 * Declares the state, the context and the abstract layout, cursor and update hooks that each
 * concrete expression content element must supply. Subclasses measure ascent and descent, report
 * the cursor frame, map a touch point to cursor information, and decide whether they can take a
 * new UI state before preparing to update to it.
 */
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Commands.Calculator;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.Maths;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Calculator.Core.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using InvalidationType = Zenmerio.Calculator.Core.Graphics.InvalidationType;


namespace Zenmerio.Calculator.Core {
    public abstract partial class ExpressionContentElement
    {

		protected IExpressionUIState ExpressionUIState { get; set; }


        public bool MovesCursorWhenTouched { get; set; }

		protected ICurrentExpressionContext _Context { get; set; }

		/// <summary>
		/// Empty by default; subclasses that need to act before cursor changes are announced
		/// override it.
		/// </summary>
		public virtual void PrepareNotifyCursorChanges()
		{
			
		}

		public abstract RectangleF GetCursorFrame(bool adjustForMyPadding);

		/// <summary>
		/// Lets a caller check whether this element can take the given state before PrepareUpdate
		/// is called with that state.
		/// </summary>
		public abstract bool CanUpdate(IExpressionUIState state);

		public abstract void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate);

		public abstract float GetMinAscent();

		public abstract float GetMinDescent();

		public abstract TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation);

    }
}
