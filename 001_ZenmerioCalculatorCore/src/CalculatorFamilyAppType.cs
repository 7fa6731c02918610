/*
 * Defines the base type for calculator-family apps and the default styling hooks for the unit
 * converter. CalculatorFamilyAppType extends AppType: it supplies the calculator settings and
 * resource provider, fixes the default thread culture during main-thread startup and records the
 * main window context, and installs JSON defaults before the base any-thread startup runs.
 * UnitConverterStyleInfo gathers overridable defaults for colours, padding, row heights, column
 * widths and the arrangement strategy, with CoreInfo as a shared instance. StyleUnitElement and
 * StylePickerColumn apply those defaults to elements.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.ListView;
using static Zenmerio.Common.Maths.DisplayStrings.OutputForms;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using System;
using Zenmerio.Common.Resources;
using Zenmerio.Common.Debugging;
using System.Threading.Tasks;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Resources;

namespace Zenmerio.Calculator.Core
{
    public abstract class CalculatorFamilyAppType : AppType
    {
        public const bool DebugVersionIsTest = false;

        public static Task InitialLoadTask;

		public abstract CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp();

		/// <summary>
		/// Set in MainThreadStartup, and null when the startup window context is not a
		/// CalculatorWindowContext.
		/// </summary>
		public CalculatorWindowContext MainCalculatorContext { get; set; }


		/// <summary>
		/// Returns null unless a subclass overrides it.
		/// </summary>
		public virtual IElement GetUnitConverterBackgroundElement()
		{
            return null;
		}

        public override CommonSettings GetSettings()
        {
            return GlobalCalculatorSettings.G;
        }

		public virtual TitleBarInfo GetTriangleSolverTitleBarInfo()
		{
			return null;
		}



		public override ResourceProvider CreateCalculatorResourceProvider()
		{
			return new CalculatorResourceProvider();
		}

        /// <summary>
        /// Null when the running app is not a calculator-family app, because of the as cast.
        /// </summary>
        public static CalculatorFamilyAppType CurrentCalculatorFamilyApp => AppType.Current as CalculatorFamilyAppType;



        static CalculatorFamilyAppType()
        {

        }

        /// <summary>
        /// Does nothing when no calculator-family app is current. On this base type the
        /// IsProVersion setter discards the value, so only an overriding subclass keeps it.
        /// </summary>
        public static void SetProCalculator(bool pro)
        {
            if (CurrentCalculatorFamilyApp is CalculatorFamilyAppType calc)
            {
                calc.IsProVersion = pro;
            }
        }

        public override void MainThreadStartup(IWindowContext mc, object platformContext)
        {
            base.MainThreadStartup(mc, platformContext);

            // Threads created after this point that do not set their own culture use en-US, so
            // their number formatting and parsing use '.' as the decimal separator whatever the
            // device locale.
            System.Globalization.
                CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("en-US");

            // The as cast yields null for other window context types, and that null is stored as
            // it is.
            var calcWindow = mc as CalculatorWindowContext;

            MainCalculatorContext = calcWindow;
        }

        public override void AnyThreadStartup(IWindowContext mc, object platformContext)
        {
            // JSON defaults are installed before the base startup, so any JsonConvert call made
            // during that startup already uses them.
            CoreStartupTasks.GlobalJSONSetup();
            base.AnyThreadStartup(mc, platformContext);
        }


        /// <summary>
        /// Always false on this type, and the setter throws its value away; a subclass has to
        /// override both to report anything else.
        /// </summary>
        public virtual bool IsProVersion
        {
            get => false;
            set
            {
                CommonDebug.Ignore(value);
            }
        }

    }


    /// <summary>
    /// Subclasses override the virtual members to restyle the unit converter. Code that needs no
    /// custom styling can use the shared CoreInfo instance.
    /// </summary>
    public class UnitConverterStyleInfo
    {
        public static UnitConverterStyleInfo CoreInfo { get; } = new UnitConverterStyleInfo();



        public UnitConverterStyleInfo()
        {

        }

        public virtual IElement GetUnitConverterBackgroundElement(IElement parent)
        {
            return null;
        }

        public virtual ThicknessF GetUnitElementPadding()
        {
            return ThicknessF.ProportionalThicknessIN(0.1f, 0.03f, 0.1f, 0.03f);
        }

        /// <summary>
        /// Sets the background from GetUnitBackgroundColor for this index, which is transparent by
        /// default. It also applies the padding, centres the text and lets the width expand to fill
        /// the cell.
        /// </summary>
        public virtual void StyleUnitElement(TextElement unitText, int index)
        {
            Color back = GetUnitBackgroundColor(index);
            unitText.SetBackgroundColor(back);
            unitText.SetPadding(GetUnitElementPadding());
            unitText.HorizontalAlignment = HorizontalAlignmentEnum.Center;
            unitText.ExpandsMeasuredWidthToFill = true;
        }

        public virtual Color GetQuantityBackgroundColor(int index)
        {
            // Gives alternate rows a stripe: odd indexes such as 1 and 3 get a faint tint with
            // alpha 40 of 255, and even indexes stay transparent. A negative odd index gives -1
            // under the C# remainder, so it also stays transparent.
            if (index % 2 == 1)
            {
                return Color.FromArgb(40, 0, 40, 70);
            }
            else
            {
                return Color.Transparent;
            }
        }

        public virtual Color GetUnitBackgroundColor(int index)
        {
            return Color.Transparent;
        }

        public virtual float GetMaxRowHeight()
        {
            return float.MaxValue;
        }

        public virtual float GetMinRowHeight()
        {
            // Converts 0.6 cm into screen units through the main screen.
            return Screen.MainScreen.ScreenCM(0.6f);
        }

        /// <summary>
        /// This method is not virtual. Subclasses change its result by overriding the two
        /// row-height getters.
        /// </summary>
        public void StylePickerColumn(Common.Graphics.Picker.IPickerColumnElement column)
        {
            float min = GetMinRowHeight();
            float max = GetMaxRowHeight();
            
            column.MinimumRowHeight = min;
            column.SetMaxCellHeight(max);
        }

        public virtual Func<int, float, float> GetPickerColumnWidthGetter()
        {
            // Splits the total width x evenly among n columns and truncates the result: with n = 3
            // and x = 100 each column gets 33, leaving 1 unit unused.
            return (n, x) => (int)(x / n);
        }

        /// <summary>
        /// Backing store for the strategy that is created lazily below.
        /// </summary>
        private IMeasureFamily2 _QuantityElementArrangeStrategy { get; set; } = null;

        protected virtual IMeasureFamily2 CreateQuantityElementArrangeStrategy()
        {
            return FamilyMeasureStrategies2.CenteredColumn;
        }

        public IMeasureFamily2 QuantityElementArrangeStrategy
        {
            // Built on the first read by the overridable factory, then reused on every later read.
            get
            {
                if (_QuantityElementArrangeStrategy == null)
                {
                    _QuantityElementArrangeStrategy = CreateQuantityElementArrangeStrategy();
                }
                return _QuantityElementArrangeStrategy;
            }
        }

        public virtual void StyleQuantityElement(Graphics.UnitConverterQuantityElement quantity)
        {
            var icon = quantity.Icon;
            icon.SizeMode = ImageElement.ImageSizeMode.AspectRatioAndSize;
            // Limits the icon to a maximum height of 0.7 cm on the main screen, and the size mode
            // keeps its aspect ratio.
            icon.SetCustomErrorFunction(Common.Graphics.ImageVersions.ImageVersionErrorFinders.MaxHeight(Screen.MainScreen.ScreenCM(0.7f)));
        }
    }
}
