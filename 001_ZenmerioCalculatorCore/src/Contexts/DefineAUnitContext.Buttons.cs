/*
 * Supplies the screen type and the action buttons for a screen that defines a unit for the unit
 * converter. Save, Cancel and Delete buttons are built the same way: white text in a shared font,
 * padding from ButtonTextPadding, and a press handler. The handlers, SaveButtonPressed,
 * CancelButtonPressed and DeleteButtonPressed, live elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal partial class DefineAUnitContext
	{

        /// <summary>
        /// Selects between defining a new unit and working on a unit that already exists;
        /// ExistingUnit holds that unit in the second case.
        /// </summary>
        public enum ModeType
        {
            NewUnit,
            ExistingUnit
        }
        
        public Quantity Quantity{get;set;}
        public UnitForConverter Unit {get;set;}
        public UnitForConverter ExistingUnit{get;set;}
        /// <summary>
        /// Held weakly, so this screen does not keep the parent converter context from being
        /// garbage collected; callers must check TryGetTarget before using it.
        /// </summary>
        public WeakReference<UnitConverterContext> ParentReference{get;set;}
		/// <summary>
		/// Asks the screen host for a transparent navigation bar on this screen.
		/// </summary>
		public override ScreenContextType GetScreenContextType ()
		{
			return ScreenContextType.TransparentNavigationBar;
		}
		
        /// <summary>
        /// The second constructor argument is a lookup key passed as is; the button's size comes
        /// from its text plus the padding.
        /// </summary>
        ButtonElement _SaveButton()
		{
			var text="Save";
			var loc=@"MiscButtons.OK";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,SaveButtonPressed);
            but.SetTextPadding(ButtonTextPadding());
			return but;
		}
		ButtonElement _CancelButton()
		{
			var text="Cancel";
			var loc=@"MiscButtons.cancel";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,CancelButtonPressed);
            but.SetTextPadding(ButtonTextPadding());
			return but;
		}
		/// <summary>
		/// Takes the same key as the Cancel button, so only the text and the handler differ.
		/// </summary>
		ButtonElement _DeleteButton()
		{
			var text="Delete Unit";
			var loc=@"MiscButtons.cancel";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,DeleteButtonPressed);
            but.SetTextPadding(ButtonTextPadding());
			return but;
		}
        /// <summary>
        /// Has zero maximum width and height, so it fills a layout slot without taking up any
        /// space.
        /// </summary>
        ConcreteBorderedElement _DummyElement()
        {
            var bord = new ConcreteBorderedElement();
            bord.MaxHeight=0.0f;
            bord.MaxWidth=0.0f;
            return bord;
        }
	}
}
