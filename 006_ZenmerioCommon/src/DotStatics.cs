/*
 * Converts a dot size setting to a radius in centimetres: 0.1 at the default setting of 12,
 * multiplied by 1.2 for each step above it, so setting 14 gives 0.1 * 1.44 = 0.144.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common
{
	public static class DotStatics
	{
		public const int DefaultDotSizeUserSetting = 12;
		public static float DotRadiusCM (int userSetting)
		{
			float defaultSizeOfDotForUserSettingDefault = .1f;
			float scale = FloatAdditions.IntegerPower (1.2f, (userSetting - DefaultDotSizeUserSetting));
			var result = defaultSizeOfDotForUserSettingDefault * scale;
			return result;
		}
	}
}
