namespace Zenmerio.Common.GenericProperties
{
	/// <summary>
	/// A value that can be read and set, and that tells its Notifier when it changes.
	/// </summary>
	public interface ISettableNotifierProperty<T> : IGenericProperty<T>, ISettableNotifier<ISettableNotifierProperty<T>>
	{
	}
}
