namespace Zenmerio.Common.Graphics
{
	/// <summary>
	/// Something that can be pressed, either briefly or with a long press.
	/// </summary>
	public interface IPressable
	{
		/// <summary>
		/// Called for a short press; a long press calls WasLongPressed instead.
		/// </summary>
		void WasPressed();

		/// <summary>
		/// For simplicity in using the _.WasLongPressed() in the controller, currently each implementor can interpret this flexibly.
		/// </summary>
		void WasLongPressed();
	}
}
