using System.IO.Abstractions;
using Zenmerio.Calculator.Core;

namespace Zenmerio.Common
{
	/// <summary>
	/// The platform's files, stores and app version.
	/// </summary>
	public abstract partial class WJOperatingSystem : IGetStore
	{
		public virtual string GetVersionName(AppType app, IGetNativeObject helper)
		{
			return null;
		}

		#region Files and storage

		IFileSystem _FileSystem;

		/// <summary>
		/// The file system the stores read and write; the real one unless a platform or test sets
		/// another.
		/// </summary>
		public virtual IFileSystem FileSystem
		{
			get
			{
				return _FileSystem ?? (_FileSystem = new FileSystem());
			}
			set
			{
				_FileSystem = value;
			}
		}

		PathProvider _PathProvider;

		public PathProvider PathProvider
		{
			get
			{
				return _PathProvider ?? (_PathProvider = CreatePathProvider());
			}
		}

		/// <summary>
		/// The base knows no directories.
		/// </summary>
		protected virtual PathProvider CreatePathProvider()
		{
			return null;
		}

		public virtual string GetAutosaveDirectory()
		{
			return PathProvider?.GetUserFacingDirectory();
		}

		public virtual IStore GetStore()
		{
			return null;
		}

		public virtual bool CanSaveToDisk()
		{
			return true;
		}

		public virtual bool CanReadFilesSynchronously()
		{
			return true;
		}

		public virtual bool ShowingFilePathsToUsersIsKosher()
		{
			return IsMac() || IsMSWindows();
		}

		public virtual bool UsesGraphcalcFormat()
		{
			return true;
		}

		public virtual string GenericCssPath()
		{
			return AppEnvironment.Html?.AbsoluteCssPath();
		}

		#endregion
	}
}
