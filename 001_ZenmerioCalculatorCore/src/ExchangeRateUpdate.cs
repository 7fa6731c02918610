/*
 * Holds one downloaded set of exchange rates as XML with the time it was fetched, turns it into a
 * currency quantity, and ranks two such sets against each other. ExchangeRateUpdates keeps the
 * best-ranked set as Latest and replaces it only when a proposal ranks strictly higher. It can
 * also read or write a set as XML text plus a date under two keys of a key-value table. The parsed
 * quantity is built on first read of ParsedCurrencyData and cached until Update is called again.
 */
using Zenmerio.Calculator.Core.Contexts.UnitConverter;
using Zenmerio.Calculator.Core.Maths.UnitConverter;
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer;
using System;
using System.Xml.Linq;

namespace Zenmerio.Calculator.Core
{
	public class ExchangeRateUpdate
	{
		#region Xml constants
		const string _CurrencyAttributeName = "currency";
		const string _RateAttributeName = "rate";
		#endregion

		#region Currency file paths
		const string _CurrencyDataPath = @"UnitConverter.Currencies.xml";
		#endregion

		/// <summary>
		/// Returns a positive value when this update should win. A valid conversion counts first:
		/// if only this side has one the result is 1, if only the other does it is -1. When both or
		/// neither have one, the two cancel to 0 and the later DataDateTime wins.
		/// </summary>
		public int Compare(ExchangeRateUpdate otherUpdate)
		{
			int result = 0;
			#region First considering containing a valid conversion
			var thisConversions = ParsedCurrencyData;
			var otherConversions = otherUpdate.ParsedCurrencyData;
			bool thisContains = thisConversions.ContainsAValidConversion;
			bool otherContains = otherConversions.ContainsAValidConversion;
			if (thisContains)
			{
				++result;
			}
			if (otherContains)
			{
				--result;
			}
			#endregion

			#region Then considering the date
			if(result == 0)
			{
				var thisDate = DataDateTime;
				var otherDate = otherUpdate.DataDateTime;
				result = thisDate.CompareTo(otherDate);
			}
			#endregion
			return result;
		}

		/// <summary>
		/// Clearing the cached quantity here is what makes the next ParsedCurrencyData read reparse
		/// the new document; without it the old rates would still be returned.
		/// </summary>
		public void Update(XDocument doc, DateTime docTime)
		{
			ParsedResponse = doc;
			DataDateTime = docTime;
			_ParsedCurrencyQuantity = null;
		}

        public ExchangeRateUpdate(XDocument doc = null, DateTime dataDateTime = default(DateTime))
		{
			Update(doc, dataDateTime);
		}

		public XDocument ParsedResponse { get; set; }
		public DateTime DataDateTime { get; set; }

		Quantity _ParsedCurrencyQuantity { get; set; }
		/// <summary>
		/// Parsed lazily and then reused, so repeated comparisons do not walk the XML again.
		/// </summary>
		public Quantity ParsedCurrencyData
		{
			get
			{
				if(_ParsedCurrencyQuantity == null)
				{
					XDocument doc = ParsedResponse;
					_ParsedCurrencyQuantity = CreateCurrencyQuantity(doc);
				}
				return _ParsedCurrencyQuantity;
			}
		}

		/// <summary>
		/// Builds the currency list from the bundled resource file, before any downloaded rates are
		/// applied.
		/// </summary>
		public Quantity CreateRawCurrencyQuantity()
		{
			return new CurrencyQuantity(PlistParseHelper.ParseResourceFileDictionary(_CurrencyDataPath, false, AppType.ResourceProvider), new Requirements());
		}

