/*
 * Keeps the calculator's app-wide settings in one lazily created instance, G, and loads and saves
 * them in the "GlobalSettings" key-value table. DoPerformOperation is the single path for both
 * directions. It handles the top-level scalar keys and the converter keys, records the stored app
 * version, nests the overflow, cat and recents settings when the operation is recursive, and reads
 * or writes the custom tab order. Loading is started by a LoadSynchronizer once the OS store is
 * ready. Version data from that load feeds IsFirstLaunchOfApp and IsFirstLaunchOfUpdate through
 * AppType.PreviousVersionName.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;



namespace Zenmerio.Calculator.Core
{
    public class GlobalCalculatorSettings : CommonSettings, Common.ILoadSynchTarget
    {
        #region Main-thread-only members
        /// <summary>
        /// The nested settings objects are created in their initializers, so they are never null
        /// when a recursive operation nests them.
        /// </summary>
        public OverflowSettings OverflowSettings { get; set; } = new OverflowSettings();
        
        public ConverterSettings ConverterSettings { get; set; } = new ConverterSettings();

        public TransformTheCatSettings LinearCatSettings { get; set; } = new TransformTheCatSettings();

        public TransformTheCatSettings AffineCatSettings { get; set; } = new TransformTheCatSettings();

        /// <summary>
        /// RecentsMenus is assigned before the synchronizer is built, because a load started by the
        /// synchronizer nests RecentsMenus. The synchronizer is kept only if it has not already
        /// notified this object by the time its constructor returns.
        /// </summary>
        public GlobalCalculatorSettings()
        {
            RecentsMenus = new CalculatorRecentsMenus();
            LoadSynchronizer loadSync = new LoadSynchronizer(this, true);
            if (!loadSync.HaveNotifiedTarget)
            {
                LoadSynchronizer = loadSync;
            }
        }

        internal CalculatorRecentsMenus RecentsMenus { get; set; }

        private static GlobalCalculatorSettings _G { get; set; } = null;
        /// <summary>
        /// Created on the first read and reused afterwards. There is no locking, which matches the
        /// main-thread-only region this sits in.
        /// </summary>
        public static GlobalCalculatorSettings G
        {
            get
            {
                if (_G == null)
                {
                    _G = new GlobalCalculatorSettings();
                }
                return(_G);
            }
        }

        #endregion

        #region Accessors, editors

        /// <summary>
        /// If this is false and this is the developer app type, it will not be showing any developer-only options.
        /// </summary>
        public bool DeveloperOptionsEnabled { get; set; }

        /// <summary>
        /// CustomTabOrder is loaded and saved under TabOrderKey. DefaultTabOrder is not part of
        /// DoPerformOperation.
        /// </summary>
        public List<string> DefaultTabOrder { get; set; }

        public List<string> CustomTabOrder { get; set; }

		public FunctionKeysBehavior FunctionKeysSingleTapBehavior { get; set; }
		#endregion

		#region Interpretation

		/// <summary>
		/// If this is false and this is the developer app type, it will not be showing any developer-only options.
		/// </summary>
		public bool DeveloperOptionsEnabledOrIsDeveloperBuild()
        {
            return(DeveloperOptionsEnabled);
        }

        /// <summary>
        /// Whether this is the first launch since the most recent update.
        /// </summary>
        public FuzzyBool IsFirstLaunchOfUpdate()
        {
            AppType appType = AppType.Current;
            string currentVersion = appType.GetVersionName();
            string previousVersion = appType.PreviousVersionName;
            FuzzyBool isFirstLaunchOfUpdate;
            if (string.IsNullOrWhiteSpace(previousVersion))
            {
                isFirstLaunchOfUpdate = FuzzyBool.Maybe;
            }
            else if (currentVersion == previousVersion)
            {
                isFirstLaunchOfUpdate = FuzzyBool.No;
            }
            else
            {
                isFirstLaunchOfUpdate = FuzzyBool.Yes;
            }
            return(isFirstLaunchOfUpdate);
        }
        #endregion

        /// <summary>
        /// Used on load as the fallback when no version is stored, which lets a fresh install be
        /// told apart from a value that has not been loaded yet.
        /// </summary>
        public const string NoPreviousVersion = "No previous version";
                
        public override void RecordLoadCompletion(DictionaryOperation op)
        {
            base.RecordLoadCompletion(op);
        }

        /// <summary>
        /// Unlike IsFirstLaunchOfUpdate, this one compares against the marker. Only the marker
        /// gives Yes, so an upgrade from a stored version gives No.
        /// </summary>
        public FuzzyBool IsFirstLaunchOfApp()
        {
            FuzzyBool result;
            string previousVersionName = AppType.Current.PreviousVersionName;
            if (previousVersionName == NoPreviousVersion)
            {
                WJOperatingSystem.Current.IsTest();
                result = FuzzyBool.Yes; // If this isn't a test, it will be invalid.
            }
            else if (string.IsNullOrEmpty(previousVersionName)) // Not yet set.
            {
                result = FuzzyBool.Maybe;
            }
            else
            {
                result = FuzzyBool.No;
            }
            return(result);
        }

        #region CatBitmaps
        /// <summary>
        /// true selects the affine settings and false the linear ones. Each is stored under its own
        /// nested key.
        /// </summary>
        public TransformTheCatSettings GetCatSettings(bool affine)
        {
            return(affine ? AffineCatSettings : LinearCatSettings);
        }
        #endregion


        public ICrashReportSettings CrashReportSettings { get; set; }

        public AutosaveSettings AutosaveSettings { get; set; }
        
        public TabBarTabType TabBarTabType { get; set; }

        public bool ButtonClickSoundEnabled { get; set; }

        #region Button type

        /// <summary>
        /// Posts TabBarTabDisplayChanged only when the type changes, with this object as both
        /// sender and payload.
        /// </summary>
        public void UpdateTabBarTabType(TabBarTabType tabBarTabType)
        {
            if(TabBarTabType != tabBarTabType)
            {
                TabBarTabType = tabBarTabType;
                WJNotificationCenter.DefaultCenter.Post(NotificationKey.TabBarTabDisplayChanged, this,this);
            }
        }
        #endregion

        #region FontSizeMode
        private int _FontSizeMode { get; set; }
        public int FontSizeMode
        {
            get
            {
                return(_FontSizeMode);
            }
            // Changes made before HaveLoaded is true are stored without posting FontSizesChanged.
            set
            {
                if(_FontSizeMode != value)
                {
                    _FontSizeMode = value;
                    if(HaveLoaded)
                    {
                        WJNotificationCenter.DefaultCenter.Post(NotificationKey.FontSizesChanged,this);
                    }
                }
            }
        }

        /// <summary>
        /// The integer mode is turned into a scale by CommonFonts.FontScaleForSetting.
        /// </summary>
        public override float GetFontScale()
        {
            return(CommonFonts.FontScaleForSetting(FontSizeMode));
        }

        #endregion

        /// <summary>
        /// These keys name the stored values in the settings table. Renaming one means a value
        /// saved under the old key will no longer be found.
        /// </summary>
        private const string TabBarTypeKey = "TabBarType";
        private const string FontSizeModeKey = "FontSizeMode";
        private const string AppVersionKey = "AppVersion";
        private const string OverflowKey = "Overflow";
        private const string TabOrderKey = "TabOrder";
        private const string LinearCatKey = "LinearCat";
        private const string AffineCatKey = "AffineCat";
        private const string MenusKey = "Menus";
        private const string FunctionKeysKey = "FunctionKeys";
        private const string KeyboardClicksKey = "KeyboardClicks";
        
        /// <summary>
        /// On Load, reads the stored version, falling back to NoPreviousVersion, and copies it into
        /// AppType.PreviousVersionName. On Save, writes the current version. Other operation types
        /// do nothing here.
        /// </summary>
        public void CheckAppVersion(DictionaryOperation op)
        {
            bool isTest = WJOperatingSystem.Current.IsTest();
            Common.Screen.MainScreen?.IsTest();
            IFlexibleDictionary table = op.Target;
            AppType appType = AppType.Current;
            switch (op.OperationType)
            {
                case FlexibleDictionaryOperationType.Load:
                {
                    string previousVersion = table.StringForKey(AppVersionKey, NoPreviousVersion);
                    string thisVersion = appType.GetVersionName();
                    // When the versions differ, a non-recursive save runs after a 5000 ms delay.
                    // That save passes back through this method's Save branch, stores the current
                    // version, and then flushes the local cache. As a result the next launch sees
                    // matching versions.
                    if (previousVersion != thisVersion)
                    {
                        Task.Delay(5000).ContinueWith((task) =>
                        {
                            SaveToTable(table, false);
                            TableCache.Global.SaveLocal();
                        });
                    }
                    if (appType == null)
                    {
                        if (!isTest)
                        {
                            throw new BreakingException("Need to set the app type!");
                        }
                    }
                    else
                    {
                        appType.PreviousVersionName = previousVersion;
                    }
                }
                    break;
                case FlexibleDictionaryOperationType.Save:
                    {
                        string thisVersion = AppType.Current.GetVersionName();
                        table.SetString(AppVersionKey, thisVersion);
                    }
                    break;
            }

        }

        /// <see cref="LocalStore.DoPerformOperation" />
        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            TabBarTabType = (TabBarTabType)op.PerformInt((int)TabBarTabType,TabBarTypeKey,(int)SettingsDefaults.GetDefaultTabBarType());
            FontSizeMode = op.PerformInt(FontSizeMode, FontSizeModeKey,0);
            FunctionKeysSingleTapBehavior = (FunctionKeysBehavior)op.PerformInt((int)FunctionKeysSingleTapBehavior, FunctionKeysKey, 0);
            ButtonClickSoundEnabled = op.PerformBool(ButtonClickSoundEnabled, KeyboardClicksKey, false);
            // Passes this same operation along, so the converter keys share this table rather than
            // a nested one.
            ConverterSettings.PerformOperation(op, recursive);

            CheckAppVersion(op);
            if (recursive)
            {
                op.PerformNested(OverflowKey, OverflowSettings, recursive);
                op.PerformNested(LinearCatKey, LinearCatSettings, recursive);
                op.PerformNested(AffineCatKey, AffineCatSettings, recursive);
                op.PerformNested(MenusKey, RecentsMenus, recursive);
            }

            // The current list, wrapped, is the value offered to the operation, and
            // standardDefault supplies a wrapped empty string as the fallback. Anything that is
            // not an ArrayAttribute, such as that string fallback, leaves CustomTabOrder null. An
            // array is turned into a list of its elements' payload strings.
            Func<GenericAttribute> standardDefault = () => { return(GenericAttributes.Wrap("")); };
            GenericAttribute defaultAttribute = GenericAttributes.Wrap(CustomTabOrder);
            ArrayAttribute arrayAttribute = op.PerformAttribute(defaultAttribute, TabOrderKey, standardDefault) as ArrayAttribute;
            CustomTabOrder = (arrayAttribute is ArrayAttribute)?(arrayAttribute.Payload?.Select((attr) => { return(attr.PayloadString()); }).ToList()):null;
        }

        /// <summary>
        /// Fetches the table from the global cache, keyed by name and by the current OS store.
        /// </summary>
        public KeyValueTable GetTable()
        {
            return(TableCache.Global.GetKeyValueTable("GlobalSettings",WJOperatingSystem.Current));
        }

        /// <summary>
        /// Performs a recursive load, so the nested settings are loaded too.
        /// </summary>
        public void LoadFromDB()
        {
            KeyValueTable table = GetTable();
            LoadFromTable(table, true);
        }

        /// <summary>
        /// Performs a recursive save into the cached table only. Writing it to local storage needs
        /// a separate TableCache.Global.SaveLocal call.
        /// </summary>
        public void SaveToTable()
        {
            KeyValueTable table = GetTable();
            SaveToTable(table, true);
        }

        #region ILoadSynchTarget

        public LoadSynchronizer LoadSynchronizer { get; set; }

        /// <summary>
        /// The OS store is the only store the synchronizer waits for before calling
        /// SynchronizerSaysReady.
        /// </summary>
        public IEnumerable<IGetStore> GetStoresNeededForLoad()
        {
            yield return(WJOperatingSystem.Current);
        }

        public void SynchronizerSaysReady()
        {
            LoadFromDB();
        }

        #endregion
    }
}
