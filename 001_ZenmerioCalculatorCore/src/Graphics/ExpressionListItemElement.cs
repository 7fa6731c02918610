/*
 * Shows one user expression as a list row that reads "name = value". The constructor stores
 * UIStateFactory before it calls GetExpressionUIStates, which needs the factory. That method's
 * tree goes into one content element, which is the row's only default child. Style sheets, text
 * checks, measuring and arranging are all passed on to that content element, so the row is exactly
 * as big as its content.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class ExpressionListItemElement : GenericExpressionListItemElement<UserExpression>, IStylable, IGetParent<IStylable>
	{
		public ExpressionListItemElement(IElement parent, IGetWindowModel window, UserExpression expression, ExpressionUIStateFactory uiFactory, IStyleSheet sheet)
			: base(parent,  window,  expression)
		{
			Padding = ThicknessF.ProportionalThicknessCM(0.2f, 0);
			UIStateFactory = uiFactory;
			// GetExpressionUIStates is an iterator, so its body runs only when the sequence is
			// enumerated. Each enumeration rebuilds the states from the Expression, factory and
			// ancestors current at that time.
			var tree = GetExpressionUIStates();
			var dummy = new DummyTreeOwningExpressionContentElement(this, tree, null, ExpressionTouchHandlings.None);
			// A null sheet is skipped, so the content keeps whatever style sheet it already has.
			if (sheet != null) dummy.SetStyleSheet(sheet);
			ContentElement = dummy;
		}

		IStylable IGetParent<IStylable>.GetParent()
		{
			// The as cast gives null when the parent is not IStylable, rather than throwing.
			return this.GetParent() as IStylable;
		}


		public ExpressionUIStateFactory UIStateFactory { get; set; }

		public DummyTreeOwningExpressionContentElement ContentElement { get; set; }

		/// <summary>
		/// Prefers the window model reached through the nearest ListViewModel ancestor. Otherwise
		/// it falls back to the nearest IWindowModelElement ancestor, and it is null when neither
		/// is found.
		/// </summary>
		private IGetWindowModel TryFindWindowModel()
		{
			var winModel = this.FindAncestor<ListViewModel>()?.TryFindWindowModel();
			if (winModel == null) winModel = this.FindAncestor<IWindowModelElement>();
			return winModel;
		}

		public IEnumerable<IExpressionUIState> GetExpressionUIStates()
		{
			UserExpression expression = Expression;
			TokenExpression tokenExpression = expression.Expression;
			ExpressionUIStateFactory factory = UIStateFactory;
			IGetWindowModel winModel = TryFindWindowModel();
			var uiState = factory.FromToken(tokenExpression, winModel, editing: false);
			string text = expression.DisplayNameResolved;
			// A display name of "f" gives the label "f = ", shown to the left of the value state.
			var constantUIState = TextExpressionUIStates.Constant(string.Format("{0} = ", text));
			var uiStates = new List<IExpressionUIState>
			{
				constantUIState,
				uiState
			};
			// Yields exactly one list state holding the label and then the value, in that order.
			yield return new ExpressionUIStateList(uiStates, ExpressionUIStateType.List);
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return ContentElement;
		}

		public bool IsText()
		{
			return ContentElement.IsText();
		}

		public void SetStyleSheet(IStyleSheet sheet)
		{
			ContentElement.SetStyleSheet(sheet);
		}

		public IStyleSheet GetStyleSheet()
		{
			return ContentElement.GetStyleSheet();
		}

		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
		{
			// When the content element is present, the row takes its measured size; otherwise the
			// size is empty.
			if (CommonDebug.ReturningNullCheck(ContentElement))
				return ContentElement.Measured;
			return default(SizeF);
		}

		public override void MeasureChildren(SizeF internalAvailable)
		{
			ContentElement.Measure(internalAvailable);
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			ContentElement.Arrange(internalSize);
		}
	}
}
