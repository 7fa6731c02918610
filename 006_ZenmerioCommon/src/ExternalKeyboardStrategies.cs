using System;
using Zenmerio.Common.Actions;

namespace Zenmerio.Common
{
	public static class ExternalKeyboardStrategies
	{
		/// <summary>
		/// Takes no keys from an external keyboard.
		/// </summary>
		public static ExternalKeyboardStrategy None { get; } = new NoExternalKeyboard();

		/// <summary>
		/// Hands each key to the handler that target finds for the source; accepts keys only
		/// while there is one.
		/// </summary>
		public static ExternalKeyboardStrategy PassThroughTo(Func<IExternalKeyboard, IExternalKeyboard> target)
		{
			return new PassThroughExternalKeyboard(target);
		}

		class NoExternalKeyboard : ExternalKeyboardStrategy
		{
			public override bool AcceptsExternalKeyboardInput(IExternalKeyboard source) => false;

			public override void HandleExternalKeypress(IExternalKeyboard source, Key key, object data)
			{
			}
		}

		class PassThroughExternalKeyboard : ExternalKeyboardStrategy
		{
			Func<IExternalKeyboard, IExternalKeyboard> _Target { get; set; }

			public PassThroughExternalKeyboard(Func<IExternalKeyboard, IExternalKeyboard> target)
			{
				_Target = target;
			}

			public override bool AcceptsExternalKeyboardInput(IExternalKeyboard source) => _Target(source) != null;

			public override void HandleExternalKeypress(IExternalKeyboard source, Key key, object data)
			{
				_Target(source)?.HandleExternalKeypress(key, data);
			}
		}
	}
}
