using System.Reflection;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.ReferenceResources
{
	/// <summary>
	/// Reads the built-in reference package ("Reference.&lt;id&gt;", "Reference.links.json" and the
	/// pages) embedded in the assembly that holds this class.
	/// </summary>
	public class ReferenceResourceProvider : ResourceProvider
	{
		private static ReferenceResourceProvider _Provider;

		/// <summary>
		/// One shared provider, so its cache serves every reader.
		/// </summary>
		public static ReferenceResourceProvider Provider
		{
			get
			{
				if (_Provider == null)
				{
					_Provider = new ReferenceResourceProvider();
				}
				return _Provider;
			}
		}

		public override Assembly CurrentAssembly
		{
			get
			{
				return typeof(ReferenceResourceProvider).GetTypeInfo().Assembly;
			}
		}
	}
}
