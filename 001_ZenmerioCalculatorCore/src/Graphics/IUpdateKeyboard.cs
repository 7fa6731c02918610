/*
 * Keyboard surface that sets the e key, pi key and operator keys to given states. CanUpdatePiKey
 * reports whether the pi key can be updated.
 */
using System.Drawing;
using Zenmerio.Calculator.Core.Commands.Calculator;
using static Zenmerio.Calculator.Core.Commands.PiKeyUpdater;
using Zenmerio.Calculator.Core.Keyboard;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Native;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IUpdateKeyboard
	{
		void UpdateEKey(EKeyState state);
		void UpdatePiKey(PiKeyState state);
		bool CanUpdatePiKey();
		void UpdateOperatorKeys(ProgrammingType state);
	}
}
