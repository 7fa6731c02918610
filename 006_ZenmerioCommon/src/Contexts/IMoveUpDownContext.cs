
namespace Zenmerio.Common.Contexts
{
	public interface IMoveUpDownContext : IActionContext
	{
		/// <summary>
		/// Moves the selection up (negative) or down; big moves by a page. Returns whether it
		/// moved, or with really false whether it could.
		/// </summary>
		bool MoveVertical(double negativeIsUp, bool big, bool really);
	}
}
