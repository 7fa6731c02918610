/*
 * Picks and builds the element that displays an expression UI state. Each state type maps to one
 * shared factory created in the static constructor. DefaultExpressionContentElement, like the
 * abstract class's static helper, sends the state to that factory. The wrapped and scrolling paths
 * skip the per-type choice: they put one or more alternative states into a
 * DummyTreeOwningExpressionContentElement. The scrolling path then places that content inside an
 * ExpressionElement with the given scroll direction.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public abstract partial class AbstractExpressionElementFactory
	{
		/// <summary>
		/// Builds a full expression element, with scroll direction and touch handling, for the
		/// given state.
		/// </summary>
		public abstract IExpressionElement CreateGenericExpressionElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, ExpressionTouchHandling touchHandling);

		public abstract ExpressionContentElement CreateGenericExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context);

		/// <summary>
		/// Gives the same result as ExpressionElementFactories.DefaultExpressionContentElement,
		/// because the factory is chosen from the state's StateType and not from the class this is
		/// called on.
		/// </summary>
		public static ExpressionContentElement CreateExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context)
		{
			return ExpressionElementFactories.GetDefaultFactory(state).CreateGenericExpressionContentElement(parent, state, context);
		}
	}

	/// <summary>
	/// Does no per-type dispatch: every call makes one tree-owning content element over all the
	/// given states, whatever their types.
	/// </summary>
	public class DummyWrappingExpressionElementFactory
	{
		public DummyTreeOwningExpressionContentElement CreateExpressionContentElement(IElement parent, IEnumerable<IExpressionUIState> states, ICurrentExpressionContext context, ExpressionTouchHandling touchHandling)
		{
			return new DummyTreeOwningExpressionContentElement(parent, states, context, touchHandling);
		}
	}

	public static partial class ExpressionElementFactories
	{
		public static DummyWrappingExpressionElementFactory DummyWrapping { get; }

		/// <summary>
		/// The factory for each kind of state; set only in the static constructor below.
		/// </summary>
		public static TextExpressionElementFactory Text { get; }
		public static MatrixExpressionElementFactory Matrix { get; }
		public static GridExpressionElementFactory Grid { get; }
		public static RowExpressionElementFactory Row { get; }
		public static ColumnExpressionElementFactory Column { get; }
		public static AdjustableNumberExpressionElementFactory AdjustableNumber { get; }
		public static NailableExpressionElementFactory Nailable { get; }
		public static SymbolExpressionElementFactory Symbol { get; }

		/// <summary>
		/// Each factory returned is one shared instance, so elements built for many states of one
		/// type all come from the same object.
		/// </summary>
		public static AbstractExpressionElementFactory GetDefaultFactory(ExpressionUIStateType uiStateType)
		{
			switch (uiStateType)
			{
				case ExpressionUIStateType.AdjustableNumber:
					return AdjustableNumber;
				case ExpressionUIStateType.Text:
					return Text;
				case ExpressionUIStateType.Grid:
					return Grid;
				case ExpressionUIStateType.Matrix:
					return Matrix;
				// A list (e.g. a list row's "name = " and its value) is laid out across, as a row.
				case ExpressionUIStateType.Row:
				case ExpressionUIStateType.List:
					return Row;
				case ExpressionUIStateType.Column:
					return Column;
				case ExpressionUIStateType.Nailable:
					return Nailable;
				case ExpressionUIStateType.Symbol:
					return Symbol;
				// A state type with no case here, for example an enum member that has no matching
				// factory, throws BreakingException.
				default:
					throw new BreakingException();
			}
		}

		/// <summary>
		/// Reads StateType straight away, so a null uiState throws NullReferenceException here.
		/// </summary>
		public static AbstractExpressionElementFactory GetDefaultFactory(IExpressionUIState uiState)
		{
			return GetDefaultFactory(uiState.StateType);
		}

		/// <summary>
		/// Runs once before this class's static members are first used, so every factory property
		/// is set by then.
		/// </summary>
		static ExpressionElementFactories()
		{
			Text = new TextExpressionElementFactory();
			Matrix = new MatrixExpressionElementFactory();
			Grid = new GridExpressionElementFactory();
			Row = new RowExpressionElementFactory();
			Column = new ColumnExpressionElementFactory();
			DummyWrapping = new DummyWrappingExpressionElementFactory();
			AdjustableNumber = new AdjustableNumberExpressionElementFactory();
			Nailable = new NailableExpressionElementFactory();
			Symbol = new SymbolExpressionElementFactory();
		}

		/// <summary>
		/// A single state becomes a one-item sequence so that it takes the same switchable path as
		/// several alternative states.
		/// </summary>
		public static DummyTreeOwningExpressionContentElement WrappedExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context, ExpressionTouchHandling touchHandling)
		{
			var possibleStates = Enumerables.Singleton(state);
			return WrappedSwitchableExpressionContentElement(parent, possibleStates, context, touchHandling);
		}

		public static DummyTreeOwningExpressionContentElement WrappedSwitchableExpressionContentElement
			(IElement parent, IEnumerable<IExpressionUIState> possibleStates, ICurrentExpressionContext context, ExpressionTouchHandling touchHandling)
		{
			return DummyWrapping.CreateExpressionContentElement(parent, possibleStates, context, touchHandling);
		}

		public static ExpressionContentElement DefaultExpressionContentElement(IElement parent, IExpressionUIState state, ICurrentExpressionContext context)
		{
			return GetDefaultFactory(state).CreateGenericExpressionContentElement(parent, state, context);
		}

		/// <summary>
		/// With one state the result scrolls a single content element. The overload below accepts
		/// several alternatives, all held inside one scrolling element.
		/// </summary>
		public static ExpressionElement<DummyTreeOwningExpressionContentElement> ScrollingExpressionElement
			(IElement parent, IExpressionUIState state, ICurrentExpressionContext context, ScrollDirection direction, ExpressionTouchHandling touchHandling)
		{
			var possibleStates = Enumerables.Singleton(state);
			return ScrollingExpressionElement(parent, possibleStates, context, direction, touchHandling);
		}

		public static ExpressionElement<DummyTreeOwningExpressionContentElement> ScrollingExpressionElement
			(IElement parent, IEnumerable<IExpressionUIState> possibleStates, ICurrentExpressionContext context, ScrollDirection direction, ExpressionTouchHandling touchHandling)
		{
			// The same parent is given both to the content and to the scrolling element that holds
			// it.
			var content = WrappedSwitchableExpressionContentElement(parent, possibleStates, context, touchHandling);
			return new ExpressionElement<DummyTreeOwningExpressionContentElement>(parent, content, direction);
		}
	}
}
