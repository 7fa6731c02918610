
/*
 * Defines the setup strategies that Settings.New runs on a new instance. The table-based ones take
 * a factory, so the key-value table is only fetched when Setup runs. TableCache reads the same
 * "userSettings" table that Settings.Save writes.
 */
using Zenmerio.Common.UserData;
using Zenmerio.Common;
using Zenmerio.DataLayer.UserData;

namespace Zenmerio.Calculator.Core {

public abstract class SettingsSetupType {
    public abstract void Setup(Settings s);
}

public static class SettingsSetupTypes {

    public static SettingsSetupType None { get; } = new SpecificSettingsSetup.NoSetup();
    public static SettingsSetupType LoadFromTable(KeyValueTable table) {
        return new SpecificSettingsSetup.FromTable(() => table);
    }

    public static SettingsSetupType TableCache(TableCache cache, IGetStore loadStore, bool needToLoad) {
        return new SpecificSettingsSetup.FromTable(() => cache.GetKeyValueTable("userSettings",
           loadStore, needToLoad));
    }
    public static SettingsSetupType LoadFromEmptyTable { get; } = new SpecificSettingsSetup.LoadFromEmptyTableSetup();
    public static SettingsSetupType LoadButSayWeDidnt { get; } = new SpecificSettingsSetup.LoadButSayWeDidntLoad();
    public static SettingsSetupType LoadFromGlobalStore { get; } = new SpecificSettingsSetup.GlobalStoreSetup();

}
}
