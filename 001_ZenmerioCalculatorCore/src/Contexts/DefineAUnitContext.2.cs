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
	/// <summary>
	/// Settings screen for creating a user-defined unit, or editing or deleting an existing one,
	/// for the parent's selected quantity.
	/// </summary>
	class DefineAUnitContext : AbstractCalculatorSettingsScreenContext
	{
        public DefineAUnitContext (
            UnitConverterContext parentContext,
            UnitForConverter existingUnit = null
        )
		{
            var quant = parentContext.SelectedQuantity;
            this.Quantity = quant;
            this.ExistingUnit = existingUnit;
            UnitForConverter unit;
            if(existingUnit==null)
            {
                // A new unit starts with an empty name and a conversion factor of 1.
                unit=new UnitForConverter(String.Empty,1.0,null,null,0.0);
            }
            else
            {
                // Edits go to a clone, so cancelling leaves the existing unit unchanged until
                // save.
                unit=existingUnit.Clone();
            }
            this.Unit=unit;
            // Held weakly so this screen does not keep the parent context alive.
            var wr = new WeakReference<UnitConverterContext>(parentContext);
            this.ParentReference=wr;
        }

        public enum ModeType
        {
            NewUnit,
            ExistingUnit
        }
        
        public Quantity Quantity{get;set;}
        public UnitForConverter Unit {get;set;}
        public UnitForConverter ExistingUnit{get;set;}
        public WeakReference<UnitConverterContext> ParentReference{get;set;}

        public override TitleBarInfo GetTitleBarInfo ()
		{
            var qName = Quantity.Name;
			var title = "Unit of "+qName;
			var title2="Define a Unit";
			var title3="Unit";
			var titles=new List<String>{title,title2,title3};
			return new TitleBarInfo(titles);
		}
		public override ScreenContextType GetScreenContextType ()
		{
			return ScreenContextType.TransparentNavigationBar;
		}
		public override BarPositioningStrategy GetAdPositioningStrategy ()
		{
			return BarPositioningStrategies.OppositeTabBarFixed;
		}

		DoubleSettingsListItem ConversionItem()
		{
            // The conversion is expressed in the quantity's main unit, e.g. "1 [unit name] in
            // metres".
            var pluralName = Quantity.MainUnit.PluralName;
            var label="1 [unit name] in "+pluralName;
			var item=ListItems.Double(
				() => { return Unit.Conversion; },
				(x) => {Unit.Conversion=x;},
				label
			);
			return item;
		}
		
		EditableTextSettingsListItem _PluralItem { get;set;}
		public EditableTextSettingsListItem PluralItem
		{
			get
			{
				if(this._PluralItem==null)
				{
                    // Created lazily and cached so the same item and its stored text persist
                    // across row rebuilds.
                    string startText = Unit.StoredPluralName ?? String.Empty;
					// Unit.GetDefaultPluralName supplies the default plural text for the cursor.
					var twc=new TextWithCursor(startText,startText.Length,Unit.GetDefaultPluralName);
					var prop=new ConcreteGenericPropertyStore<TextWithCursor>(
						twc,
						() => { Unit.PluralName=twc.GetText(); }
					);
					this._PluralItem=ListItems.EditableText(prop,"plural");
				}
				return this._PluralItem;
			}
		}

		TwoElementSettingsListItem _ButtonsItem { get;set;}

        public void AddErrorMessage()
        {
        }
		
		void SaveButtonPressed()
		{
			var center=NotificationCenter.DefaultCenter;
			// The pop request is posted before the name check, so the screen closes even when the
			// name is blank and nothing is saved.
			center.PostPopScreenRequest(this,false);
            var unit=this.Unit;
            var newUnitName=unit.Name;
            Boolean goAhead=true;
            if(String.IsNullOrWhiteSpace(newUnitName))
            {
                goAhead=false;
                AddErrorMessage();
            }
            if(goAhead)
            {
                var quant=this.Quantity;
                var parentContextR = this.ParentReference;
                // TryGetTarget yields null once the parent has been collected; the call below then
                // throws.
                var parentContext=parentContextR.TryGetTarget();
                var existingUnit=this.ExistingUnit;
                parentContext.UpdateUserDefinedUnit(existingUnit,unit,quant);
            }
		}
		void CancelButtonPressed()
		{
			var center=NotificationCenter.DefaultCenter;
			center.PostPopScreenRequest(this,false);
		}
		void DeleteButtonPressed()
		{
			var center=NotificationCenter.DefaultCenter;
			center.PostPopScreenRequest(this,false);
            var unit=this.ExistingUnit;
            var parentContextR=this.ParentReference;
            var parentContext=parentContextR.TryGetTarget();
            var quant=this.Quantity;
            // Passing null as the new unit tells the parent to delete the existing unit.
            parentContext.UpdateUserDefinedUnit(unit,null,quant);
		}
		
        static ThicknessF ButtonTextPadding()
        {
            return ThicknessF.ProportionalThicknessCM(.2f,.15f);
        }
		
        ButtonElement _SaveButton()
		{
			var text="Save";
			var loc=@"MiscButtons.OK";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,SaveButtonPressed);
            but.TextPadding=ButtonTextPadding();
			return but;
		}
		ButtonElement _CancelButton()
		{
			var text="Cancel";
			var loc=@"MiscButtons.cancel";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,CancelButtonPressed);
            but.TextPadding=ButtonTextPadding();
			return but;
		}
		ButtonElement _DeleteButton()
		{
			var text="Delete Unit";
			// Reuses the cancel button's localisation key.
			var loc=@"MiscButtons.cancel";
			var attrText=new AttributedString(text,CoreFonts.DaysBetweenDatesOKCancelFont(),Color.White);
			var but=new MeasuringButtonElement(attrText,loc,DeleteButtonPressed);
            but.TextPadding=ButtonTextPadding();
			return but;
		}
		
		public TwoElementSettingsListItem ButtonsItem
		{
			get
			{
				if(this._ButtonsItem==null)
				{
					this._ButtonsItem=new TwoElementSettingsListItem(_SaveButton,_CancelButton,FamilyMeasureStrategies2.TwoColumnsCenter);
				}
				return this._ButtonsItem;
			}
		}
        /// <summary>
        /// Zero-sized placeholder that fills the left column so Delete sits in the right column.
        /// </summary>
        ConcreteBorderedElement _DummyElement()
        {
            var bord = new ConcreteBorderedElement();
            bord.MaxHeight=0.0f;
            bord.MaxWidth=0.0f;
            return bord;
        }
		TwoElementSettingsListItem _DeleteItem{get;set;}
		public TwoElementSettingsListItem DeleteItem
		{
			get
			{
				if(this._DeleteItem==null)
				{
					this._DeleteItem=new TwoElementSettingsListItem(
						_DummyElement,
						_DeleteButton
					);
					var strat = FamilyMeasureStrategies2.TwoColumns;
					this._DeleteItem.LayoutMode=strat;
				}
				return this._DeleteItem;
			}
		}

        /// <summary>
        /// Refreshes the plural row, whose default text depends on the unit name; skipped if that
        /// row has not been built.
        /// </summary>
        public void Reload()
        {
            var plur = this.PluralItem;
            var elem = plur.GetExistingElement();
            if(elem==null){return;}
            elem.InvalidateDescendants(ElementChildTypes.UnstableOrCachable,InvalidationType.NonStretch);
        }

        public void UpdateUnitName(TextWithCursor twc,Boolean reload)
        {
            this.Unit.Name=twc.GetText();
            if(reload){this.Reload();}
        }
		
        /// <summary>
        /// Rows are rebuilt on each call, but the plural, buttons and delete items are cached and
        /// reused.
        /// </summary>
        public override IEnumerable<IListItem> GetRowsForModel()
		{
            var name=this.Unit.Name;
            var startText=name;
            var twc=new TextWithCursor(startText,startText.Length);
            var prop=new ConcreteGenericPropertyStore<TextWithCursor>(
                twc,
                () => { this.UpdateUnitName(twc,true); }
            );
            var nameItem=ListItems.EditableText(prop,"Unit name");
            var conversionItem=this.ConversionItem();
            var pluralItem=this.PluralItem;
            var buttonsItem=this.ButtonsItem;
            var strat2 = FamilyMeasureStrategies2.TwoColumns;
            nameItem.LayoutMode=strat2;
            conversionItem.LayoutMode=strat2;
            pluralItem.LayoutMode=strat2;
            var list=new List<IListItem>{nameItem, pluralItem, conversionItem, buttonsItem};
            // Delete is only offered when editing an existing unit.
            if(this.ExistingUnit!=null)
            {
                list.Add(this.DeleteItem);
            }
            return list;
		}
	}
}
