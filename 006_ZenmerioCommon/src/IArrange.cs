/*
 * Contract for objects that can be arranged into an assigned rectangle, extending IGetArranged.
 */
using System.Drawing; 

namespace Zenmerio.Common
{
	public interface IArrange : IGetArranged
	{
		void Arrange(RectangleF assigned);
	}
}
