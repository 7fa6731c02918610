/*
 * Builds the rows of the settings list. Each row is bound to its model through a getter and setter
 * pair, so it reads and writes Settings or the given target directly. Choice rows go through a
 * ListPickModel that exchanges an int index. Rows that open another screen hold a function that
 * creates the context rather than the context itself. GetCalculatorRowsForModel assembles the
 * calculator section, requesting most rows from the cache under string keys.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.ListPick;

namespace Zenmerio.Calculator.Core.SettingsUI
{
    public static class SettingsListItemFactory
    {
        /// <summary>
        /// No context is built here. The lambda creates a new ConfirmationScreenContext, carrying
        /// the message and the action, each time the row calls it.
        /// </summary>
        public static IListItem ConfirmationSettingsListItem( string rowText, string confirmationText, Action action )
        {
            var result = new PushContextSettingsListItem
                (
                rowText,
                () =>
                {
                    var cc = new ConfirmationScreenContext(
                        confirmationText,
                        action
                         );
                    return cc;
                }
                );

            return result;
        }

        /// <summary>
        /// The reset is wrapped as the confirmation action, so it runs only through the
        /// confirmation context, never when this row is built.
        /// </summary>
        public static IListItem ResetSettingsListItemWithConfirmation( string rowText, string confirmationText, IReset resetMe )
        {
            var result = ConfirmationSettingsListItem
                (
                rowText,
                confirmationText,
                () =>
                {
                    resetMe.Reset();
                }
                );

            return result;
        }

        /// <summary>
        /// Returns a plain text row with a fixed contact line and no action attached.
        /// </summary>
        public static IListItem AndroidContactRow()
        {
            IListItem row = new TextSettingsListItem( "Contact us at support@contact.example", TextSettingsListItemType.Plain );
            return row;
        }

        public static IListItem TabletKeyboardSettingsListItem( Settings settings )
        {
            // The list index is cast straight to KeyboardWidth, so these labels must follow that
            // enum's numeric order, with Large as 0.
            var choices = new List<string>()
                             {
                                 "Large", "Medium", "Small"
                             };

            var model = new ListPickModel(
                                          () => (int) settings.PortraitKeyboardType,
                                          (int s) => { settings.PortraitKeyboardType = (Keyboard.KeyboardWidth) s; },
                                          "Portrait Keyboard",
                                          choices
                                          );

            var row = new KeyValueSettingsListItem( model );

            return row;
        }

        public static IListItem TabBarSettingsListItem( Settings settings )
        {
            var choices = new List<string>()
                             {
                                 "Icons and Text", "Icons only"
                             };

            var model = new ListPickModel(
                                          () => (int) settings.TabBarTabType,
                                          (int s) => { settings.UpdateTabBarTabType( (TabBarTabType) s ); },
                                          "Tab Bar",
                                          choices
                                          );

            var row = new KeyValueSettingsListItem( model );

            return row;
        }

        public static TextSettingsListItem SectionTitleRow( string text )
        {
            // Section titles are text rows of the SectionTitle type, with no value and no action.
            var result = new TextSettingsListItem( text, TextSettingsListItemType.SectionTitle );
            return result;
        }

        /// <summary>
        /// Makes a section title for the calculator, "Calculator".
        /// </summary>
        public static IListItem CalculatorSectionTitleRow()
        {
            var result = SectionTitleRow( "Calculator" );
            return result;
        }

        public static IListItem AdministrativeTitleRow( IListItemCaching cache )
        {
            // The title row is requested under a fixed key, with its factory passed as a function,
            // so building it is left to the cache.
            var result = cache.GetOrCreateListItem( "Administrative title", () =>
            {
                return SectionTitleRow( "Contact or Purchase" );
            } );

            return result;
        }

        /// <summary>
        /// A row that will show true or false for whether trailing zeroes should be shown.
        /// </summary>
        public static IListItem TrailingZeroesRow( Settings settings )
        {
            var listRow = new BooleanSettingsListItem(
                () => settings.TrailingZeroes,
                ( bool s ) => { settings.TrailingZeroes = s; },
                "Trailing Zeroes"
                );

            return listRow;
        }

        /// <summary>
        /// A row that will show the options for the number of digits of precision.
        /// </summary>
        public static IListItem DisplayDigitsRow( Settings settings )
        {
            // This overload takes the numbers 0 and 15 in place of a list of labels.
            var model = new ListPickModel(
                () => settings.DisplayDigits,
                ( int i ) => { settings.DisplayDigits = i; },
                "Display Decimal Places",
                0,
                15
                );



            var settingsRow = new KeyValueSettingsListItem( model );

            return settingsRow;
        }

        /// <summary>
        /// A row that shows the options for whether or not to show commas in numbers.
        /// </summary>
        public static IListItem CommasRow( Settings settings )
        {
            var listRow = new BooleanSettingsListItem(
                () => settings.CommasInNumbers,
                ( bool s ) => { settings.CommasInNumbers = s; },
                "Commas in Numbers"
                );

            return listRow;
        }

        public static IListItem OutputFormRow( Settings settings )
        {
            var list = OutputFormAdditions.DisplayStringList();

            var model = new ListPickModel(
                () => NumericalOutputForms.FromNumericalOutputForm( settings.DefaultOutputForm ),
                ( int i ) => { settings.DefaultOutputForm = NumericalOutputForms.FromInt( i ); },
                "Output Form",
                list
                );

            var row = new KeyValueSettingsListItem( model );
            return row;
        }

        public static IListItem AnglesRow( Settings settings )
        {
            // Enum.GetNames orders names by underlying value, so index i matches the AngleMode
            // with value i only when the values run 0, 1, 2 and so on without gaps.
            var values = Enum.GetNames( typeof( AngleMode ) ).ToList();
            var model = new ListPickModel(
                () => (int) settings.AngleMode,
                (int s) => { settings.AngleMode = (AngleMode) s; },
                "Angles",
                values);

            var valueRow = new KeyValueSettingsListItem(model);

            return valueRow;
        }

        public static IListItem DecimalDigitsRow( Settings settings )
        {
            // Uses the same 0 and 15 form as DisplayDigitsRow, bound to
            // MaxDigitsForDecimalNotation.
            var model = new ListPickModel(
                () => settings.MaxDigitsForDecimalNotation,
                ( int i ) => { settings.MaxDigitsForDecimalNotation = i; },
                "Max Digits for Decimal Notation",
                0,
                15
                );

            var settingsRow = new KeyValueSettingsListItem( model );

            return settingsRow;
        }

        public static IListItem ProgrammableKeysSettingsListItem( Settings settings )
        {
            var result = new BooleanSettingsListItem(
                () => settings.ProgrammableKeysEnabled,
                ( bool b ) => { settings.ProgrammableKeysEnabled = b; },
                "Programmable Keys"
                );

            return result;
        }

        public static IListItem DeveloperRow()
        {
            // The lambda creates a new DeveloperOptionsContext on each call.
            var valueRow = new PushContextSettingsListItem( "Developer Options", () => new DeveloperOptionsContext() );
            
            return valueRow;
        }


        public static IListItem PaidVersionTitleRow()
        {
            var result = SettingsListItemFactory.SectionTitleRow( "Pro Upgrade" );
            return result;
        }

        public static IListItem PaidVersionRow()
        {
            // The purchase screen receives the same label that the row shows.
            var row = new PushContextSettingsListItem( "Paid Version", () => new PurchaseScreenContext("Paid Version" ) );

            return row;
        }

        public static List<IListItem> GetCalculatorRowsForModel( IListItemCaching cache )
        {
            // This platform flag decides whether the tab bar row is built at all.
            var showTabBar = OperatingSystem.WantsTabBarSettingsListItem;

            // Settings.S is read once here and captured by every row lambda, so rows built now
            // stay bound to that instance.
            Settings settings = Settings.S;

            // Each row is requested under its own string key, with its factory passed as a
            // function so the cache decides whether to run it.
            var titleRow = cache.GetOrCreateListItem( "Calculator title", CalculatorSectionTitleRow );

            var anglesRow = cache.GetOrCreateListItem( "Calculator angles", () => SettingsListItemFactory.AnglesRow( settings ) );

            var trailingZeroesRow = cache.GetOrCreateListItem( "Trailing zeroes", () => SettingsListItemFactory.TrailingZeroesRow( settings ) );

            var displayRow = cache.GetOrCreateListItem( "Display digits", () => SettingsListItemFactory.DisplayDigitsRow( settings ) );

            var decimalRow = cache.GetOrCreateListItem( "Max digits for decimal notation", () => SettingsListItemFactory.DecimalDigitsRow( settings ) );

            var commasRow = cache.GetOrCreateListItem( "Commas in numbers", () => SettingsListItemFactory.CommasRow( settings ) );

            // This flag from SettingsContext decides whether the portrait keyboard row is built.
            var enablePortrait = SettingsContext.AllowsSettingOfPortraitKeyboard;

            var outputFormRow = cache.GetOrCreateListItem( "Output form", () => SettingsListItemFactory.OutputFormRow( settings ) );

            // The keyboard and tab bar rows skip the cache. They are built fresh on every call, or
            // left null when their flag is false.
            var tabletKeyboardRow = enablePortrait ? SettingsListItemFactory.TabletKeyboardSettingsListItem( settings ) : null;
            
            var programmableKeysRow = cache.GetOrCreateListItem( "Programmable Keys", () => SettingsListItemFactory.ProgrammableKeysSettingsListItem( settings ) );

            var tabBar = showTabBar ? SettingsListItemFactory.TabBarSettingsListItem( settings ) : null;
            
            // The list always has ten slots in this order. Slots whose flag was false hold null
            // rather than being dropped.
            var result =
                new List<IListItem>()
                    {
                        titleRow
                        , anglesRow
                        , trailingZeroesRow
                        , displayRow
                        , decimalRow
                        , commasRow
                        , outputFormRow
                        , tabletKeyboardRow
                        , programmableKeysRow
                        , tabBar
                    };

            return result;
        }

    }
}
