/*
 * Task kinds shown to the user, with None for an absent task; TaskTypeMapper converts the driver's
 * task and profile types into these.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum TaskTypesListEnum
{
    None,
    CollectingValueEndOfTheMonth,
    CollectingValueEndOfTheDay,
    CollectingCurrentValuesCumulativeTotal,
    CollectingCommercialProfile,
    CollectionInstantaneousValuesNetworkParameters,
    CollectionTechnicalProfile,
    CollectingPowerMaxima,
    CollectingLogs,
    SynchronizationMetersTime,
    SelfTest,
    DailyCollection,
    ReadingStatesDiscreteIO
}
