using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.CurrentEnergy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.Energy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.PowerSupplyParams;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ShortJournals;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

/// <summary>
/// The packets of the device cores (ISmpmProtocol): the same frames as the exports above, built from
/// the CommonInterfaces packets. A request is the packets themselves, one after another; a reply is
/// read packet by packet from the start of the buffer, each packet knowing its own size.
/// </summary>
public partial class SmpmProtocol : ISmpmProtocol
{
    /// <summary>
    /// The GetData requests of a group go out back to back.
    /// </summary>
    public byte[] GenerateDlGroupRequestPacket(List<byte[]> bufs, CancellationToken ct = default)
    {
        // Null or empty is rejected here. Otherwise the packets are joined in list order with
        // nothing between them, so each one must carry its own size.
        if (bufs == null || bufs.Count == 0)
            throw new UnsupportedDataException("Пакеты для формирования запроса пусты, либо не существуют", true);
        return bufs.SelectMany(x => x).ToArray();
    }

    public byte[] GenerateDlGetDataPacket(DateTime dt, List<SmpmPacketInfo> packs, CancellationToken ct = default)
    {
        // GetData has five (CmdId, AddField) slots, so more than five packets are rejected along
        // with null or empty.
        if (packs == null || packs.Count == 0 || packs.Count > 5)
            throw new UnsupportedDataException("Пакеты для формирования запроса пусты, либо не существуют", true);
        // Slots beyond the supplied packets are filled from a default SmpmPacketInfo.
        // Convert.ToByte below throws OverflowException for a year before 2000 or after 2255.
        SmpmPacketInfo Pack(int i) => packs.ElementAtOrDefault(i) ?? new SmpmPacketInfo();
        // Year is stored as an offset from 2000, as in CreateDataRequest.
        var request = new SmpmDl16bGetData(Convert.ToByte(dt.Year - 2000), Convert.ToByte(dt.Month), Convert.ToByte(dt.Day), true,
            Pack(0).CmdId, Pack(0).AddField, Pack(1).CmdId, Pack(1).AddField, Pack(2).CmdId, Pack(2).AddField,
            Pack(3).CmdId, Pack(3).AddField, Pack(4).CmdId, Pack(4).AddField);
        // A failed serialise surfaces as UnsupportedDataException from Serialise, not as a short
        // buffer.
        return Serialise(request, SmpmCommonBase.DlSize);
    }

    /// <summary>
    /// Any nonzero relayOperation counts as true. A relayId outside 0..255 throws OverflowException
    /// from Convert.ToByte.
    /// </summary>
    public byte[] GenerateSetLCRPacket(int relayId, int relayOperation, CancellationToken ct = default) =>
        Serialise(new SmpmDl8bSetLCR(relayOperation != 0, Convert.ToByte(relayId)), SmpmCommonBase.DlShortSize);

    /// <summary>
    /// The clock is sent as whole seconds since 2020-01-01 with the zone offset 3, as in
    /// CreateSetTimeRequest.
    /// </summary>
    public byte[] GenerateSetTimePacket(DateTime dt, CancellationToken ct = default)
    {
        // This ignores dt.Kind, and the uint cast drops the fractional seconds: 2020-01-02
        // 00:00:30.7 gives 86430. The epoch instant itself is rejected as well as earlier times.
        var seconds = (dt - new DateTime(2020, 1, 1)).TotalSeconds;
        if (seconds <= 0)
            throw new UnsupportedDataException("Разница между датами отрицательная", true);
        return Serialise(new SmpmDl8bSetTime((uint)seconds, 3, false), SmpmCommonBase.DlTimeSize);
    }

    /// <summary>
    /// The buffer size comes from the packet itself, so one method serves any downlink packet.
    /// </summary>
    public byte[] GenerateSetWriteParametersPacket(ISmpmPacket<SmpmPacketsDlId> packet, CancellationToken ct = default) =>
        Serialise(packet, packet.GetPacketSize());

