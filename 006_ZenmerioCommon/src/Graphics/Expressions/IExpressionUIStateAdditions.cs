/*
 * Turns a boolean into editing calls: true asks the tree to begin editing at this node or at one
 * of its direct children, and false stops editing throughout the subtree.
 */
using System.Drawing;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics.Nailing;

namespace Zenmerio.Common.Graphics.Expressions
{
	public static class IExpressionUIStateAdditions
	{
		//---------------------------------------------------Editing--------------------------------------------------------

		public static bool SetEditingAtAnyLevel(this IExpressionUIState state, bool value)
		{
			bool result;
			if (value)
			{
				result = state.BeginEditingAtAnyLevel();
			}
			else
			{
				state.StopEditingTree();
				// Stopping reports no failure, so the false branch always returns true.
				result = true;
			}

			return result;
		}
	}
}
