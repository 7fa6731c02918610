/*
 * Holds the calculator's editable token expression and converts it to display state through the
 * base store and an optional custom convert function. GetDisplay caches the display it returns,
 * and that cached value is the input to the next conversion; before the first GetDisplay call it
 * is null. Notify tells front-end listeners through the base class and then runs NotifyCoreAction,
 * while NotifyChangesFrontEndOnly skips the second step. The cursor methods forward to the
 * expression.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Commands.GenericProperties
{
	public partial class TokenExpressionGenericPropertyStore : ConvertingGenericPropertyDisplayStore<TokenExpression, IExpressionUIState>
	{
		#region implemented abstract members of ConvertingGenericPropertyDisplayStore

		public override string ToString ()
		{
			return "TEStore " + Value;
		}

		private IExpressionUIState _CacheDisplay { get; set; }

		public override IExpressionUIState GetDisplay ()
		{
			var answer = base.GetDisplay ();
			_CacheDisplay = answer;
			return answer;
		}

		protected override IExpressionUIState GetDisplayInputForConvert ()
		{
			return _CacheDisplay;
		}

		public TokenExpressionGenericPropertyStore (Func<IExpressionUIState, TokenExpression, IExpressionUIState> customConvert) : base (customConvert)
		{
		}
		#endregion

		private Action _NotifyCoreAction { get; set; }

		/// <summary>
		/// Never returns null: an unset or null-assigned action becomes a no-op, so Notify can call
		/// it without a check.
		/// </summary>
		public Action NotifyCoreAction {
			get {
				if (_NotifyCoreAction == null) {
					_NotifyCoreAction = ActionFactory.NoOp;
				}
				return _NotifyCoreAction;
			}
			set {
				if (value == null) {
					value = ActionFactory.NoOp;
				}
				_NotifyCoreAction = value;
			}
		}
			

		public override void Notify () //Protocol for a text box
		{
			base.Notify ();
            NotifyCoreAction ();
		}

		public void NotifyChangesFrontEndOnly ()
		{
			base.Notify ();
		}

		public bool MoveCursorLeft (bool really, bool notifyOnSuccess)
		{
			var didMove = false;
			var te = Value;
			// didMove stays false unless the null check passes, so a null Value reports no move.
			if (te.ReturningNullCheck ()) {
                didMove = te.MoveLeft (really);
			}

			// The non-short-circuit & still needs all three to be true: Notify runs only for a
			// real, successful move the caller asked to announce.
			if (really & notifyOnSuccess & didMove) {
				Notify ();
			}

			return didMove;

		}

		public bool MoveCursorRight (bool really, bool notifyOnSuccess)
		{
			var didMove = false;
			var te = Value;
			if (te.ReturningNullCheck ()) {
                didMove = te.MoveRight (really);
			}

			if (really & notifyOnSuccess & didMove) {
				Notify ();
			}

			return didMove;
		}

        /// <summary>
        /// The logical index of the start of the cursor (ie. before or after an expression).
        /// </summary>
        /// <returns>The cursor logical index.</returns>
        public int GetCursorLogicalIndex ()
		{
			return Value.GetCursorLogicalIndex ();
		}

		public void SetCursorLogicalIndex (int value)
		{
			Value.SetCursorLogicalIndex (value);
		}

		public int GetCursorLength ()
		{
			return Value.GetCursorLength ();
		}
	}
}
