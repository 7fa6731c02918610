/*
 * Where debug output goes: nowhere, the console, or the debugger.
 */
namespace Zenmerio.Common
{
	public enum DebugLevel 
	{ 
		None,
		Console,
		Debugger
	};
}
