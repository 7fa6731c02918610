/*
 * Describes which touch behaviours an expression view supports: cursor movement, copy-paste and a
 * magnifier. It also offers four shared presets, built once in a static constructor.
 */
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using System;

namespace Zenmerio.Calculator.Core.Graphics
{
	public class ExpressionTouchHandling
	{
		public bool MovesCursor { get; set; }

		public bool CopyPaste { get; set; }

		public bool Magnifier { get; set; }

		public ExpressionTouchHandling(bool movesCursor, bool magnifier, bool copyPaste)
		{
			this.MovesCursor = movesCursor;
			this.Magnifier = magnifier;
			this.CopyPaste = copyPaste;
		}

		public bool HasAnyHandling => MovesCursor || CopyPaste || Magnifier;
	}

	public static class ExpressionTouchHandlings
	{
		/// <summary>
		/// Each preset is one shared instance with settable flags, so changing a flag on it changes
		/// it for every holder.
		/// </summary>
		public static ExpressionTouchHandling None;
		public static ExpressionTouchHandling All;
		public static ExpressionTouchHandling CursorOnly;
		public static ExpressionTouchHandling CopyPasteOnly;

		static ExpressionTouchHandlings()
		{
			None = new ExpressionTouchHandling(movesCursor: false, magnifier: false, copyPaste: false);
			// The magnifier is on only where the operating system is not generally mouse-driven.
			All = new ExpressionTouchHandling(movesCursor: true, magnifier: !AppEnvironment.OperatingSystem.GenerallyUsesMouse(), copyPaste: true);
			CursorOnly = new ExpressionTouchHandling(movesCursor: true, magnifier: false, copyPaste: false);
			CopyPasteOnly = new ExpressionTouchHandling(movesCursor: false, magnifier: false, copyPaste: true);
		}
	}
}
