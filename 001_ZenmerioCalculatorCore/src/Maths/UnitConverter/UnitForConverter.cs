using System;
using static System.Math;
using Newtonsoft.Json;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths.UnitConverter
{
    [JsonObject(MemberSerialization.OptIn,
        ItemTypeNameHandling = TypeNameHandling.Auto,
        ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        IsReference = true)]
    public class UnitForConverter : DictionaryOperationTarget
    {
        public const string NameKey = "Name";
        public const string PluralNameKey = "PluralNameOverride";
        public const string AbbreviationKey = "Abbreviation";
        public const string ConversionKey = "Conversion";
        public const string ConversionOffsetKey = "ConversionOffset";

        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            Name = op.PerformString (Name, NameKey, Name);
            // Stored plural is optional; the fallback gives null, so the PluralName getter derives
            // the default instead.
            StoredPluralName = op.PerformString(StoredPluralName, PluralNameKey, () => {return null;});
            StoredAbbreviation = op.PerformString (StoredAbbreviation, AbbreviationKey, StoredAbbreviation);
            Conversion = op.PerformDouble (Conversion, ConversionKey, Conversion);
            ConversionOffset = op.PerformDouble (ConversionOffset, ConversionOffsetKey, ConversionOffset);
        }

		[JsonProperty]
		public string Name { get; set; }

		// we have this variable nullable so we can detect when it's not explicitly set
		// and do the appropriate default. Do not access directly, see PluralName
		[JsonProperty]
		public string StoredPluralName { get; set; }

		// factors out doing a default plural for a string. So you can use it to handle additional things like
		// if name is punctuated by hyphens
		private string defaultPluralOfString(string singular)
		{
			// the "s" goes before the punctuation; " per" is checked before () and []
			var punctuationIndex = singular.IndexOfInvariant(" per");
			// Comes before the bracket checks, so "metre per second (SI)" becomes "metres per
			// second (SI)" and the "s" never lands after the brackets.
			if (punctuationIndex == -1)
				punctuationIndex = singular.IndexOf('(');
			if (punctuationIndex == -1)
				punctuationIndex = singular.IndexOf ('[');
			string result;
			// Without punctuation the "s" is simply appended, so "inch" gives "inchs"; irregular
			// plurals need a stored plural name.
			if (punctuationIndex == -1)
				result = singular + "s";
			else {
				var insertIndex = punctuationIndex;
				// Backs up over spaces before the punctuation, so "foot (US)" becomes "feet"-style
				// "foots (US)" rather than "foot s(US)".
				while (insertIndex > 0 && Char.IsWhiteSpace(singular[insertIndex - 1]))
					insertIndex--;
				var prefix = singular.Substring(0, insertIndex);
				var suffix = singular.Substring(insertIndex);
				result = prefix + "s" + suffix;
			}
			return result;
		}

		public string GetDefaultPluralName()
		{
			var name = Name;
			return defaultPluralOfString (name);
		}

		// in constrast, this always returns something
        // factors out the logic that not-entered means the name is with an s
        public string PluralName
        {
            get
            {
				var storedPluralName = StoredPluralName;
				// A blank or whitespace-only stored plural counts as unset, the same as null.
				if (! string.IsNullOrWhiteSpace (storedPluralName))
					return storedPluralName;
                return GetDefaultPluralName();
            }
            set
            {
                StoredPluralName = value;
            }
        }

        private string StoredAbbreviation { get; set; }

        private string DefaultAbbreviation
        {
            get
            {
                // A null separator array splits on any whitespace; dropping empty entries keeps
                // Substring(0, 1) from failing on doubled spaces.
                var splits = Name.Split ((string[])null, StringSplitOptions.RemoveEmptyEntries);
                var result = "";
                // An empty or whitespace-only name yields an empty abbreviation, and a null Name
                // throws here.
                for (var i = 0; i < splits.Length; i++)
                {
					var thisWord = splits [i];
                    var thisChar = thisWord.Substring(0, 1);
                    result += thisChar;
                }
                return result;
            }
        }

        [JsonProperty]
        public string Abbreviation
        {
            get
            {
                var storedAbbreviation = StoredAbbreviation;
                if (string.IsNullOrWhiteSpace (storedAbbreviation))
                    return DefaultAbbreviation;
                return storedAbbreviation;
            }

            set
            {
                StoredAbbreviation = value;
            }
        }

		[JsonProperty]
        public double Conversion { get; set; }

		// the formula for converting an amount in this unit is Conversion*(amount - ConversionOffset)
		// Temperature units are the only unit ever that uses Offset
		[JsonProperty]
        public double ConversionOffset { get; set; }

        public UnitForConverter (Common.DictionaryAttribute dict)
        {
            var name = dict.StringForKey("name");
            var plural = dict.StringForKey("plural");
            // A missing conversion factor becomes NaN, so every conversion through this unit also
            // gives NaN until a factor is set.
            var conv = (double)dict.DoubleForKey("conversion", double.NaN);
            var abbreviation = dict.StringForKey("abbreviation");
            // A missing offset is read as 0, which makes the unit purely multiplicative.
            var offset = (double?)dict.DoubleForKey("offset", 0) ?? 0;
            Name = name;
            Conversion = conv;
            Abbreviation = abbreviation;
            // Assigning a null plural is fine, because PluralName falls back to the derived
            // default.
            PluralName = plural;
            ConversionOffset = offset;
        }

        [JsonConstructor]
        public UnitForConverter () : this (new Common.DictionaryAttribute())
        {

        }


		public static UnitForConverter UnitForConverterFactory (object obj)
        {
            UnitForConverter result = null;
            var unitArg = obj as UnitForConverter;
            if (unitArg != null)
            {
                // A unit argument gives a shallow copy, so its strings are shared with the source.
                result = unitArg.MemberwiseClone() as UnitForConverter;
            }
            var dictArg = obj as Common.DictionaryAttribute;
            if (dictArg != null)
            {
                result = new UnitForConverter(dictArg);
            }
            // Any argument that is neither a unit nor a dictionary is rejected with a
            // FormatException.
            if (result == null)
            {
                CommonDebug.Ignore(obj as GenericAttribute);
                throw new FormatException();
            }

            return result;
        }

        public double AmountOfMainUnitForAmountOfMyUnit (double amountOfMyUnit)
        {
            var conversion = Conversion;
            var conversionOffset = ConversionOffset;
			// Offset is subtracted before scaling, matching Conversion*(amount -
			// ConversionOffset); for example, with offset 32 and factor 5/9, 212 gives 100.
			var result = (amountOfMyUnit - conversionOffset) * conversion;
			
			// in general, DoubleAdditions.RoundSmallToZero is dangerous because it discards information
			// and errors accumulate because the threshold isn't based on the unit or whatever. But it's necessary to get Fahrenheit -> Celsius
			// to work reasonably, because we need to get exactly 0 Celsius and not -1E-14, because that would then be huge in Fahrenheit
			// However, choosing a rule to zero out input of 32F to 0C results in an error (due to the impreciseness of (F - 32) * 5 / 9) that isn't discarded
			// which then shows up when you next convert from F to C.
			// this threshold comes from testing concrete values
			if (conversionOffset != 0) {
				result = result.RoundSmallToZero (1e-12);
			}
			return result;
        }

        public double AmountOfMyUnitForAmountOfMainUnit (double amountOfMainUnit)
        {
            var conversion = Conversion;
            var conversionOffset = ConversionOffset;
            // This is the exact inverse of the method above: the division undoes the factor, then
            // the offset is added back. A zero Conversion gives infinity or NaN.
            var result = amountOfMainUnit / conversion + conversionOffset;
			return result;
        }

        public UnitForConverter (string name, double conversion = 1, string pluralName = null, string abbreviation = null, double conversionOffset = 0)
        {
            Name = name;
            Conversion = conversion;
            PluralName = pluralName; // no need to actually assign something, we now have functional behavior for not being set
            Abbreviation = abbreviation;
            ConversionOffset = conversionOffset;
        }

        /// <summary>
        /// Deep copies the ivars from cloneMe
        /// </summary>
        /// <param name="cloneMe">Unit to copy from</param>
        public void DeepCopyIvarsFrom (UnitForConverter cloneMe)
        {
            Name = cloneMe.Name;
            Conversion = cloneMe.Conversion;
            // Abbreviation is copied through its getter, so a derived default becomes a stored
            // value in the copy.
            StoredPluralName = cloneMe.StoredPluralName; // note we get the ivar not the derived property
            Abbreviation = cloneMe.Abbreviation;
            ConversionOffset = cloneMe.ConversionOffset;
        }

        public UnitForConverter Clone ()
        {
            // The parameterless constructor builds from an empty dictionary, so Conversion is NaN
            // until the copy below overwrites it.
            var result = new UnitForConverter ();
            result.DeepCopyIvarsFrom (this);
            return result;
        }
    }
}
