/*
 * Keyboard-driven expression editing that adds key programming, key-state refreshes and
 * magnifying-glass gestures to the generic editable context. UI work goes through the cached
 * element, cast to whichever interface is needed (IGetKeyboard, IProgrammingOverlay,
 * IUpdateKeyboard, ExpressionWithKeyboardElement). A cast yields null when the element lacks that
 * interface. Key programming is a small state machine: BeginKeyProgramming or
 * BeginKeyDeprogramming sets ProgrammingState and shows an overlay. While the state is not No,
 * FireAction routes actions to KeyProgrammingActionManager instead of the base handler, until
 * CancelKeyProgramming sets it back to No.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics.ImageVersions;
using Zenmerio.Common.GenericProperties;

using Zenmerio.Calculator.Core.Actions;
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Contexts
{
	abstract partial class EditableExpressionContext : GenericEditableExpressionContext, IMagnifyingGlassContext, IUnitConverterContextOwner, ICurrentExpressionContext, IKeyProgrammingActionContext, IGetKeyboard, IPiKeyContext
	{
		protected EditableExpressionContext(IGetWindowModel getStore)
			: base(getStore)
		{
			// The equals/right-paren key starts in the Smiley state before any keyboard refresh
			// runs.
			this.RightParenKeyState = EqualsRightParenKeyState.Smiley;
		}
        public KeyboardElement GetKeyboardElement()
        {
            return (GetCacheElement() as IGetKeyboard)
                ?.GetKeyboardElement();
        }
		public UnitConverterContext GetUnitConverterContext()
		{
			// Created on first request and cached, so every caller gets the same unit converter
			// context, which is owned by this context.
			if (_UnitConverterContext == null)
			{
                _UnitConverterContext = UnitConverterContext.New(this);
			}
			return _UnitConverterContext;
		}
		public override float GetAdTopMarginCoefficient()
		{
			return 0.06f;
		}
		/// <summary>
		/// Each subclass supplies its updater; it is used both to refresh the key and to list
		/// bitmaps to preload.
		/// </summary>
		public abstract IRightParenKeyUpdater GetRightParenKeyUpdater();
		public void UpdateEqualsRightParenKey()
		{
			GetRightParenKeyUpdater().UpdateEqualsRightParenKey(this);
		}
		public virtual void CancelKeyProgramming()
		{
			// Resetting the state to No makes FireAction go back to normal dispatch.
			ProgrammingState = Commands.Calculator.ProgrammingType.No;
			GetProgrammingOverlayElement().RemoveProgrammingOverlay();
            ProgrammingString = null;
		}
		public virtual void BeginKeyProgramming(string programString)
		{
            // The raw program string is kept for FireAction to hand to the programming manager,
            // while the overlay shows its display form.
            ProgrammingString = programString;
			ProgrammingState = Commands.Calculator.ProgrammingType.Program;
			var element = GetProgrammingOverlayElement();
			var displayString = ProgrammableInsertCommandLookups.ProgramDisplayString(programString);
            element.ShowProgrammingOverlay(displayString);
		}
		public virtual void BeginKeyDeprogramming()
		{
			// ProgrammingString is left unchanged here, so FireAction passes whatever value it
			// currently holds, which is null after a cancel.
			ProgrammingState = Commands.Calculator.ProgrammingType.Deprogram;
			GetProgrammingOverlayElement().ShowDeprogrammingOverlay();
		}
		public void UpdateEKey(Commands.Calculator.EKeyState state)
		{
			GetUpdateableKeyboardElement()?.UpdateEKey(state);
		}
        protected void UpdatePiKeyImplementation(PiKeyUpdater.PiKeyState state)
        {
            GetUpdateableKeyboardElement()?.UpdatePiKey(state);
        }
        /// <summary>
        /// By default pi key updates are ignored; subclasses opt in by overriding.
        /// </summary>
        public virtual bool CanUpdatePiKey()
        {
            return false;
        }
        /// <summary>
        /// Forwards only when CanUpdatePiKey allows; UpdatePiKeyImplementation forwards without
        /// that check.
        /// </summary>
        public void UpdatePiKey(PiKeyUpdater.PiKeyState state)
        {
            if (CanUpdatePiKey())
            {
                UpdatePiKeyImplementation(state);
            }
        }
        void UpdateOperatorKeys()
        {
            var element = GetUpdateableKeyboardElement();
            if (element != null)
            {
                // Operator keys get the programming state because the operator key acts as a clear
                // key while programming.
                var programmingState = ProgrammingState;
                element.UpdateOperatorKeys(programmingState);
            }
        }
		public override void UpdateKeyboard()
        {
            // Base keys are refreshed first, then the equals/right-paren, e, pi and operator keys
            // in that order.
            base.UpdateKeyboard();
		    UpdateEqualsRightParenKey();
		    EKeyUpdater.UpdateEKey(this);
            PiKeyUpdater.UpdatePiKey(this);
            UpdateOperatorKeys();
        }
		public override void FireAction(IAction action, object data)
		{
			// Any modal child is removed before dispatch in both normal and programming modes.
			RemoveModalChild();
			if (ProgrammingType.No == ProgrammingState)
			{
				base.FireAction(action, data);
				return;
			}
            var str = ProgrammingString;
			// In programming or deprogramming mode the action goes to the programming manager with
			// this context and the stored program string.
			KeyProgrammingActionManager.HandleAction(action, this, str);
		}
		public bool LastKeypressWasInsertEulerE()
		{
			// Yields false when the action manager does not implement
			// ILastKeypressWasInsertEulerE.
			var lastKeypressWasInsertEulerE = GetActionManager() as ILastKeypressWasInsertEulerE;
			bool rVal = false;
			if (lastKeypressWasInsertEulerE != null)
			{
				rVal = lastKeypressWasInsertEulerE.LastKeypressWasInsertEulerE();
			}
			return rVal;
		}
		public override bool IsBookmark()
		{
			return true;
		}
		protected IProgrammingOverlay GetProgrammingOverlayElement()
		{
            return GetCacheElement() as IProgrammingOverlay;
		}
		public virtual bool HandleLongTouchEvent(IElement element, GestureRecognizer recognizer)
		{
			// Returns false only when there is no expression-with-keyboard element. Otherwise the
			// gesture is consumed: Fired shows or moves the glass to the recent location, and any
			// other recognizer state hides it.
			var elementWithMagnifyingGlass = GetExpressionWithKeyboardElement();
			if (elementWithMagnifyingGlass == null)
			{
				return false;
			}
			switch (recognizer.State)
			{
				case GestureRecognizerState.Fired:
					var point = recognizer.RecentLocation;
					elementWithMagnifyingGlass.AddOrMoveMagnifyingGlass(point);
					return true;
				default:
					elementWithMagnifyingGlass.HideMagnifyingGlass();
					return true;
			}
		}
		public void HandleTouchesMovedInMagnifyingGlassOwner(IEnumerable<PointF> locations)
		{
			// Only the first touch location moves the glass; an empty sequence is ignored.
			if (locations.Count() > 0)
			{
				var point = locations.First();
				var elementWithMagnifyingGlass = GetExpressionWithKeyboardElement();
				if (elementWithMagnifyingGlass != null)
				{
					elementWithMagnifyingGlass.MoveMagnifyingGlass(point);
				}
			}
		}
        /// <summary>
        /// A lazy iterator that yields the right-paren updater's bitmaps first, if there is an
        /// updater, and then both operator key variants. The programming and non-programming
        /// variants are both requested because the key switches between them.
        /// </summary>
        public override IEnumerable<ImageVersionGroupLoadInfo> BitmapPathsToLoad()
        {
            var keyUpdater = GetRightParenKeyUpdater();
            var provider = AppType.Current.GetCalculatorResourceProvider();
            if (keyUpdater != null)
            {
                foreach (var path in keyUpdater.BitmapPathsToLoad())
                {
                    yield return path;
                }
            }
            //Operation key act as clear key while programming.
            yield return new ImageVersionGroupLoadInfo(ExpressionWithKeyboardElement.OperatorKeyBitmapPathStatic(programming: true), provider, BitmapLoadStyleArrays.PreferAsync);
            yield return new ImageVersionGroupLoadInfo(ExpressionWithKeyboardElement.OperatorKeyBitmapPathStatic(programming: false), provider, BitmapLoadStyleArrays.PreferAsync);
        }
    }
}
