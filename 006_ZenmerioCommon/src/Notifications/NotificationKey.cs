/*
 * Gives notifications a comparable name type and holds the app's fixed set of names. Conversions
 * run both ways between string and key, with null mapping to null in each direction, so callers
 * may pass a string where a key is expected. Equality and hashing both read only Name.
 * NotificationCenter matches registrations with object.Equals, so it treats a key built from
 * "SettingsChanged" and the static SettingsChanged field as the same key. Name is assigned only in
 * the constructor, so a key's hash stays stable while it sits in a collection.
 */
using System;

namespace Zenmerio.Common.Notifications
{
	/// <summary>
	/// The name a notification is posted and observed under. Keys compare by name, and a plain
	/// string serves as a key too.
	/// </summary>
	public sealed class NotificationKey : IEquatable<NotificationKey>
	{
		/// <summary>
		/// The setter is private and only the constructor assigns it, so a key's equality and hash
		/// never change after creation. It may be null, since nothing checks it.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Accepts any string, null and empty included. Each call makes a new object, but because
		/// equality goes by Name, two keys made from the same text are interchangeable.
		/// </summary>
		public NotificationKey(string name)
		{
			Name = name;
		}

		/// <summary>
		/// A null string yields a null key, not a key whose Name is null. NotificationCenter's
		/// object.Equals then matches that null key only against other null keys.
		/// </summary>
		public static implicit operator NotificationKey(string name)
		{
			return name == null ? null : new NotificationKey(name);
		}

		/// <summary>
		/// The reverse conversion: a null key gives a null string instead of throwing.
		/// </summary>
		public static implicit operator string(NotificationKey key)
		{
			return key?.Name;
		}

		/// <summary>
		/// Compares Name with string ==, which is ordinal and case-sensitive, so "AppCrashed" and
		/// "appcrashed" differ. Two keys whose Names are both null are equal, and a null argument
		/// is never equal.
		/// </summary>
		public bool Equals(NotificationKey other)
		{
			return other != null && other.Name == Name;
		}

		/// <summary>
		/// Anything that is not a NotificationKey, a plain string included, becomes null through as
		/// and so compares false. For example, object.Equals(key, "AppCrashed") is false even
		/// though the implicit conversion exists.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as NotificationKey);
		}

		/// <summary>
		/// Hashes Name alone so that it agrees with Equals. A null Name hashes to 0, the same as
		/// every other key with a null Name.
		/// </summary>
		public override int GetHashCode()
		{
			return Name?.GetHashCode() ?? 0;
		}

		/// <summary>
		/// Returns Name unchanged, so the result is null for a key built with a null name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		#region Keys

