/*
 * Shared request setup and reply parsing for whitelist queries: downlink, PLC, active role and no
 * payload, with the reply reduced to one enabled flag.
 */
using System;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase
{
    public abstract class GetWhitelistFeatureCommandBase : CcoCommand
    {
        protected GetWhitelistFeatureCommandBase()
        {
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));

            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            // A deny reply is returned as it is, so callers must check the result type before
            // reading IsEnabled.
            var deny = ComputeRespFnAndCheckDeny(response, out _);
            if (deny != null) return deny;

            var responseSpan = response.AsSpan();

            const int offset = 9;

            // This is the first data byte after the R field, AFN and the Fn bytes; any non-zero
            // value counts as enabled.
            bool isEnabled = responseSpan[offset] != 0;

            return new WhitelistFeatureResponse
            {
                IsEnabled = isEnabled
            };
        }
    }
}
