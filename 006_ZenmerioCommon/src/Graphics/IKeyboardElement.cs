/*
 * Element contract that adds the integer width of its first column.
 */
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Common.Graphics
{
	public interface IKeyboardElement : IElement
	{
		int GetFirstColumnWidth();
	}
}
