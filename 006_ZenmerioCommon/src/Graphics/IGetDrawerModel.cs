/*
 * Accessor returning the IDrawerModel behind the implementing object.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	public interface IGetDrawerModel
	{
		IDrawerModel GetDrawerModel();
	}
}
