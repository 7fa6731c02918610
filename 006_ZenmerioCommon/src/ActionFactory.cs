/*
 * Holds methods whose bodies are empty: one takes no parameters, the generic ones take and ignore
 * one to three arguments, and the logging ones do nothing either, so every call returns at once.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
	public static class ActionFactory
	{
		public static void NoOp()
		{
			// Do nothing!
		}

		public static void TypedNoOp<T>(T argument)
        {
        }

		public static void TypedNoOp2<T, U>(T t, U u)
		{
		}

		public static void TypedNoOp3<T, U, V>(T t, U u, V v)
		{
		}

		public static void LoggingNoOp()
		{
		}

		public static void LoggingNoOp<T>()
        {
        }
	}
}
