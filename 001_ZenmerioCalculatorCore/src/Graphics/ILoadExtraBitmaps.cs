/*
 * Returns the extra image-version groups, as load info, that an implementer needs loaded.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ImageVersions;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface ILoadExtraBitmaps
	{
		IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad();
	}
}
