/*
 * Reads the network PAN identifier and returns it as a decimal string in NetPanIdResponse, unless
 * the base class turns the reply into a deny response.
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
    /// 3111 — Идентификатор сети. Vendor only.
    /// </summary>
    public class GetNetPanIdCommand : CcoCommand
    {
        public GetNetPanIdCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetNetPanId; // 111
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            var denyResp = ComputeRespFnAndCheckDeny(response, out _);
            if (denyResp != null) return denyResp;

            // PANID returned in reverse order (LSB first)
            // Example: "AA AA" -> 0xAAAA
            byte low = response[response.Length - 2];
            // The identifier is taken from the last two bytes of the frame, whatever its length,
            // low byte first. For example, trailing bytes 0x34 0x12 give 0x1234, which ToString
            // reports as "4660".
            byte high = response[response.Length - 1];
            // Combining two bytes this way always yields a value within 0..65535, so the ushort
            // cast loses nothing.
            ushort actualPanId = (ushort)(low | (high << 8));
            return new NetPanIdResponse
            {
                PanId = actualPanId.ToString()
            };
        }
    }
}