		/// <summary>
		/// Starts from the resource currencies and overwrites the conversion of each unit that a
		/// downloaded Cube element names. A null document returns the resource values unchanged.
		/// </summary>
		public Quantity CreateCurrencyQuantity(XDocument doc)
		{
			CurrencyQuantity quantity = (CurrencyQuantity)CreateRawCurrencyQuantity();

			if (doc != null)
			{
				foreach (XElement element in doc.Descendants())
				{
					string localName = element.Name.LocalName;
					string currencyName = null;

					string rate = null;
					// Only Cube elements that carry both a currency and a rate attribute are
					// applied; wrapping Cube elements without them are skipped by the check below.
					if (localName == "Cube")
					{
						foreach (XAttribute attribute in element.Attributes())
						{
							string attributeName = attribute.Name.LocalName;
							string attributeValue = attribute.Value;
							switch (attributeName)
							{
								case _CurrencyAttributeName:

									currencyName = attribute.Value;
									break;

								case _RateAttributeName:

									rate = attribute.Value;
									break;
							}
						}

						if (currencyName != null && rate != null)
						{
							UnitForConverter activeUnit = null;

							foreach (UnitForConverter foundUnit in quantity.Units)
							{
								if (foundUnit.Abbreviation == currencyName)
								{
									activeUnit = foundUnit;
									break;
								}
							}

							// The main unit is the reference currency, so its conversion is never
							// overwritten. Unknown abbreviations are ignored.
							if (activeUnit != null && activeUnit != quantity.MainUnit)
							{
								double parsedRate = DoubleAdditions.TryParse(rate);
								if (DoubleAdditions.IsFinite(parsedRate))
								{
									// The feed gives units per main unit, so the stored conversion
									// is the inverse: a rate of 2.0 becomes a Conversion of 0.5.
									activeUnit.Conversion = 1.0 / parsedRate;
								}
							}
						}
					}
				}
			}
			return quantity;
		}
	}

	internal class ExchangeRateUpdates
	{
		KeyValueTable _ExchangeRateStore { get; set; }

		KeyValueTable GetMiscTable()
		{
			return _ExchangeRateStore;
		}

		#region Caching
		public ExchangeRateUpdates(KeyValueTable exchangeRateStore)
		{
			_ExchangeRateStore = exchangeRateStore;
		}

		ExchangeRateUpdate _Latest { get; set; }
		/// <summary>
		/// Never returns null; before any update has been accepted it gives an empty update with no
		/// document and the default date.
		/// </summary>
		public ExchangeRateUpdate Latest
		{
			get
			{
				if(_Latest == null)
				{
					_Latest = new ExchangeRateUpdate();
				}
				return _Latest;
			}
			private set
			{
				_Latest = value;
			}
		}

		//Returns whether the latest value is replaced by the proposal value
		public bool UpdateLatest(ExchangeRateUpdate proposed)
		{
			ExchangeRateUpdate oldLatest = Latest;
			// Strictly greater, so a proposal that ties with the current Latest leaves it in
			// place.
			bool result = proposed.Compare(oldLatest) > 0;
			if(result)
			{
				Latest = proposed;
			}
			return result;
		}

		public bool UpdateLatest(XDocument doc = null, DateTime dateTime = default(DateTime))
		{
			ExchangeRateUpdate proposal = new ExchangeRateUpdate(doc, dateTime);
			return UpdateLatest(proposal);
		}

		#region DB
		/// <summary>
		/// Reads from the table that UnitConverterContext.GetExchangeRateTable returns. A missing
		/// date falls back to DateTime.MinValue, blank text gives an update with no document, and
		/// any exception leaves the result null.
		/// </summary>
		public ExchangeRateUpdate FromDB()
		{
			ExchangeRateUpdate update = null;

			try
			{
				var table = UnitConverterContext.GetExchangeRateTable();
				string lastUpdateKey = "ExchangeRatesLastUpdate";
				string rawDoc = "";
				var dateTime = table.DateTimeForKey(lastUpdateKey, DateTime.MinValue);
				string docKey = "ExchangeRates";
				rawDoc = table.StringForKey(docKey);
				XDocument doc = null;
				if (!String.IsNullOrWhiteSpace(rawDoc))
				{
					doc = XDocument.Parse(rawDoc);
				}
				update = new ExchangeRateUpdate(doc, dateTime);
			}
			catch
			{
			}

			return update;
		}


		/// <summary>
		/// Writes nothing when the update has no document. The keys match the ones FromDB reads.
		/// </summary>
		public void SaveUpdateToTable(ExchangeRateUpdate update, KeyValueTable table)
		{
			DateTime dateTime = update.DataDateTime;
			string lastUpdateKey = "ExchangeRatesLastUpdate";
			string docKey = "ExchangeRates";
			XDocument doc = update.ParsedResponse;
			if (doc != null)
			{
				string rawDoc = doc.ToString();
				table.SetString(docKey, rawDoc);
				table.SetDate(lastUpdateKey, dateTime);
			}
		}

		#endregion

		#endregion
	}
}
