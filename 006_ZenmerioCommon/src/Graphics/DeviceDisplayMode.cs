/*
 * Display modes a size can fall into, where NoMode marks an empty size.
 */
namespace Zenmerio.Common.Graphics
{
	public enum DeviceDisplayMode
	{
		Portrait,
		VeryTall,
		Landscape,
		NoMode
	}
}
