/*
 * Reads the PLC network's working band and returns it as a PlcBand in PlcBandResponse, or returns
 * the base class's deny response.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    /// <summary>
    /// 3144 — Диапазон рабочий ПЛС-сети.
    /// </summary>
    public class GetPlcBandCommand : CcoCommand
    {
        public GetPlcBandCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetPlcBand; // 144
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

            // The data unit starts at offset 9, and only its first byte is used as the band code.
            var dataUnit = response.AsSpan().Slice(9);
            var rawVal = dataUnit[0];
            // Codes that PlcBand does not define are replaced by 0xFF before the cast. A defined
            // code passes through unchanged, while every undefined code collapses to the single
            // value 0xFF.
            var bandValue = Enum.IsDefined(typeof(PlcBand), rawVal) ? rawVal : (byte)0xFF;
            return new PlcBandResponse
            {
                WorkingBand = (PlcBand)bandValue
            };
        }
    }
}
