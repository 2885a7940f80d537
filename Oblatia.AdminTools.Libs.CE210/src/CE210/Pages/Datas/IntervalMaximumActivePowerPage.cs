/*
 * Binds the shared CEDlmsMeterCommon data pages to the CE210 library by subclassing each base page
 * with no logic of its own. Each class carries an AtLibraryKey string, an AtNode path with a
 * TreeNodesType.DataMacDataGroup node type, and sometimes AtDeviceVersion attributes; the base
 * class does the reading. Pages built on the named bases pass Main.StringLocalizer, so their
 * strings use the culture that MainFs.LanguageSet sets. Pages built on DataPageBase pass a name, a
 * config from Configs.PageData and a reading strategy instead. LoadProfile alone takes constructor
 * parameters, including a Parameter selected by its AtLibraryKey.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CE210.Pages.Datas;
using Oblatia.AdminTools.DataModel;
using static Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Measurements;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;

#pragma warning disable IDE0130
namespace Oblatia.AdminTools.Libs.CE210.Pages.Datas;
#pragma warning restore IDE0130

/// <summary>
/// Listing both version symbols makes the page available for either protocol version.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_INTERVAL_MAXIMUM_ACTIVE_POWER_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_INTERVAL_MAXIMUM_ACTIVE_POWER_NODE", TreeNodesType.DataMacDataGroup)]
public class IntervalMaximumActivePowerPage() : IntervalMaximumActivePowerPageBase(Main.StringLocalizer);

/// <summary>
/// Only the CE210 localizer is forwarded; what the page reads and how it lays that out come from
/// MonthlyLoadPageBase.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_MONTHLY_LOAD_PARAMETERS", TreeNodesType.DataMacDataGroup)]
public class MonthlyLoad() : MonthlyLoadPageBase(Main.StringLocalizer);

/// <summary>
/// Unlike the other localizer-only pages, this one passes a second argument, 4, to its base
/// constructor, so changing it changes what SpecificEnergyPageBase receives.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_CURRENT_SPECIFIC_ENERGY_NODE", TreeNodesType.DataMacDataGroup)]
public class SpecificEnergy() : SpecificEnergyPageBase(Main.StringLocalizer, 4);

/// <summary>
/// The class body is empty, so all of this page's behaviour comes from PowerConsumptionPageBase
/// with the CE210 localizer.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_POWER_CONSUMPTION_NODE", TreeNodesType.DataMacDataGroup)]
public class PowerConsumption() : PowerConsumptionPageBase(Main.StringLocalizer);

/// <summary>
/// The library key and node path are long literal strings; the node path shares the
/// AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER prefix with the other pages in this group, and editing
/// either string changes how the page is identified and placed.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_LIB_NODE_DATA_OTHER_ENERGY_SINCE_THE_BEGINNING_OF_THE_CURRENT_PROFILE_AVERAGING_INTERVAL_NODE", TreeNodesType.DataMacDataGroup)]
public class EnergySinceCurrentProfile() : EnergySinceCurrentProfilePageBase(Main.StringLocalizer);

/// <summary>
/// The base type is on a continuation line, but this page, like the others, forwards only
/// Main.StringLocalizer.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_AVERAGE_ACTIVE_POWER_CONSUMPTION_DURING_THE_POWER_MONITORING_INTERVAL_NODE", TreeNodesType.DataMacDataGroup)]
public class AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPage()
	: AverageActivePowerConsumptionDuringThePowerMonitoringIntervalPageBase(Main.StringLocalizer);

/// <summary>
/// The AtDeviceVersion attributes name both Consts version symbols, as on the other localizer-only
/// pages.
/// </summary>
[AtDeviceVersion(Consts.Symbols.Versions.SPODESv2), AtDeviceVersion(Consts.Symbols.Versions.SPODESv4)]
[AtLibraryKey("AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_OTHER/AT_CURRENT_MONTH_MAXIMUM_ACTIVE_IMPORT_POWER_NODE", TreeNodesType.DataMacDataGroup)]
public class CurrentMonthMaximumActiveImportPowerPage() : CurrentMonthMaximumActiveImportPowerPageBase(Main.StringLocalizer);

/// <summary>
/// Pages without a version attribute are not limited to the listed protocol versions.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE"), AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_CURRENT", TreeNodesType.DataMacDataGroup)]
public class Current() : DataPageBase("CURRENT", Configs.PageData.Current, ReadingStrategies.WithTariff);

/// <summary>
/// The same string, AT_LIB_NODE_PARAMETERS, is used for the library key, the last node segment and
/// the page name given to DataPageBase. The node path puts this page under
/// AT_LIB_NODE_DATA_INSTANT_GROUP rather than the integral group, and it uses
/// ReadingStrategies.Parameters rather than a tariff or end-of-period strategy.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_PARAMETERS"), AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.DataMacDataGroup)]
public class Parameters() : DataPageBase("AT_LIB_NODE_PARAMETERS", Configs.PageData.Parameters, ReadingStrategies.Parameters);

/// <summary>
/// After reading, the strategy shifts the day back one, so a value read at a day's start is shown
/// for the day before.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE"), AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", TreeNodesType.DataMacDataGroup)]
public class EndOfDay() : DataPageBase("END_OF_DAY", Configs.PageData.EndOfDay, ReadingStrategies.EndOfDay_ShiftDayToPreviousAfterReading);

/// <summary>
/// Likewise the month is shifted to the previous one after reading, matching values fixed at month
/// end.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE"), AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", TreeNodesType.DataMacDataGroup)]
public class EndOfMonth() : DataPageBase("END_OF_MONTH", Configs.PageData.EndOfMonth, ReadingStrategies.EndOfMonth_ShiftMonthToPreviousAfterReading);

/// <summary>
/// Unlike the other pages, this one takes its client, version and localizer by injection.
/// </summary>
[AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE"), AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.DataMacDataGroup)]
public class LoadProfile(
	ICoreClient client,
	DeviceVersion version,
	ICEStringLocalizer localizer,
	[AtLibraryKey("AT_PROFILE_CONFIGURATION")]
	Parameter loadProfileConfigParameter) : LoadProfileBase(client, version, localizer, Configs.PageData.Profile, loadProfileConfigParameter);
