/*
 * Builds a read request for the re-registration and heartbeat timeouts and decodes the reply into
 * a ReRegistrationTimeoutResponse. The constructor sets the fixed frame header values.
 * ParseResponse checks the reply length and passes it to the inherited ComputeRespFnAndCheckDeny.
 * Only after that does it read the data unit, which starts at index 9.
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
    /// Reads the re-registration and heartbeat timeouts.
    /// </summary>
    public class GetReRegistrationTimeoutCommand : CcoCommand
    {
        public GetReRegistrationTimeoutCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetReRegistrationTimeout;
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        /// <summary>
        /// Returns either the object from the deny check or a ReRegistrationTimeoutResponse, so
        /// callers must test the returned type before using it.
        /// </summary>
        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            // Nine bytes reach only up to the start of the data unit at index 9.
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get(LocalizationHelper.ErrorDeviceResponse));

            var denyResp = ComputeRespFnAndCheckDeny(response, out _);
            if (denyResp != null) return denyResp;

            // Requires at least 14 bytes: one hour byte and two little-endian 16-bit minute
            // fields. A shorter reply throws.
            return new ReRegistrationTimeoutResponse
            {
                ApplicationTimeoutHours = response[9],
                HeartbeatTimeoutMinutes = BitConverter.ToUInt16(response, 10),
                HeartbeatBroadcastPeriodMinutes = BitConverter.ToUInt16(response, 12)
            };
        }
    }
}
