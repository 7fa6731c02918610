/*
 * The application type for the cat transformation app. It always supplies the same tab context,
 * family value and display name, and reports no ads.
 */
using Zenmerio.Common;
using System.Collections.Generic;
using Zenmerio.Common.Tabs;
using Zenmerio.Common.Contexts;


namespace Zenmerio.Calculator.Core
{
    /// <see cref="CalculatorFamilyAppType" />
    public class TransformTheCatAppType : CalculatorFamilyAppType
    {
        public TransformTheCatAppType()
        {
        }

        #region Application type management
        /// <see cref="CalculatorFamilyAppType.CreateTabContext" />
        public override TabContext CreateTabContext(List<string> customOrder = null)
        {
            return(Tabs.TabContexts.TransformTheCat);
        }
        
        /// <see cref="CalculatorAppType.GetCapitalizedAppName" />
        public override string GetCapitalizedAppName()
        {
            return("Transform the Cat");
        }

        /// <see cref="CalculatorAppType.GetWhichCalculatorFamilyApp" />
        public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
        {
            return(CalculatorFamilyAppEnum.TransformTheCat);
        }

        /// <see cref="IAppType.HasAds" />
        public override FuzzyBool HasAds()
        {
            return(FuzzyBool.No);
        }

        #endregion
    }
}
