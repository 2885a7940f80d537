/*
 * Requests the HPLC band setting and returns the single data byte at offset 9 as
 * HplcBandResponse.Band, unless the base class recognises a deny reply.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    /// <summary>
    /// Диапазон HPLC-сети.
    /// </summary>
    public class GetHplcBandCommand : CcoCommand
    {
        public GetHplcBandCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetHplcBand; // 16
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            // The deny check runs before the second length test, so a 9-byte deny frame is still
            // returned as a deny response.
            var denyResp = ComputeRespFnAndCheckDeny(response, out _);
            if (denyResp != null) return denyResp;

            // A normal reply needs at least one data byte after the first 9 bytes. The band is
            // passed through raw, with no range check.
            if (response.Length < 10) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));
            var band = response[9];
            return new HplcBandResponse { Band = band };
        }
    }
}
