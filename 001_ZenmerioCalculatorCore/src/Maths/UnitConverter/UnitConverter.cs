/*
 * Holds unit-converter data. Quantity groups units, one of which is the main unit. Any conversion
 * between two units passes through the main unit: from the source unit to the main unit, then from
 * the main unit to the target unit. UnitConverterModel builds its quantity list from a cached
 * attribute tree trimmed by the current requirements, then merges in user-defined units loaded
 * from a key-value table. Each edit to user units saves to that table and rebuilds the lists. The
 * model also decides whether an exchange-rate update is due and manages the quantity named
 * "Currency".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;
using Newtonsoft.Json;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core.Maths.UnitConverter
{
	[JsonObject(MemberSerialization.OptIn|MemberSerialization.OptIn,IsReference =true,ItemReferenceLoopHandling=ReferenceLoopHandling.Serialize,ItemTypeNameHandling=TypeNameHandling.Auto)]
	public class Quantity : DictionaryOperationTarget
	{
		private const string NameKey = nameof(Name);
		public const string UnitsKey = nameof(Units);

		/// <summary>
		/// Maps Name and Units through the dictionary operation, supplying an empty name or a new
		/// unit when a value is missing.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			Name = op.PerformString(Name, NameKey, () => "");
			Units = op.PerformArrayList(Units, UnitsKey, () => new UnitForConverter());
		}

		[JsonProperty]
		public string Name {get; set;}

		public virtual string DisplayStringOverride(double amount)
		{
			return null;
		}

		[JsonProperty]
		public List<UnitForConverter> Units {get; set;}

		/// <summary>
		/// True when some unit other than the main unit has a positive conversion in either
		/// direction. It is false when there is no main unit.
		/// </summary>
		public bool ContainsAValidConversion
		{
			get
			{
				var containsAValidConversion = false;
				var mainUnit = MainUnit;
				if(mainUnit!=null)
				{
					foreach(var unit in Units)
					{
						if(unit!= mainUnit)
						{
							var toMainUnitAmount = unit.AmountOfMainUnitForAmountOfMyUnit(1.0);
							var fromMainUnitAmount = unit.AmountOfMyUnitForAmountOfMainUnit(1.0);
							if(toMainUnitAmount>0.0 || fromMainUnitAmount>0)
							{
								containsAValidConversion = true;
								break;
							}
						}
					}
				}
				return containsAValidConversion;
			}
		}

		[JsonProperty]
		public UnitForConverter MainUnit {get; private set;}


		public bool UnitsCouldHaveOffsets
		{
			get
			{
				 var anyUnitHasOffset = Units.Any(c => c.ConversionOffset != 0);
				 return anyUnitHasOffset;
			}
		}

		public UnitForConverter UnitWithName(string name)
		{
			var unit = Units.FirstOrDefault(u => u.Name == name);
			return unit;
		}

		public UnitForConverter UnitAtIndex(int index)
		{
			return Units[index];
		}

		public string MainUnitPluralName
		{
			get
			{
				var retVal = MainUnit.PluralName;
				return retVal;
			}
		}

		/// <summary>
		/// The getter corrects the row against the unit list before indexing, but the setter
		/// indexes Units directly, so an out-of-range row throws there.
		/// </summary>
		public UnitForConverter this[int row] {
			get {
				var units = Units;
				var correctedRow = row.RestrictToRange(units, true);
				var unit = units[correctedRow];
				return unit;
			}
			set
			{
				Units[row] = value;
			}
		}

		[JsonConstructorAttribute]
		public Quantity()
		{
			Units = new List<UnitForConverter>();
		}

		/// <summary>
		/// The main unit is found by name before SortUnits replaces the list. The reference
		/// survives sorting because the same objects are kept. A missing main unit or a null
		/// quantity name throws FormatException, but only after Units and Name have already been
		/// assigned.
		/// </summary>
		void Load(IDictionary<string,GenericAttribute> properties, IEnumerable<GenericAttribute> children)
		{
			var units = children.Select(UnitForConverter.UnitForConverterFactory).ToList();
			Units = units;
			var mainUnitName = properties["mainUnit"].PayloadString();
			var mainUnit = Units.FirstOrDefault(c => c.Name == mainUnitName);
			SortUnits();
			if(mainUnit == null)
			{
				throw new FormatException();
			}
			MainUnit = mainUnit;
			var name = properties["quantityName"].PayloadString();
			Name = name;
			if(name == null)
			{
				throw new FormatException();
			}
		}

		/// <summary>
		/// The node must be a dictionary whose "unitsArray" entry is trimmed to the units that meet
		/// the given requirements.
		/// </summary>
		public Quantity(GenericAttribute node, Requirements requirements)
		{
			var dictionary = node as DictionaryAttribute;
            var key = "unitsArray";
            var array = (dictionary[key] as ArrayAttribute).TrimWithMetRequirements(requirements);
			Load(dictionary,array);
		}

		/// <summary>
		/// Orders units by ascending Conversion and replaces the list with a new sorted one.
		/// </summary>
		public virtual void SortUnits()
		{
			var sortedUnits = this.Units.OrderBy(u=>u.Conversion).ToList();
			Units = sortedUnits;
		}

		public int Count
		{
			get
			{
				return Units.Count;
			}
		}

		/// <summary>
		/// Returns the first index whose name matches, or -1 when none matches.
		/// </summary>
		public int IndexOfUnitWithName(string UnitName)
		{
			var unitListLocal = Units;
			var count = unitListLocal.Count;
			for(int i = 0; i < count; ++i)
			{
				var u = unitListLocal[i];
				if(u.Name == UnitName)
				{
					return i;
				}
			}
			return -1;
		}

		public static double ConvertedAmountBetweenUnits(
			double fromAmount,
			UnitForConverter fromUnit,
			UnitForConverter toUnit
		)
		{
			double convertedAmount;
			// The same unit object skips the round trip through the main unit and returns the
			// amount unchanged.
			if(fromUnit == toUnit)
			{
				convertedAmount = fromAmount;
			}
			else
			{
				var mainUnitAmount = fromUnit.AmountOfMainUnitForAmountOfMyUnit(fromAmount);
				var toAmount = toUnit.AmountOfMyUnitForAmountOfMainUnit(mainUnitAmount);
				convertedAmount = toAmount;
			}
			return convertedAmount;
		}

		public double ConvertedAmountBetweenUnits(
			double fromAmount,
			int fromIndex,
			int toIndex
		)
		{
			var fromUnit = UnitAtIndex(fromIndex);
			var toUnit = UnitAtIndex(toIndex);
			var convertedAmount = ConvertedAmountBetweenUnits(fromAmount,fromUnit,toUnit);
			return convertedAmount;
		}
		
		public void AddUnit(UnitForConverter unit)
		{
			Units.Add(unit);
		}

		/// <summary>
		/// Returns true whenever the names match, even if the other quantity has no units to add.
		/// Units are appended as they are, so duplicates are possible, and the list is re-sorted
		/// only when something was added.
		/// </summary>
		public bool AddUnitsFromQuantity(Quantity quantity)
		{
			var result = Name == quantity.Name;
			if(result)
			{
				var theseUnits = quantity.Units;
				if(theseUnits?.Count>0)
				{
					foreach(var u in theseUnits)
					{
						AddUnit(u);
					}
					SortUnits();
				}
			}
			return result;
		}

		/// <summary>
		/// When no name matches, Remove receives null and returns false, unless the list itself
		/// holds a null entry.
		/// </summary>
		public bool DeleteUnit(string unitName)
		{
			var units = Units;
			var unitToDelete = units.FirstOrDefault(u => u.Name == unitName);
			var result = units.Remove(unitToDelete);
			return result;
		}
	}

	public class UnitConverterModel : DictionaryOperationTarget
	{
		public const string UNIT_NAME_KEY = "name";
		public const string UNIT_PLURAL_NAME_KEY = "plural";
		public const string UNIT_CONVERSION_KEY = "conversion";
		public const string UNIT_ABBREVIATION_KEY = "abbreviation";
		public const string MAIN_UNIT_NAME_KEY = "mainUnit";
		public const string QUANTITY_NAME_KEY = "quantityName";
		public const string UNITS_ARRAY_KEY = "unitsArray";
		public const string UNIT_OFFSET_KEY = "offset";

		/// <summary>
		/// Currency handling, meaning exchange-rate updates and the Currency quantity setter,
		/// applies only when this returns true.
		/// </summary>
		public bool WantsCurrencies
		{
			get
			{
				return CalculatorAppEnvironment.IsProCalculator();
			}
		}

		public List<Quantity> QuantityList {get; set;}
		private List<Quantity> _UserDefinedQuantityList {get; set;}
		/// <summary>
		/// Created lazily, so this getter never returns null. ExistingUserDefinedQuantityList
		/// exposes the backing field and can be null.
		/// </summary>
		public List<Quantity> UserDefinedQuantityList
		{
			get
			{
				if(_UserDefinedQuantityList == null)
				{
					_UserDefinedQuantityList = new List<Quantity>();
				}
				return _UserDefinedQuantityList;
			}
			set
			{
				_UserDefinedQuantityList = value;
			}
		}

		public List<Quantity> ExistingUserDefinedQuantityList {
			get {
				return _UserDefinedQuantityList;
			}
		}

		public ArrayAttribute CacheInputNode {get;set;}

		/// <summary>
		/// Rebuilds QuantityList from scratch, sorted by name, before merging user units. Because
		/// of the rebuild, repeated reloads do not pile up merged user units.
		/// </summary>
		public void Reload(bool notify)
		{
            var requirements = UnitConverterModelStatics.MetRequirementsForConverter();
            var freshQuantityList = CacheInputNode.TrimWithMetRequirements(requirements).Payload.Select(u => new Quantity(u, requirements)).OrderBy(q => q.Name).ToList();
			QuantityList = freshQuantityList;
			LoadMyUnits();
			if(notify)
			{
				WJNotificationCenter.DefaultCenter.Post(NotificationKey.UnitConverterModelDidRestart,this);
			}
		}

		public KeyValueTable MyUnitsTable {get; set;}

		/// <summary>
		/// MyUnitsTable must be set before Reload, because loading user units reads from that
		/// table.
		/// </summary>
		public UnitConverterModel(ArrayAttribute node, KeyValueTable myUnitsTable)
		{
			MyUnitsTable = myUnitsTable;
			CacheInputNode = node;
			ExchangeRateUpdate = new ExchangeRateUpdate();
			Reload(false);
			SetupNotifications();
		}

		public void SetupNotifications()
		{
			var center = WJNotificationCenter.DefaultCenter;
			// Each internet-connection update triggers a full reload with notification.
			center.ConditionallyAddObserver(this,NotificationKey.InternetConnectionUpdated, () =>
			{
				Reload(notify:true);
			});
		}

		/// <summary>
		/// Chooses the operation from which arguments are null: a new unit only means add, an
		/// existing unit only means delete, both mean update, and neither changes nothing. Any
		/// change saves to the table and reloads.
		/// </summary>
		public bool UpdateUserDefinedUnit(
			UnitForConverter existing,
			UnitForConverter updated,
			Quantity quantity
		)
		{
			var name = quantity.Name;
			var userDefinedQuantity = UserDefinedQuantityList.FirstOrDefault(q => q.Name == name);
			bool anythingChanged;
			if(existing == null)
			{
				if(updated == null)
				{
					anythingChanged = false;
				}
				else
				{
					anythingChanged = PerformAdd(updated, userDefinedQuantity, name);
				}
			}
			else
			{
				if(updated == null)
				{
					anythingChanged = PerformDelete(existing, userDefinedQuantity);
				}
				else
				{
					anythingChanged = PerformUpdate(existing, updated, userDefinedQuantity);
				}
			}
			if(anythingChanged)
			{
				SaveMyUnits(true);
			}
			return anythingChanged;
		}

		bool PerformAdd(
			UnitForConverter unit,
			Quantity userDefinedQuantity,
			string quantityName
		)
		{
			// Creates and registers a user quantity named after the target quantity if none exists
			// yet.
			if(userDefinedQuantity == null)
			{
				var userDefineds = UserDefinedQuantityList;
				userDefinedQuantity = new Quantity();userDefinedQuantity.Name=quantityName;
				userDefineds.Add(userDefinedQuantity);
			}
			userDefinedQuantity.AddUnit(unit);
			return true;
		}

		public bool PerformDelete(
			UnitForConverter unit,
			Quantity fromQuantity
		)
		{
			var result = false;
			if(fromQuantity != null)
			{
				result = fromQuantity.DeleteUnit(unit.Name);
			}
			return result;
		}

		public bool PerformUpdate(
			UnitForConverter existing,
			UnitForConverter changed,
			Quantity ignored
		)
		{
			// Copies the changed unit's fields into the existing object, so every reference to it
			// sees the edit.
			existing.DeepCopyIvarsFrom(changed);
			return true;
		}

		KeyValueTable GetMyUnitsTable()
		{
			return MyUnitsTable;
		}

		/// <summary>
		/// Writes the user-defined list to the key-value table, then persists the global table
		/// cache; reloadAfter rebuilds the merged lists.
		/// </summary>
		public void SaveMyUnits(bool reloadAfter)
		{
			var table = GetMyUnitsTable();
			SaveToTable(table, true, false);
			TableCache.Global.SaveLocal();
			if(reloadAfter)
			{
				Reload(true);
			}
		}
		
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			// User-defined quantities are stored under the "MyUnits" key.
			_UserDefinedQuantityList = op.PerformArrayList(_UserDefinedQuantityList, "MyUnits", () => new Quantity());
		}

		public void LoadMyUnitsFromDB()
		{
			var table = GetMyUnitsTable();
			LoadFromTable(table, true);
		}

		/// <summary>
		/// Each user-defined quantity is merged into the first built-in quantity with the same
		/// name. A user quantity with no matching name is not added to QuantityList.
		/// </summary>
		public void LoadMyUnits()
		{
			LoadMyUnitsFromDB();
			var userDefined = _UserDefinedQuantityList;
			if(userDefined!=null)
			{
				var quantityList = QuantityList;
				foreach(var updateList in userDefined)
				{
					foreach(var q in quantityList)
					{
						if(q.AddUnitsFromQuantity(updateList))
						{
							break;
						}
					}
				}
			}
		}

		public ExchangeRateUpdate ExchangeRateUpdate {get; set;}
		
		public Quantity this[int row] {
			get {
				var units = QuantityList;
				string s = "";
				foreach(var q in units)
				{
					s += " "+q.Name;
				}
				var unit = units[row];
				return unit;
			}
			set {
				QuantityList[row] = value;
			}
		}

		public Quantity QuantityWithName(string quantityName)
		{
			var quantityList = QuantityList;
			foreach(var q in quantityList)
			{
				if(q.Name.Equals(quantityName))
				{
					return q;
				}
			}
			return null;
		}

		public DateTime LastCurrencyUpdateTime {get; set;}

		/// <summary>
		/// With currencies enabled, an update is due when none has happened yet. Otherwise it is
		/// skipped only while now is before lastTime plus one day, at or after lastTime, and not on
		/// a later day of the year. For example, a last update on day 100 at 10:00 blocks an update
		/// at 15:00 that day, but allows one on day 101 at 09:00.
		/// </summary>
		bool ShouldUpdate()
		{
			var useful = WantsCurrencies;
			if(useful)
			{
				var lastTime = LastCurrencyUpdateTime;
				if(lastTime != default)
				{
					var now = DateTime.Now;
					if(now.DayOfYear<=lastTime.DayOfYear)
					{
						var nextTime = lastTime.AddDays(1);
						if(nextTime.CompareTo(now)>0 && lastTime.CompareTo(now)<=0)
						{
							useful = false;
						}
					}
				}
			}
			return useful;
		}

		void AttemptUpdate(Action<ExchangeRateUpdate> completion)
		{
			InternetExchangeRateUpdates.PerformExchangeRateUpdate(completion);
		}

		public Quantity CurrencyQuantity
		{
			get
			{
				return this.QuantityWithName("Currency");
			}
			// Ignored without currency support or for a null value. If no Currency quantity
			// exists, the value is inserted and the list is re-sorted by name; otherwise the value
			// replaces the existing one at the same index.
			set
			{
				if(WantsCurrencies && value!=null)
				{
					var existing = this.CurrencyQuantity;
					_ = value.Name;
					var list = this.QuantityList;
					if(existing!=value)
					{
						if(existing == null)
						{
							list.Insert(0,value);
							list.Sort(q => q.Name);
						}
						else
						{
							var index = list.IndexOf(existing);
							list.RemoveAt(index);
							list.Insert(index,value);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns whether an update was started; the completion is passed on only in that case.
		/// </summary>
		public bool PossiblyAttemptUpdate(Action<ExchangeRateUpdate> completion)
		{
			var shouldUpdate = this.ShouldUpdate();
			if(shouldUpdate)
			{
				AttemptUpdate(completion);
			}
			return shouldUpdate;
		}
	}
}
