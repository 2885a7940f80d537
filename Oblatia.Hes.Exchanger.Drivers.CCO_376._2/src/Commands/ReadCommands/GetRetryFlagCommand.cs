/*
 * Reads the retry setting and reports it as a boolean in RetryFlagResponse, after the base class's
 * deny check.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetRetryFlagCommand : CcoCommand
    {
        public GetRetryFlagCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetRetryFlag;
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            // A deny reply short-circuits here, so the flag byte is read only from accepted
            // replies.
            var denyResp = ComputeRespFnAndCheckDeny(response, out _);
            if (denyResp != null) return denyResp;

            // Only the first data byte after offset 9 matters, and only the exact value 1 means
            // enabled; 0, 2 and 0xFF all give false.
            var dataUnit = response.AsSpan().Slice(9);
            return new RetryFlagResponse
            {
                IsRetryEnabled = dataUnit[0] == 1
            };
        }
    }
}
