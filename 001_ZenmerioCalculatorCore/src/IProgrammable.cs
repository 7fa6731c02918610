/*
 * Anything programmable exposes its programming string, read-only.
 */
namespace Zenmerio.Calculator.Core
{
    public interface IProgrammable
    {
		string ProgrammingString { get; }
    }
}
