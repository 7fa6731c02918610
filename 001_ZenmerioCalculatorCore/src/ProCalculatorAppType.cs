/*
 * A pro calculator application type that answers the pro and family queries with fixed values. It
 * turns on the startup sanity checks and returns a fixed display name.
 */
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    public class ProCalculatorAppType : CalculatorAppType
    {
        public ProCalculatorAppType()
        {}

        public override bool WantsStartupSanityChecks()
        {
            return(true);
        }

        /// <see cref="IAppType.IsProVersion" />
        public override bool IsProVersion
        {
            get
            {
                return(true);
            }
            // Assignments are ignored, so the type always reports itself as the pro version.
            set{ }
        }

        /// <see cref="IAppType.IsProVersionFuzzy" />
        public override FuzzyBool IsProVersionFuzzy
        {
            get
            {
                return(FuzzyBool.Yes);
            }
            // This also ignores writes, and stays Yes.
            set { }
        }

        /// <see cref="CalculatorAppType.GetWhichCalculatorFamilyApp" />
        public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
        {
            return(CalculatorFamilyAppEnum.ProCalculator);
        }

        /// <see cref="CalculatorAppType.GetCapitalizedAppName" />
        public override string GetCapitalizedAppName()
        {
            return("EduCalc Pro");
        }
    }
}
