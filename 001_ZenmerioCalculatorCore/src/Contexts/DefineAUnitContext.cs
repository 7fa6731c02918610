/*
 * Edits one user-defined unit of the parent converter's selected quantity as a settings list with
 * rows for the name, the plural and the conversion, a Save/Cancel row, and a Delete row only when
 * an existing unit was passed in. All edits go to the working copy in Unit, so the existing unit
 * stays unchanged until Save hands both old and new to UpdateUserDefinedUnit on the parent. Delete
 * calls the same method with null as the replacement. Each name edit triggers Reload, which
 * invalidates the plural row's element so it is redrawn against the renamed unit.
 */
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Notifications;
using Zenmerio.Calculator.Core.Graphics;

using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Contexts
{
	internal partial class DefineAUnitContext : AbstractCalculatorSettingsScreenContext
	{
		public DefineAUnitContext(UnitConverterContext parentContext, UnitForConverter existingUnit = null) : base(parentContext)
		{
			// The parent is held weakly, so GetUnitConverterParent returns null once it has been
			// collected.
			ParentReference = new WeakReference<UnitConverterContext>(parentContext);
			var quantity = parentContext.SelectedQuantity;
			Quantity = quantity;
			ExistingUnit = existingUnit;
			// A new unit starts with an empty name and a conversion of 1.0. An existing unit is
			// cloned so that edits never reach it before Save.
			Unit = existingUnit == null ? new UnitForConverter("", 1.0) : existingUnit.Clone();
		}

		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			var qName = Quantity.Name;
			var title2 = "Unit of " + qName;
			var title3 = "Define a Unit";
			var title4 = "Unit";
			var titles = new List<string> { title2, title3, title4 };
			var answer = TitleBarInfos.FromTitles(titles);
			return answer;
		}

		public override Zenmerio.Common.Graphics.Bars.BarPositioningStrategy GetAdPositioningStrategy()
		{
			return Zenmerio.Common.Graphics.Bars.BarPositioningStrategies.OppositeTabBarFixed;
		}

		private DoubleSettingsListItem ConversionItem()
		{
			var pluralName = Quantity.MainUnit.PluralName;
			// For example, if the main unit's plural name is "metres", the row title reads "1
			// [unit name] in metres".
			var titlePattern = "1 [unit name] in " + pluralName;
			return ListItems.Double(() => Unit.Conversion, x => { Unit.Conversion = x; }, titlePattern, 15);
		}
		private EditableTextSettingsListItem _PluralItem;

		public EditableTextSettingsListItem PluralItem
		{
			get
			{
				// The row is built once and cached, so Reload can later find its element through
				// GetExistingElement.
				if (_PluralItem == null)
				{
					// A null stored plural counts as empty text, and the cursor starts at its end.
					// Unit.GetDefaultPluralName is passed in with the text.
					var store = Unit.StoredPluralName ?? "";
					var twc = new TextWithCursor(store, store.Length, Unit.GetDefaultPluralName);
					var pStore = new ConcreteGenericPropertyStore<TextWithCursor>(twc,
						property => { Unit.PluralName = property.Value.GetText(); });
					_PluralItem = ListItems.EditableText(pStore, "plural");
				}
				return _PluralItem;
			}
		}
		// This function doesn't do anything, but maybe it will in the future.
		public void AddErrorMessage()
		{

		}

		private void SaveButtonPressed()
		{
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.CalculatorKeyboardDisappeared, this);
			var unit = Unit;
			// A blank or whitespace-only name skips the update, and AddErrorMessage does nothing.
			// The screen still pops below, so the edit is dropped.
			if (string.IsNullOrWhiteSpace(unit.Name))
			{
				AddErrorMessage();
			}
			else
			{
				var q = Quantity;
				var unitConverter = GetUnitConverterParent();
				var existing = ExistingUnit;
				// ExistingUnit is null for a new unit, and the non-null working copy is passed as
				// the replacement.
				unitConverter.UpdateUserDefinedUnit(existing, unit, q);
			}

			this.Pop();
		}

		private void CancelButtonPressed()
		{
			WJNotificationCenter.DefaultCenter.Post(NotificationKey.CalculatorKeyboardDisappeared, this);
			this.Pop();
		}

		private UnitConverterContext GetUnitConverterParent()
		{
			return ParentReference.TryGetTarget(out var parent) ? parent : null;
		}

		private void DeleteButtonPressed()
		{
			// A pop-screen request is posted before the unit is removed, and the screen is then
			// popped directly.
			NotificationCenterAdditions.PostPopScreenRequest(WJNotificationCenter.DefaultCenter, this);
			var unit = ExistingUnit;
			var unitConverter = GetUnitConverterParent();
			var q = Quantity;
			// Passing null as the replacement removes the existing unit from the quantity.
			unitConverter.UpdateUserDefinedUnit(unit, null, q);
			this.Pop();
		}

		private static ThicknessF ButtonTextPadding()
		{
			return ThicknessF.ProportionalThicknessCM(0.2f, 0.15f);
		}

		private ButtonElement _SaveButton(IElement parent)
		{
			// This comes from DaysBetweenDatesElement
			var attributedString = AttributedStrings.CreateOrUpdate("Save", CalculatorFonts.DaysBetweenDatesOKCancelFont(float.NaN), Color.White, null);
			var answer = ButtonElements.Measuring(parent, attributedString, "MiscButtons.OK", SaveButtonPressed);
			answer.SetTextPadding(ButtonTextPadding());
			return answer;
		}
		private ButtonElement _CancelButton(IElement parent)
		{
			// This comes from DaysBetweenDatesElement
			var attributedString = AttributedStrings.CreateOrUpdate("Cancel", CalculatorFonts.DaysBetweenDatesOKCancelFont(float.NaN), Color.White, null);
			var answer = ButtonElements.Measuring(parent, attributedString, "MiscButtons.cancel", CancelButtonPressed);
			answer.SetTextPadding(ButtonTextPadding());
			return answer;
		}
		private ButtonElement _DeleteButton(IElement parent)
		{
			var attributedString = AttributedStrings.CreateOrUpdate("Delete Unit", CalculatorFonts.DaysBetweenDatesOKCancelFont(float.NaN), Color.White, null);
			var answer = ButtonElements.Measuring(parent, attributedString, "MiscButtons.cancel", DeleteButtonPressed);
			answer.SetTextPadding(ButtonTextPadding());
			return answer;
		}

		private TwoElementSettingsListItem _ButtonsItem;

		public TwoElementSettingsListItem ButtonsItem
		{
			get
			{
				if (_ButtonsItem == null)
				{
					// Each factory builds its button under the given parent element, and the two
					// buttons are laid out as two centered columns.
					_ButtonsItem = new TwoElementSettingsListItem(_SaveButton, _CancelButton,
						FamilyMeasureStrategies2.TwoColumnsCenter);
				}
				return _ButtonsItem;
			}
		}
		BorderedElement _DummyElement(IElement parent)
		{
			var answer = new BorderedElement(parent);
			// With zero maximum width and height, this empty element only fills the left column,
			// so the delete button sits in the second column.
			answer.MaxWidth = answer.MaxHeight = 0f;
			return answer;
		}

		private TwoElementSettingsListItem _DeleteItem;

		public TwoElementSettingsListItem DeleteItem
		{
			get
			{
				if (_DeleteItem == null)
				{
					_DeleteItem = new TwoElementSettingsListItem(_DummyElement, _DeleteButton, null);
					_DeleteItem.LayoutMode = FamilyMeasureStrategies2.TwoColumns;
				}
				return _DeleteItem;
			}
		}

		public override bool Reload()
		{
			// Invalidation is needed only if the plural row has already created its element.
			var peG = PluralItem.GetExistingElement();
			if (peG != null)
			{
				peG.InvalidateDescendants(ElementChildTypes.AllFrontEnd);
			}
			return base.Reload();
		}

		public void UpdateUnitName(TextWithCursor twc, bool reload)
		{
			Unit.Name = twc.GetText();
			if (reload)
			{
				Reload();
			}
		}


		#region implemented abstract members of SettingsScreenContext

		public override IEnumerable<IListItem> GetRowsForModel()
		{
			// Unlike the plural and button rows, the name row is rebuilt on every call from the
			// current Unit.Name, with the cursor at its end. Each change is routed through
			// UnitNameChanged.
			var nameStore = new ConcreteGenericPropertyStore<TextWithCursor>(new TextWithCursor(Unit.Name, Unit.Name.Length, null), UnitNameChanged);
			var nameItem = ListItems.EditableText(nameStore, "Unit name");
			var conversionItem = ConversionItem();
			var pluralItem = PluralItem;
			var buttonsItem = ButtonsItem;
			var layoutMode = FamilyMeasureStrategies2.TwoColumns;
			conversionItem.LayoutMode = layoutMode;
			pluralItem.LayoutMode = layoutMode;
			nameItem.LayoutMode = layoutMode;
			// Rows appear as name, plural, conversion, then buttons, and Delete is appended last
			// for an existing unit.
			var answer = new List<IListItem> { nameItem, pluralItem, conversionItem, buttonsItem };
			if (ExistingUnit != null)
			{
				answer.Add(DeleteItem);
			}
			return answer;
		}

		void UnitNameChanged(ISettableNotifierProperty<TextWithCursor> pStore)
		{
			var q = pStore.Value;
			// Passing true makes every name edit reload the screen.
			UpdateUnitName(q, true);
		}

		#endregion

	}
}