    /// <summary>
    /// Decodes the packet at the start of the buffer by its id; null for an id no packet answers to
    /// or a packet that does not decode.
    /// </summary>
    public ISmpmPacket<SmpmPacketsUlId>? DeserialiseUlPacket(byte[] buf, CancellationToken ct = default)
    {
        // A null buf throws NullReferenceException at buf.Length. A buffer that fails the DFF83
        // header decode gives null, not an exception.
        uint id = 0;
        if (!SmpmCommonBase.SmpmDffDeserialize(buf, buf.Length, ref id, new SmpmDffConfig { type = SmpmDffType.SmpmDff83 }))
            return null;
        // Each decoder is given the whole buffer length, not the size of one packet.
        var size = buf.Length;
        // An id not listed here yields null, the same result as a failed header decode.
        return (SmpmPacketsUlId)id switch
        {
            SmpmPacketsUlId.SmpmUl8bUnbAnswerId => SmpmUl8bUnbAnswer.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId => SmpmUl8bNotUnbAnswer.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId => SmpmUl16bPowerSupplyParam.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bMeterStateId => SmpmUl16bMeterState.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bMeterInfoId => SmpmUl16bMeterInfo.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bDailyEnergyId => SmpmUl16bDailyEnergy.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bMonthlyEnergyId => SmpmUl16bMonthlyEnergy.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bHourProfilesId => SmpmUl16bHourProfiles.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCurrentEnergyAPlusId => SmpmUl16bCurrentEnergyAPlus.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCurrentEnergyAMinusId => SmpmUl16bCurrentEnergyAMinus.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCurrentEnergyRPlusId => SmpmUl16bCurrentEnergyRPlus.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCurrentEnergyRMinusId => SmpmUl16bCurrentEnergyRMinus.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalUId => SmpmUl16bShortJournalU.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalIId => SmpmUl16bShortJournalI.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalPowerOnOffId => SmpmUl16bShortJournalPowerOnOff.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalDataCorrectionId => SmpmUl16bShortJournalDataCorrection.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalExternalInfluenceId => SmpmUl16bShortJournalExternalInfluence.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalCommunicationEventsId => SmpmUl16bShortJournalCommunicationEvents.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalAccessControlId => SmpmUl16bShortJournalAccessControl.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalSelfDiagnosisId => SmpmUl16bShortJournalSelfDiagnosis.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalExceedTanId => SmpmUl16bShortJournalExceedTan.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalQualityNetworkParametersId => SmpmUl16bShortJournalQualityNetworkParameters.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bShortJournalTimeСorrectionId => SmpmUl16bShortJournalTimeCorrection.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bHyperJournalId => SmpmUl16bHyperJournal.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bReadingParametersId => SmpmUl16bReadingParametersBase.GetReadingParametersByParamNum(buf, size),
            SmpmPacketsUlId.SmpmUl16bCE100TotalEnergyId => SmpmUl16bCE100TotalEnergy.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl8bCE100InstantPowerId => SmpmUl8bCE100InstantPower.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCE100PowerSupplyParams1PhaseId => SmpmUl16bCE100PowerSupplyParams1Phase.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCE100MeterInfoId => SmpmUl16bCE100MeterInfo.Deserialise(buf, size),
            SmpmPacketsUlId.SmpmUl16bCE100MeterVersionId => SmpmUl16bCE100MeterVersion.Deserialise(buf, size),
            _ => null
        };
    }

    /// <summary>
    /// The ref lets packet.Serialise replace the array, and whatever it leaves there is returned. A
    /// false result becomes UnsupportedDataException naming the packet.
    /// </summary>
    private static byte[] Serialise<T>(ISmpmPacket<T> packet, int size)
    {
        var buf = new byte[size];
        if (!packet.Serialise(ref buf))
            throw new UnsupportedDataException($"Сериализация прошла не успешно {packet}", true);
        return buf;
    }
}
