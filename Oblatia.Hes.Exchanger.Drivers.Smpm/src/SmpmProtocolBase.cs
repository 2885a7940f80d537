/*
 * Converts packets to and from raw frames. Serialise writes any packet into a fresh 16-byte
 * buffer. UlDeserialise and DlDeserialise are the two decoders for device-to-server and
 * server-to-device frames. Each decoder first reads the payload id from the frame header in the
 * Dff83 layout, then casts it to the uplink or downlink id enum and switches on it to pick the
 * packet type. The matching packet class then decodes the whole buffer itself. The class holds no
 * state; the two decoders are static and can be called without an instance.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.CurrentEnergy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.Energy;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters.Common;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

public class SmpmProtocolBase
{
    /// <summary>
    /// The buffer is always 16 bytes, and the Serialise result is discarded, so a failed
    /// serialisation still returns the buffer.
    /// </summary>
    public byte[] Serialise<T>(T packet) where T : ISmpmPacket<T>
    {
        byte[] buffOut = new byte[16];
        // Because the buffer is passed by ref, the packet may replace the array. The method
        // returns whatever array buffOut refers to after the call, not necessarily the 16-byte one
        // created above.
        packet.Serialise(ref buffOut);  
        return buffOut;
    }
    
    /// <summary>
    /// Reads the payload id from the frame with the Dff83 layout, then hands the whole buffer to
    /// the matching uplink packet decoder.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsUlId> UlDeserialise(byte[] buf)
    {
        uint unPayloadId = 0;
        // Both decoders read the id with this same Dff83 setting, so uplink and downlink frames
        // are expected to share one header layout.
        var config = new SmpmDffConfig { type = SmpmDffType.SmpmDff83 };
        
        // The success flag is not checked; an unread id stays 0 and is handled by the switch.
        bool payloadDeserialize = SmpmCommonBase.SmpmDffDeserialize(buf, (uint)buf.Length, ref unPayloadId, in config);
            
        // Dummy, the full-journal ids and DummyLast throw; an id outside the listed cases falls
        // through and returns null.
        switch ((SmpmPacketsUlId)unPayloadId)
        {
            // Dummy is treated as proof that no usable id was found, so it raises an exception
            // rather than returning a packet.
            case SmpmPacketsUlId.Dummy:
                throw new Exception("Не удалось получить id из буфера");
            // Each decoder receives the full buffer and its length, not a slice after the header.
            // Each packet class reads the header again and checks its own size.
            case SmpmPacketsUlId.SmpmUl8bUnbAnswerId:
                return SmpmUl8bUnbAnswer.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl8bNotUnbAnswerId:
                return SmpmUl8bNotUnbAnswer.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bPowerSupplyParamId:
                return SmpmUl16bPowerSupplyParam.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bMeterConditionId:
                return SmpmUl16bMeterCondition.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bMeterInfoId:
                return SmpmUl16bMeterInfo.Deserialise(buf, (uint)buf.Length);
            // The energy, profile and current-energy ids below each map one-to-one onto their own
            // packet class.
            case SmpmPacketsUlId.SmpmUl16bDailyEnergyId:
                return SmpmUl16bDailyEnergy.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bMonthlyEnergyId:
                return SmpmUl16bMonthlyEnergy.Deserialise(buf, (uint)buf.Length); 
            case SmpmPacketsUlId.SmpmUl16bHourProfilesId:
                return SmpmUl16bHourProfiles.Deserialise(buf, (uint)buf.Length);       
            case SmpmPacketsUlId.SmpmUl16bCurrentEnergyAPlusId:
                return SmpmUl16bCurrentEnergyAPlus.Deserialise(buf, (uint)buf.Length);  
            case SmpmPacketsUlId.SmpmUl16bCurrentEnergyAMinusId:
                return SmpmUl16bCurrentEnergyAMinus.Deserialise(buf, (uint)buf.Length);  
            case SmpmPacketsUlId.SmpmUl16bCurrentEnergyRPlusId:
                return SmpmUl16bCurrentEnergyRPlus.Deserialise(buf, (uint)buf.Length);  
            case SmpmPacketsUlId.SmpmUl16bCurrentEnergyRMinusId:
                return SmpmUl16bCurrentEnergyRMinus.Deserialise(buf, (uint)buf.Length);  
            // Short-journal ids likewise map one-to-one; every journal kind has its own class.
            case SmpmPacketsUlId.SmpmUl16bShortJournalUId:
                return SmpmUl16bShortJournalU.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalIId:
                return SmpmUl16bShortJournalI.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalPowerOnOffId:
                return SmpmUl16bShortJournalPowerOnOff.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalDataCorrectionId:
                return SmpmUl16bShortJournalDataCorrection.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalExternalInfluenceId:
                return SmpmUl16bShortJournalExternalInfluence.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalCommunicationEventsId:
                return SmpmUl16bShortJournalCommunicationEvents.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalAccessControlId:
                return SmpmUl16bShortJournalAccessControl.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalSelfDiagnosisId:
                return SmpmUl16bShortJournalSelfDiagnosis.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalExceedTanId:
                return SmpmUl16bShortJournalExceedTan.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalQualityNetworkParametersId:
                return SmpmUl16bShortJournalQualityNetworkParameters.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bShortJournalTimeСorrectionId:
                return SmpmUl16bShortJournalTimeCorrection.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsUlId.SmpmUl16bHyperJournalId:
                return SmpmUl16bHyperJournal.Deserialise(buf, (uint)buf.Length);
            // Reading-parameter packets are further dispatched by the parameter number inside the
            // packet.
            case SmpmPacketsUlId.SmpmUl16bReadingParametersId:
                return SmpmUl16bReadingParametersBase.GetReadingParametersByParamNum(buf, (uint)buf.Length);
            // These full-journal ids have no decoder here. They fail with the same message as
            // Dummy, so callers cannot tell them apart from a missing id by the message alone.
            case SmpmPacketsUlId.SmpmUl16bFullJournalIId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalPowerOnOffId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalDataCorrectionId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalExternalInfluencesId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalCommunicationEventsId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalAccessControlId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalSelfDiagnosisId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalExceedTanId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalQualityNetworkId:
            case SmpmPacketsUlId.SmpmUl16bFullJournalTimeСorrectionId:
            case SmpmPacketsUlId.DummyLast:
                throw new Exception("Не удалось получить id из буфера");
        }
            
        // Reached only for ids that match no case above. Callers must check for null as well as
        // catching exceptions.
        return null;
    }
    /// <summary>
    /// Same dispatch for downlink frames, used to decode commands this driver builds; unknown ids
    /// return null.
    /// </summary>
    public static ISmpmPacket<SmpmPacketsDlId> DlDeserialise(byte[] buf)
    {
        // Mirrors the uplink decoder, but casts the id to the downlink enum and recognises only
        // the three command packets this driver builds.
        uint unPayloadId = 0;
        var config = new SmpmDffConfig { type = SmpmDffType.SmpmDff83 };

        // As in UlDeserialise, the bool result is not checked; the switch on the read id decides
        // the outcome.
        bool payloadDeserialize = SmpmCommonBase.SmpmDffDeserialize(in buf, (uint)buf.Length, ref unPayloadId, in config);

        switch ((SmpmPacketsDlId)unPayloadId)
        {
            // A Dummy downlink id throws, matching the uplink behaviour.
            case SmpmPacketsDlId.Dummy:
                throw new Exception("Не удалось получить id из буфера");
            case SmpmPacketsDlId.SmpmDl8bSetTimeId:
                return SmpmDl8bSetTime.Deserialise(buf, (uint)buf.Length);
            case SmpmPacketsDlId.SmpmDl8bSetLCRId:
                return SmpmDl8bSetLCR.Deserialise(buf, (uint)buf.Length);
            // GetData frames are decoded by the same class that CreateDataRequest uses to build
            // them.
            case SmpmPacketsDlId.SmpmDl16bGetDataId:
                return SmpmDl16bGetData.Deserialise(buf, (uint)buf.Length);
        }

        // Any other downlink id, including ones listed in the enum but not handled here, yields
        // null.
        return null;
    }
}
