/*
 * Lays out a scrollable expression above a cat element that a matrix transforms. The constructor
 * stores the state and settings, then creates both children. The expression scroller is built
 * lazily from UpperExpressionState through a content delegate. RecreateTransformationElement swaps
 * the scroller for a new one at runtime. Arranging gives the expression its measured size at the
 * top, and the cat gets all the space below.
 */
using System.Collections.Generic;
using System.Drawing;
using MathNet.Numerics.LinearAlgebra;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class TransformTheCatContainerElement : WindowModelElement
	{
		public ExpressionUIStateList UpperExpressionState { get; set; }
		public bool Affine { get; set; }
		public TransformTheCatSettings Settings { get; set; }
		public ScrollElement TransformationElement { get; set; }
		public TransformableCatElement CatElement { get; set; }

		/// <summary>
		/// Settings must be assigned before CreateChildren, because the cat element is built from
		/// it there.
		/// </summary>
		public TransformTheCatContainerElement(IElement parent, IGetWindowModel window, TransformTheCatSettings settings, bool affine, ExpressionUIStateList upperUIState, Matrix<double> transformationMatrix) : base(parent, window)
		{
			UpperExpressionState = upperUIState;
			Affine = affine;
			Settings = settings;
			CreateChildren(transformationMatrix);
		}

		/// <summary>
		/// The content element is built with a null context, from whatever UpperExpressionState
		/// holds when the scroller asks for it.
		/// </summary>
		private ExpressionContentElement CreateScrollContentElement(ScrollElement<ExpressionContentElement> parent)
		{
			var state = UpperExpressionState;
			return ExpressionElementFactories.DefaultExpressionContentElement(parent, state, null);
		}

		/// <summary>
		/// The old scroller is removed recursively, and a failed removal throws. Only then is a new
		/// one built and added, so a changed UpperExpressionState shows up.
		/// </summary>
		public void RecreateTransformationElement()
		{
			var transformationElement = TransformationElement;
			IElementAdditions.RemoveNativeChild(this, transformationElement, ErrorHandling.Exception, NativeElementUnregistrationHandling.Recursive);
			CreateTransformationElement();
			transformationElement = TransformationElement;
			IElementAdditions.AddNativeChild(this, transformationElement);
		}

		private ScrollElement CreateTransformationElement()
		{
			var transformationElement = new ScrollElement<ExpressionContentElement>(this, ScrollDirection.Both, CreateScrollContentElement);
			// As tall as the expression, so the cat gets the height below it.
			transformationElement.VerticalExpandToFillAvailableIfScrolling = false;
			TransformationElement = transformationElement;
			return transformationElement;
		}

		public void CreateChildren(Matrix<double> transformationMatrix)
		{
			CreateTransformationElement();
			var settings = Settings;
			var affine = Affine;
			var catElement = new TransformableCatElement(this, settings, transformationMatrix);
			CatElement = catElement;
		}

		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			yield return TransformationElement;
			yield return CatElement;
		}

		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var transformationElement = TransformationElement;
			var measured = transformationElement.Measured;
			var transformationRect = new RectangleF(0, 0, measured.Width, measured.Height);
			transformationElement.Arrange(transformationRect);
			// For an internal size of 400x600 and an expression measured at 250x120, the cat gets
			// (0,120,400,480).
			var catRect = new RectangleF(0, transformationRect.Height, internalSize.Width, internalSize.Height - transformationRect.Height);
			CatElement.Arrange(catRect);
		}
	}
}
