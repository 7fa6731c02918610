/*
 * Holds one game turn's history and the three text cells that show it in a row.
 */
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	internal partial class GameHistoryRowElement
	{
	    /// <summary>
	    /// TurnHistory is assigned before CreateChildren runs inside the constructor.
	    /// </summary>
	    public GameHistoryRowElement(GuessMyFunctionGameTurnHistory turnHistory)
		{
			TurnHistory = turnHistory;
			CreateChildren();
		}

		public GuessMyFunctionGameTurnHistory TurnHistory { get; set; }

		public TextElement FunctionElement { get; set; }

		public TextElement GuessedElement { get; set; }

		public TextElement NGuessesElement { get; set; }

		/// <summary>
		/// The function cell's wanted width, or -1 before it is measured.
		/// </summary>
		public int CachedFunctionElementRequestedWidth { get; set; } = -1;
	}
}
