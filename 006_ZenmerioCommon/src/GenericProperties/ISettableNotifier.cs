/*
 * Exposes a replaceable Action<T> callback plus a parameterless Notify method.
 */
using System;

namespace Zenmerio.Common.GenericProperties
{
	public interface ISettableNotifier<T>
	{
		Action<T> Notifier { get; set; }

		void Notify();
	}
}
