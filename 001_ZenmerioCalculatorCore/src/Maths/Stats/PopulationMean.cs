/*
 * Records how a population mean is obtained for a statistics calculation: from a fixed entered
 * value, from the mean of the sample data, or as unknown. Only Mode and EnteredValue are
 * serialized, and GetPopulationMean turns the mode into a number once data is at hand.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
    [JsonObject(MemberSerialization.OptIn, IsReference = true, ItemReferenceLoopHandling = ReferenceLoopHandling.Serialize, ItemTypeNameHandling = TypeNameHandling.All)]
    public class PopulationMean
    {
        /// <summary>
        /// Json deserialization starts from Unknown with 0, then fills in the opted-in properties.
        /// </summary>
        [JsonConstructor]
        public PopulationMean()
            : this(PopulationMeanMode.Unknown, 0)
        {
        }

        public PopulationMean(double value)
            : this(PopulationMeanMode.Value, value)
        {
        }

        public static PopulationMean Sample()
        {
            return new PopulationMean(PopulationMeanMode.UseSampleMean, 0);
        }

        public static PopulationMean Unknown()
        {
            return new PopulationMean(PopulationMeanMode.Unknown, 0);
        }

        [JsonProperty]
        public PopulationMeanMode Mode { get; set; }

        [JsonProperty]
        public double EnteredValue { get; set; }

        public PopulationMean(PopulationMeanMode mode, double value)
        {
            Mode = mode;
            EnteredValue = value;
        }

        /// <summary>
        /// For UseSampleMean the result depends on the data passed in, so one object can give
        /// different means for different columns. Unknown gives NaN rather than throwing, and any
        /// other mode value throws.
        /// </summary>
        public double GetPopulationMean(List<double> data)
        {
            switch (Mode)
            {
                case PopulationMeanMode.UseSampleMean:
                    return data.Mean();
                case PopulationMeanMode.Value:
                    return EnteredValue;
                case PopulationMeanMode.Unknown:
                    return double.NaN;
                default:
                    throw new BreakingException();
            }
        }
    }
}
