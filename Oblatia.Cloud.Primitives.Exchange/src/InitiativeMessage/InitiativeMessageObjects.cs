/*
 * Bit flags naming which objects an initiative message carries; each primary member holds one
 * distinct bit from 0x01 up to 0x40000, so a selection is the bitwise OR of its members, and the
 * later members are second names for the same bits.
 */
using System;
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum InitiativeMessageObjects : int
{
    ObjectList = 0x01,
    EventSource = 0x02,
    ObjectLogicalName = 0x04,
    SerialNumber = 0x08,
    DeviceType = 0x10,
    Wai = 0x20,
    /// <summary>
    /// Each scaler-unit bit sits directly above its value bit, as with Wai 0x20 and WaiScalerUnit
    /// 0x40, so ObjectList plus both gives 0x01 | 0x20 | 0x40 = 0x61.
    /// </summary>
    WaiScalerUnit = 0x40,
    Wae = 0x80,
    WaeScalerUnit = 0x100,
    Wri = 0x200,
    WriScalerUnit = 0x400,
    Wre = 0x800,
    WreScalerUnit = 0x1000,
    OutputCurrentStatus = 0x2000,
    OutputFilter = 0x4000,
    EnergyEnterruptStart = 0x8000,
    EnergyEnterruptDuration = 0x10000,
    EnergyEnterruptEnd = 0x20000,
    LastLogEntryDetails = 0x40000,
    // names the driver and the objects page use for the same objects
    TransmissionObjectList = ObjectList,
    ObjectSecondJ = ObjectList,
    ObjectFourthJ = EventSource,
    DeviceLogicalName = ObjectLogicalName,
    WAI = Wai,
    WAIScaler = WaiScalerUnit,
    WAE = Wae,
    WAEScaler = WaeScalerUnit,
    WRI = Wri,
    WRIScaler = WriScalerUnit,
    WRE = Wre,
    WREScaler = WreScalerUnit,
    AlarmRegister = OutputCurrentStatus,
    ExitCurrentStatusFilter = OutputFilter,
    DateTimeLastEnergyInterruptLastMore10Hours = EnergyEnterruptStart,
    DurationLastEnergyInterruptLastMore10Hours = EnergyEnterruptDuration,
    PersistTransmitEndTimeLastInterruptionOver10Hours = EnergyEnterruptEnd,
    LastLogEventDetails = LastLogEntryDetails,
}
