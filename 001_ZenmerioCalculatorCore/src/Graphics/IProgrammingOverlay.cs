/*
 * Shows an overlay for a given program string, shows a deprogramming overlay, or removes the
 * overlay.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IProgrammingOverlay
	{
		void ShowProgrammingOverlay(string programString);
		void ShowDeprogrammingOverlay();
		void RemoveProgrammingOverlay();
	}
}
