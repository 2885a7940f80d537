/*
 * Declares the CE805M data pages for current values, end-of-day and end-of-month totals, network
 * parameters and the load profile. Each page is registered under a library key and shown as a
 * table at its tree path. Every constructor hands its base four things: its node key, a page model
 * from the factory for the device version, a reading strategy and the shared observable value.
 * End-of-day and end-of-month wrap PhysTypeTagsCombination with the CE805M shift decorators, and
 * the other pages use it unwrapped.
 */
using Oblatia.AdminTools.Libs.CE805M.Ports.Services;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonPages.Data.Reading;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Datas;

[AtLibraryKey("AT_LIB_NODE_CURRENT_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_CURRENT", TreeNodesType.Table)]
public class Current : USPDMeasurementDataPageBase
{
	/// <summary>
	/// The factory call runs before the base constructor, so the page model is built from the same
	/// observableValue and runtime that the page receives.
	/// </summary>
	public Current(DeviceVersion version, ObservableValue observableValue, Runtime runtime) : base(
			"AT_LIB_NODE_CURRENT",
			GetMeasurementDataPageFactory(version).CreateCurrent(observableValue, runtime),
			ReadingStrategies.PhysTypeTagsCombination,
			observableValue)
	{ }
}

[AtLibraryKey("AT_LIB_NODE_END_OF_DAY_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_DAY", TreeNodesType.Table)]
public class EndOfDay : USPDMeasurementDataPageBase
{
	public EndOfDay(DeviceVersion version, ObservableValue observableValue, Runtime runtime) : base(
		"AT_LIB_NODE_END_OF_DAY",
		GetMeasurementDataPageFactory(version).CreateEndOfDay(observableValue, runtime),
		DecoratorStrategyCE805M.Decorated_CE805M_EndOfDayShift(ReadingStrategies.PhysTypeTagsCombination),
		observableValue)
	{ }
}

[AtLibraryKey("AT_LIB_NODE_END_OF_MONTH_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTEGRAL/AT_LIB_NODE_END_OF_MONTH", TreeNodesType.Table)]
public class EndOfMonth : USPDMeasurementDataPageBase
{
	public EndOfMonth(DeviceVersion version, ObservableValue observableValue, Runtime runtime) : base(
		"AT_LIB_NODE_END_OF_MONTH",
		GetMeasurementDataPageFactory(version).CreateEndOfMonth(observableValue, runtime),
		DecoratorStrategyCE805M.Decorated_CE805M_EndOfMonthShift(ReadingStrategies.PhysTypeTagsCombination),
		observableValue)
	{ }
}

[AtLibraryKey("AT_LIB_NODE_PARAMETERS")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INSTANT_GROUP/AT_LIB_NODE_PARAMETERS", TreeNodesType.Table)]
public class Parameters : USPDMeasurementDataPageBase
{
	public Parameters(DeviceVersion version, ObservableValue observableValue, Runtime runtime) : base(
			"AT_LIB_NODE_PARAMETERS",
			GetMeasurementDataPageFactory(version).CreateNetworkParameters(observableValue, runtime),
			ReadingStrategies.PhysTypeTagsCombination,
			observableValue)
	{ }
}

[AtLibraryKey("AT_LIB_NODE_PROFILE_PAGE")]
[AtNode("AT_LIB_NODE_DATA/AT_LIB_NODE_DATA_INTERVAL/AT_LIB_NODE_PROFILE", TreeNodesType.Table)]
public class LoadProfile : USPDMeasurementDataPageBase
{
	public LoadProfile(DeviceVersion version, ObservableValue observableValue, Runtime runtime) : base(
		"AT_LIB_NODE_PROFILE",
		GetMeasurementDataPageFactory(version).CreateProfile(observableValue, runtime),
		ReadingStrategies.PhysTypeTagsCombination,
		observableValue)
	{ }
}
