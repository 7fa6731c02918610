using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.Expressions
{
	/// <summary>
	/// The drawer model state of one node in an expression tree.
	/// </summary>
	public interface IExpressionUIState : IDrawerModel, IDebugString, IGetSetParent<IExpressionUIState>, ICopyText, ITreeDescription
	{
		/// <summary>
		/// Clones this node so it can be edited apart from the original.
		/// </summary>
		IExpressionUIState CloneExpressionUIState();

		ExpressionUIStateType StateType { get; }

		/// <summary>
		/// Begin editing this node.
		/// </summary>
		/// <returns>True if successful; false if attempted to begin editing something that can't be edited.</returns>
		bool BeginEditingLocal();

		/// <summary>
		/// Unlike BeginEditingLocal, this may start editing on another node in the tree.
		/// </summary>
		bool BeginEditingAtAnyLevel();

		string GetLocalBriefDescriptor();

		/// <summary>
		/// Make sure the entire tree stops editing
		/// </summary>
		void StopEditingTree();

		/// <summary>
		/// Use GetDeepestEditingDescendant to find which node is being edited.
		/// </summary>
		bool HasEditingDescendant();

		IExpressionUIState GetDeepestEditingDescendant();

		/// <summary>
		/// Returns null at the root of the expression.
		/// </summary>
		IExpressionUIState GetExpressionUIStateParent();

		IEnumerable<IExpressionUIState> GetChildren();

		Color BackgroundColor { get; }

		Color TextColor { get; }

		/// <summary>
		/// If false, copy should not be offered for this node.
		/// </summary>
		bool CanCopy();

		bool IsList { get; }

		/// <summary>
		/// True for fraction nodes, which may need their own layout.
		/// </summary>
		bool IsFractionEUIState();
	}
}
