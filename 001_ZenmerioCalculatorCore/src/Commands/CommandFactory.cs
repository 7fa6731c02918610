/*
 * Builds command objects for calculator input and screen navigation. The three insert properties
 * return a new command on every get. PushUnitConverter is one instance, created once and then
 * shared. PushTextFromResource and PushText wrap a lambda that ignores its context argument and
 * builds a text screen context only when the command invokes it, either from a resource path and
 * title or from a text getter and title.
 */
using System;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Commands
{
	using Zenmerio.Calculator.Core.Commands.Calculator;
	using Contexts.ContextInterfaces;

	public static class CommandFactory
	{
		//calculator stuff
		public static IGenericCommand InsertImaginaryICommand
		{
			get
			{
				return (new InsertDigitCommand("i"));
			}
		}

		public static IGenericCommand InsertPiCommand
		{
			get
			{
				return (new InsertSymbolCommand ("π"));
			}
		}

		public static IGenericCommand InsertECommand
		{
			get
			{
				return (new InsertSymbolCommand ("e"));
			}
		}

		public static PushContextCommand<IActionContext> PushTextFromResource(
			string resourcePath,
			string title)
		{
			var result = new PushContextCommand<IActionContext>(
				c => TextScreenContext.FromPath(resourcePath, title)
			);

			return result;
		}

		public static PushContextCommand<IActionContext> PushText(
			Func<string> textGetter, string title)
		{
			var result = new PushContextCommand<IActionContext>(
				c => new TextScreenContext(textGetter, TextScreenContext.CreateTitleBarInfo(title), null)
			);

			return result;
		}

		/// <summary>
		/// The generic argument limits this command to contexts that are
		/// IUnitConverterContextOwner, which supply the converter screen themselves.
		/// </summary>
		public static PushContextCommand< IUnitConverterContextOwner> PushUnitConverter { get; } = new PushContextCommand<IUnitConverterContextOwner>(
			c => c.GetUnitConverterContext());
	}
}
