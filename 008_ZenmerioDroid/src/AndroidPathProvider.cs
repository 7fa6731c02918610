/*
 * Android paths use '/' as the separator, and the user-facing directory is the .NET Personal
 * special folder.
 */
using System;
using Zenmerio.Common;
using Zenmerio.DataLayer.UserData;
using Environment = System.Environment;

namespace Zenmerio.Droid
{
	public class AndroidPathProvider : PathProvider
	{
		public AndroidPathProvider()
		{
		}

		public override char DirectorySeparatorChar()
		{
			return '/';
		}

		public override String GetUserFacingDirectory()
		{
			var result = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			return result;
		}
	}
}
