/*
 * Reports whether the object is currently being edited.
 */
namespace Zenmerio.Calculator.Core
{
	public interface IGetEditing
	{
		bool GetEditing ();
	}
}