		/// <summary>
		/// Each field below is created once during static initialization, with a name that repeats
		/// its field name. Because keys compare by name, two fields given the same text would act
		/// as one key and share observers. Names that differ by a letter or a word are separate
		/// keys and reach different observers, for example GraphSettingChanged and
		/// GraphSettingsChanged, or PopToBookmark and PopToBookmarkRequest.
		/// </summary>
		public static readonly NotificationKey AppCrashed = new NotificationKey("AppCrashed");
		public static readonly NotificationKey ApplicationProcessResumed = new NotificationKey("ApplicationProcessResumed");
		public static readonly NotificationKey ButtonTypeChanged = new NotificationKey("ButtonTypeChanged");
		public static readonly NotificationKey CacheReloadKey = new NotificationKey("CacheReloadKey");
		public static readonly NotificationKey CalculationStarting = new NotificationKey("CalculationStarting");
		public static readonly NotificationKey CalculatorKeyboardDisappeared = new NotificationKey("CalculatorKeyboardDisappeared");
		public static readonly NotificationKey CalculatorSettingsChanged = new NotificationKey("CalculatorSettingsChanged");
		public static readonly NotificationKey ClearExpressionInput = new NotificationKey("ClearExpressionInput");
		public static readonly NotificationKey CloseUnitConverter = new NotificationKey("CloseUnitConverter");
		public static readonly NotificationKey ConverterSettingsChanged = new NotificationKey("ConverterSettingsChanged");
		public static readonly NotificationKey CreateAd = new NotificationKey("CreateAd");
		public static readonly NotificationKey CurrentExpressionChanged = new NotificationKey("CurrentExpressionChanged");
		public static readonly NotificationKey CurrentScreenChanged = new NotificationKey("CurrentScreenChanged");
		public static readonly NotificationKey DebugTextLogged = new NotificationKey("DebugTextLogged");
		public static readonly NotificationKey DestroyAd = new NotificationKey("DestroyAd");
		public static readonly NotificationKey DidChangeTableSettings = new NotificationKey("DidChangeTableSettings");
		public static readonly NotificationKey DidPopConstantContext = new NotificationKey("DidPopConstantContext");
		public static readonly NotificationKey DidPopEquationContext = new NotificationKey("DidPopEquationContext");
		public static readonly NotificationKey DidUpdateAvailableFiles = new NotificationKey("DidUpdateAvailableFiles");
		public static readonly NotificationKey EquationsTabModeChanged = new NotificationKey("EquationsTabModeChanged");
		public static readonly NotificationKey FontSizesChanged = new NotificationKey("FontSizesChanged");
		public static readonly NotificationKey GenericPropertyUpdate = new NotificationKey("GenericPropertyUpdate");
		public static readonly NotificationKey GestureTapped = new NotificationKey("GestureTapped");
		public static readonly NotificationKey GlobalStoreLoadCompleted = new NotificationKey("GlobalStoreLoadCompleted");
		public static readonly NotificationKey GraphCalcLoaded = new NotificationKey("GraphCalcLoaded");
		public static readonly NotificationKey GraphImageDidMakeBitmap = new NotificationKey("GraphImageDidMakeBitmap");
		public static readonly NotificationKey GraphSettingChanged = new NotificationKey("GraphSettingChanged");
		public static readonly NotificationKey GraphSettingsChanged = new NotificationKey("GraphSettingsChanged");
		public static readonly NotificationKey InternetConnectionUpdated = new NotificationKey("InternetConnectionUpdated");
		public static readonly NotificationKey KeyboardTypeChanged = new NotificationKey("KeyboardTypeChanged");
		public static readonly NotificationKey LoadedFromDiskAndAppSettings = new NotificationKey("LoadedFromDiskAndAppSettings");
		public static readonly NotificationKey MainScreenContextPopKey = new NotificationKey("MainScreenContextPopKey");
		public static readonly NotificationKey MathrefConnectionClosed = new NotificationKey("MathrefConnectionClosed");
		public static readonly NotificationKey MathrefPackageRefreshed = new NotificationKey("MathrefPackageRefreshed");
		public static readonly NotificationKey MatrixButtonAdded = new NotificationKey("MatrixButtonAdded");
		/// <summary>
		/// The name keeps the NK letters exactly as the field has them, and observers must use this
		/// exact text, because the comparison is case-sensitive and ordinal.
		/// </summary>
		public static readonly NotificationKey NKEditCursorLocationDidChange = new NotificationKey("NKEditCursorLocationDidChange");
		public static readonly NotificationKey NavigationActionPop = new NotificationKey("NavigationActionPop");
		public static readonly NotificationKey NumberOfUserEquationsChanged = new NotificationKey("NumberOfUserEquationsChanged");
		public static readonly NotificationKey PerformProUpgrade = new NotificationKey("PerformProUpgrade");
		public static readonly NotificationKey PopScreenRequest = new NotificationKey("PopScreenRequest");
		public static readonly NotificationKey PopToBookmark = new NotificationKey("PopToBookmark");
		public static readonly NotificationKey PopToBookmarkRequest = new NotificationKey("PopToBookmarkRequest");
		public static readonly NotificationKey PurchaseProRequest = new NotificationKey("PurchaseProRequest");
		public static readonly NotificationKey PurchaseRequest = new NotificationKey("PurchaseRequest");
		public static readonly NotificationKey PushScreenRequest = new NotificationKey("PushScreenRequest");
		public static readonly NotificationKey ReferenceDownloadStateChanged = new NotificationKey("ReferenceDownloadStateChanged");
		public static readonly NotificationKey ReferencePackageChanged = new NotificationKey("ReferencePackageChanged");
		public static readonly NotificationKey ReferenceUnzip = new NotificationKey("ReferenceUnzip");
		public static readonly NotificationKey RefreshDownloadableReferences = new NotificationKey("RefreshDownloadableReferences");
		public static readonly NotificationKey RefreshedDownloadedReferences = new NotificationKey("RefreshedDownloadedReferences");
		public static readonly NotificationKey RemoveAds = new NotificationKey("RemoveAds");
		public static readonly NotificationKey RequestDebugKeypress = new NotificationKey("RequestDebugKeypress");
		public static readonly NotificationKey RestoreAds = new NotificationKey("RestoreAds");
		public static readonly NotificationKey ScreenSizeChanged = new NotificationKey("ScreenSizeChanged");
		public static readonly NotificationKey SettingsChanged = new NotificationKey("SettingsChanged");
		public static readonly NotificationKey SettingsKeyboardType = new NotificationKey("SettingsKeyboardType");
		public static readonly NotificationKey SettingsWereReset = new NotificationKey("SettingsWereReset");
		public static readonly NotificationKey StatisticsDidChangePlotType = new NotificationKey("StatisticsDidChangePlotType");
		public static readonly NotificationKey StatsComputed = new NotificationKey("StatsComputed");
		public static readonly NotificationKey StatsTypeSettingsDidChange = new NotificationKey("StatsTypeSettingsDidChange");
		public static readonly NotificationKey StoreOpened = new NotificationKey("StoreOpened");
		public static readonly NotificationKey TabBarTabDisplayChanged = new NotificationKey("TabBarTabDisplayChanged");
		public static readonly NotificationKey TabTitleSizeChanged = new NotificationKey("TabTitleSizeChanged");
		public static readonly NotificationKey TablesLoadedFromFile = new NotificationKey("TablesLoadedFromFile");
		public static readonly NotificationKey UnitConversionTypeChanged = new NotificationKey("UnitConversionTypeChanged");
		public static readonly NotificationKey UnitConverterModelDidRestart = new NotificationKey("UnitConverterModelDidRestart");
		public static readonly NotificationKey UpdateBackgroundColor = new NotificationKey("UpdateBackgroundColor");
		public static readonly NotificationKey UpdateTitleBarRequest = new NotificationKey("UpdateTitleBarRequest");
		public static readonly NotificationKey UpgradeIsComplete = new NotificationKey("UpgradeIsComplete");
		public static readonly NotificationKey UpgradePurchased = new NotificationKey("UpgradePurchased");
		public static readonly NotificationKey UpgradeWasReverted = new NotificationKey("UpgradeWasReverted");
		public static readonly NotificationKey VariableValuesChanged = new NotificationKey("VariableValuesChanged");
		public static readonly NotificationKey ViewControllerFinishedLoadingInitialView = new NotificationKey("ViewControllerFinishedLoadingInitialView");
		public static readonly NotificationKey WindowContextLoaded = new NotificationKey("WindowContextLoaded");
		/// <summary>
		/// Posts and observers only need to agree on the name. Passing this field or the string
		/// "WindowModelSavedAs" gives the same match in NotificationCenter.
		/// </summary>
		public static readonly NotificationKey WindowModelSavedAs = new NotificationKey("WindowModelSavedAs");

		#endregion
	}
}
