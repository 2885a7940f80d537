/*
 * Event categories selectable for collection, ending with Other. Values are implicit, so each
 * equals its position counted from zero, and inserting a member shifts every later value.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum CollectedEventsListEnum
{
    ParamChangeDataDeletion,
    Power,
    CurrentRelatedEvents,
    ElectronicSealActivation,
    TimeChange,
    TimeCorrection,
    VoltageRelatedEvents,
    RelayControl,
    MagneticFieldExposure,
    NetworkQualityParameters,
    CommunicationModuleStatus,
    SelfTest,
    CommunicationEvents,
    AccessControl,
    TangentExceeded,
    DiscreteIOStates,
    TangentExceededThresholdIntegrationInterval2,
    PowerMonitoring,
    RtcBatteryStatus,
    LoadRelayBlockerMonitoring,
    TemperatureMonitoring,
    Other
}
