/*
 * Holds several alternative layouts of one expression and shows one of them at a time. Measure and
 * Arrange size every alternative, then SetCurrentNode picks the first one that fits the assigned
 * size, falling back to the last. Most other calls are forwarded to that current node. Measuring
 * has to come before the choice, and Arrange chooses again using arranged sizes as well.
 * TranslateArranged moves every alternative, so whichever is chosen next already sits in place.
 */
using Zenmerio.Common;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal class SwitchableExpressionUIStateLayoutNode : ISwitchableExpressionUIStateLayoutNode
	{
		/// <summary>
		/// Alternatives in order of preference, with the last as the fallback. The list must not be
		/// empty, since CurrentNode indexes into it.
		/// </summary>
		List<IExpressionUIStateLayoutNode> _InnerNodes;

		/// <summary>
		/// Starts at 0, the first alternative, and is reset to 0 before each choice.
		/// </summary>
		int CurrentNodeIndex;

		IExpressionUIStateLayoutNode CurrentNode => _InnerNodes[CurrentNodeIndex];

		public SizeF Measured => CurrentNode.Measured;

		public bool HasLayout => CurrentNode.HasLayout;

		public SwitchableExpressionUIStateLayoutNode(List<IExpressionUIStateLayoutNode> innerNodes)
		{
			_InnerNodes = innerNodes;
		}

		public void ClearLayoutTree(ElementChildTypes childTypes)
		{
			CurrentNode.ClearLayoutTree(childTypes);
		}

		public void LocalDraw(GraphicsContext g)
		{
			CurrentNode.LocalDraw(g);
		}

		public void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate, DummyTreeOwningExpressionContentElement dummyTreeOwningExpressionContentElement, ICurrentExpressionContext context)
		{
			CurrentNode.PrepareUpdate(state, invalidate, dummyTreeOwningExpressionContentElement, context);
		}

		public float GetMinAscent()
		{
			return CurrentNode.GetMinAscent();
		}

		public float GetMinDescent()
		{
			return CurrentNode.GetMinDescent();
		}

		public TouchToCursorInfo GetCursorInfoForLocation(PointF touchLocation)
		{
			return CurrentNode.GetCursorInfoForLocation(touchLocation);
		}

		public bool ResolveDraw(GraphicsContext g, RectangleF rect, FamilyDrawer drawer)
		{
			return CurrentNode.ResolveDraw(g, rect, drawer);
		}

		public RectangleF ResolveGetDrawingBounds(RectangleF available, FamilyDrawer drawer)
		{
			return CurrentNode.ResolveGetDrawingBounds(available, drawer);
		}

		/// <summary>
		/// Every alternative is measured so that each has a Measured size for the choice. Here the
		/// choice ignores arranged sizes.
		/// </summary>
		public SizeF ResolveDoUnadjustedMeasure(SizeF available, FamilyDrawer drawer)
		{
			foreach (var node in _InnerNodes)
			{
				node.ResolveDoUnadjustedMeasure(available, drawer);
			}
			SetCurrentNode(available, false);
			return CurrentNode.Measured;
		}

		public void PrepareUpdate(List<IExpressionUIState> states, InvalidationTime time, DummyTreeOwningExpressionContentElement parent, ICurrentExpressionContext context)
		{
			// With the same number of states, each existing node is updated from the state at its
			// index. Otherwise the parent rebuilds the nodes and the choice goes back to the
			// first.
			if (_InnerNodes.Count == states.Count)
			{
				for (int i = 0; i < _InnerNodes.Count; i++)
				{
					_InnerNodes[i].PrepareUpdate(states[i], time, parent, context);
				}
			}
			else
			{
				_InnerNodes = parent.CreateNodes(states, context);
				CurrentNodeIndex = 0;
			}
		}

		public IDrawerModel GetScaledDrawerModel(float scaleFactor)
		{
			return CurrentNode.GetScaledDrawerModel(scaleFactor);
		}

		public SizeF ResolveRemeasure(SizeF initialMeasuredSize, SizeF containerArrangingSize)
		{
			// Remeasures every alternative but makes no new choice, so the current node stays as
			// last chosen.
			foreach (var node in _InnerNodes)
			{
				node.ResolveRemeasure(initialMeasuredSize, containerArrangingSize);
			}
			return CurrentNode.Measured;
		}

		public bool IsText()
		{
			return CurrentNode.IsText();
		}

		public void SetStyleSheet(IStyleSheet sheet)
		{
			CurrentNode.SetStyleSheet(sheet);
		}

		public IStyleSheet GetStyleSheet()
		{
			return CurrentNode.GetStyleSheet();
		}

		public IStylable GetParent()
		{
			return CurrentNode.GetParent();
		}

		public AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
		{
			return CurrentNode.GetAccessibilityInfo(tryHard);
		}

		public string GetText()
		{
			return CurrentNode.GetText();
		}

		public IEnumerable<ILayoutNode> GetLayoutNodeChildren()
		{
			return CurrentNode.GetLayoutNodeChildren();
		}

		public void Layout(RectangleF available)
		{
			CurrentNode.Layout(available);
		}

		public LinearMeasure ApplyUnadjustedWidthSettings(LinearMeasure proposedWidth)
		{
			return CurrentNode.ApplyUnadjustedWidthSettings(proposedWidth);
		}

		public LinearMeasure ApplyUnadjustedHeightSettings(LinearMeasure proposedHeight)
		{
			return CurrentNode.ApplyUnadjustedHeightSettings(proposedHeight);
		}

		public ThicknessF GetPadding()
		{
			return CurrentNode.GetPadding();
		}

		public void Measure(SizeF available)
		{
			foreach (var node in _InnerNodes)
			{
				// Every node but the last is measured with a width of at least 100000 and the real
				// height. Only the last, the fallback, is measured against the available size. The
				// choice then compares each Measured size with the real available size.
				if (node == _InnerNodes.Last())
				{
					node.Measure(available);
				}
				else
				{
					node.Measure(new SizeF(Math.Max(available.Width, 100000), available.Height));
				}
			}
			SetCurrentNode(available, false);
		}

		public bool CanMeasure()
		{
			return true;
		}

		public bool CanArrange()
		{
			return true;
		}

		/// <summary>
		/// The loop stops one short of the last index, so if no earlier node fits, the last is
		/// chosen unchecked. Example with three nodes and 200 by 50 assigned: node 0, measured 250
		/// by 40, is too wide. Node 1, measured 180 by 40, fits and is chosen, and node 2 is never
		/// checked.
		/// </summary>
		void SetCurrentNode(SizeF assigned, bool includingArranged)
		{
			CurrentNodeIndex = 0;
			for (; CurrentNodeIndex < _InnerNodes.Count - 1; CurrentNodeIndex++)
			{
				if (assigned.Width < CurrentNode.Measured.Width)
				{
					continue;
				}
				// Arranged sizes are checked only when called from Arrange. Each inner node must
				// then implement IGetArranged, or the cast throws.
				if (includingArranged && assigned.Width < ((IGetArranged)CurrentNode).GetArranged().Width)
				{
					continue;
				}
				if (assigned.Height < CurrentNode.Measured.Height)
				{
					continue;
				}
				if (includingArranged && assigned.Height < ((IGetArranged)CurrentNode).GetArranged().Height)
				{
					continue;
				}
				break;
			}
		}

		public void Arrange(RectangleF assigned)
		{
			// All alternatives are arranged so that any of them can become current with a valid
			// arranged frame.
			foreach (var node in _InnerNodes)
			{
				node.Arrange(assigned);
			}
			SetCurrentNode(assigned.Size, true);
		}

		public void TranslateArranged(PointF dxy)
		{
			foreach (var node in _InnerNodes)
			{
				node.TranslateArranged(dxy);
			}
		}

		public RectangleF GetArranged()
		{
			return CurrentNode.GetArranged();
		}

		public void ClearLayout(bool includingWidthAndHeightProperties = true)
		{
			CurrentNode.ClearLayout(includingWidthAndHeightProperties);
		}

		public RectangleF CopyPasteBounds()
		{
			return CurrentNode.CopyPasteBounds();
		}

		public RectangleF GetCursorFrame(bool adjustForMyPadding)
		{
			return CurrentNode.GetCursorFrame(adjustForMyPadding);
		}

		public IExpressionUIState GetExpressionUIState()
		{
			return CurrentNode.GetExpressionUIState();
		}

		public string ToShortString()
		{
			return "Switchable";
		}

		public bool RequiresMainThreadForTreeDescription()
		{
			return false;
		}

		public IEnumerable<object> GetTreeDescriptionChildren()
		{
			// Only the current alternative shows up in tree descriptions.
			yield return CurrentNode;
		}
	}
}
