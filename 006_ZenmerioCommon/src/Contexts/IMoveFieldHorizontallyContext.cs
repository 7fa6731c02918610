
namespace Zenmerio.Common.Contexts
{
	public interface IMoveFieldHorizontallyContext : IActionContext
	{
		/// <summary>
		/// Moves to the field on the left (negative) or right. Returns whether it moved, or with
		/// really false whether it could.
		/// </summary>
		bool MoveFieldHorizontal(int negativeIsLeft, bool really);
	}
}
