using System.Drawing;
using System.Reflection;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.Resources;

namespace Zenmerio.Calculator.Resources
{
	public class CalculatorResourceProvider : ResourceProvider
	{
		public CalculatorResourceProvider()
		{
		}

		private static CalculatorResourceProvider _Provider;

		/// <summary>
		/// One shared provider, so its cache serves every reader.
		/// </summary>
		public static CalculatorResourceProvider Provider
		{
			get
			{
				if (_Provider == null)
				{
					_Provider = new CalculatorResourceProvider();
				}
				return _Provider;
			}
		}

		/// <summary>
		/// Resources are looked up in the assembly that holds this class, so embedded files must be
		/// compiled into it.
		/// </summary>
		public override Assembly CurrentAssembly
		{
			get
			{
				return typeof(CalculatorResourceProvider).GetTypeInfo().Assembly;
			}
		}

		/// <summary>
		/// Picks the version whose width is nearest requestedWidth, through the common image
		/// version selector; no requested size is known here, so an empty one is passed. Returns
		/// null when no resource matches the prefix.
		/// </summary>
		public ImageVersion SelectImageVersion(string prefix, int requestedWidth)
		{

			Assembly assembly = CurrentAssembly;
			
			var width = new ImageVersionWidthErrorFinder(requestedWidth);
			var answer = ImageVersionSelector.SelectImageVersion(assembly, prefix, width, SizeF.Empty);
			return answer;

		}

		public ImageVersion SelectImageVersion(string prefix, IImageVersionErrorFinder errorFinder)
		{
			Assembly assembly = CurrentAssembly;
			var answer = ImageVersionSelector.SelectImageVersion(assembly, prefix, errorFinder, SizeF.Empty);
			return answer;
		}


		/// <summary>
		/// Creates a fresh provider on each call and reads the whole resource into one string.
		/// </summary>
		public static string StringFromFile(string resourcePath)
		{


			CalculatorResourceProvider resources = new CalculatorResourceProvider();

			var stream = resources.GetResourceReader(resourcePath, true);
			var xmlText = stream.ReadToEnd();
			return xmlText;


		}

	}


}
