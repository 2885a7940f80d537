/*
 * Builds a read request for the concentrator's version data and turns the reply into a
 * DeviceVersionResponse holding a communication mode and a manufacturer. ParseResponse first lets
 * the base class detect a deny reply. It then resolves the manufacturer code and uses it to pick
 * the table for the mode nibble, because the two tables swap codes 2 and 3. The manufacturer must
 * therefore be known before the mode is mapped.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetDeviceVersionCommand : CcoCommand
    {
        public GetDeviceVersionCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = 10;
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            // A non-null result means the device refused the request, and it is returned in place
            // of a version response. The returned Fn is discarded.
            var denyResp = ComputeRespFnAndCheckDeny(response, out _);
            if (denyResp != null) return denyResp;

            var span = response.AsSpan();
            // Смещение 9+0: 1=Сетевой режим, 2=РЧ, 3=ВПЛС, 4=ВПЛС+ВРФ
            const int modeOffset = 9;
            DeviceManufacturer manufacturer = DeviceManufacturer.Unknown;
            const int manufacturerOffset = 9 + 30; // Manufacturer at offset 39 = modeOffset + 30
            // The manufacturer is optional: a frame shorter than 41 bytes keeps Unknown, which
            // later selects the default mode table.
            if (span.Length >= manufacturerOffset + 2)
            {
                var manufacturerCode = ProtocolHelpers.BcdToString(span.Slice(manufacturerOffset, 2), true, "", true);
                manufacturer = ParseManufacturer(manufacturerCode);
            }
            // Only the low four bits carry the mode; for example, a raw byte 0x23 gives mode 3.
            var rawMode = (byte)(span[modeOffset] & 0x0F);
            var communicationMode = ParseCommunicationMode(rawMode, manufacturer);

            return new DeviceVersionResponse
            {
                CommunicationMode = communicationMode,
                Manufacturer = manufacturer
            };
        }

        /// <summary>
        /// Maps the mode nibble through a manufacturer-specific table. For the "VT" code, 2 is RF
        /// and 3 is HPLC; for every other manufacturer, including Unknown, the two are swapped.
        /// Values 1 and 4 mean the same in both tables. Values outside 1..4, including 0, throw, so
        /// ParseResponse fails instead of returning a default mode.
        /// </summary>
        private static CommunicationMode ParseCommunicationMode(byte rawMode, DeviceManufacturer manufacturer)
        {
            switch (manufacturer)
            {
                case DeviceManufacturer.Vango:
                    return rawMode switch {
                        1 => CommunicationMode.NPLC_G3, 2 => CommunicationMode.RF,
                        3 => CommunicationMode.HPLC, 4 => CommunicationMode.HPLC_HRF,
                        _ => throw new ArgumentOutOfRangeException(nameof(rawMode), LocalizationHelper.Get(LocalizationHelper.ErrorCommunicationMode)) };
                default: // EastSoft and others (spec: 2=ВПЛС, 3=РЧ, per spec)
                    return rawMode switch {
                        1 => CommunicationMode.NPLC_G3, 2 => CommunicationMode.HPLC,
                        3 => CommunicationMode.RF, 4 => CommunicationMode.HPLC_HRF,
                        _ => throw new ArgumentOutOfRangeException(nameof(rawMode), LocalizationHelper.Get(LocalizationHelper.ErrorCommunicationMode)) };
            }
        }

        // ASCII: "ES"=EastSoft, "VT"=Vango
        private static DeviceManufacturer ParseManufacturer(string code) => code.ToUpperInvariant() switch {
            "ES" => DeviceManufacturer.EastSoft, "VT" => DeviceManufacturer.Vango,
            _ => DeviceManufacturer.Unknown };
    }
}
