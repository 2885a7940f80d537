/*
 * Builds a query for the router's running information and decodes three fields of the reply into a
 * RouteRunningStatusResponse. After the null and length checks, the inherited
 * ComputeRespFnAndCheckDeny sees the reply first, and a non-null result is returned instead of
 * parsed data. Decoding reads byte 9, bytes 10 and 11, and byte 16, and skips bytes 12 to 15, so a
 * reply shorter than 17 bytes throws.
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
    /// Reads the routing status.
    /// </summary>
    public class GetRouteRunningStatusCommand : CcoCommand
    {
        public GetRouteRunningStatusCommand()
        {
            AFN = (byte)CcoAfnCommands.Query;
            Fn = (ushort)FnCommandQuery.QueryRouteRunningInformation;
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

            var span = response.AsSpan();
            int offset = 9;

            // Only bit 0 holds the running state.
            var runningStatus = (byte)(span[offset] & 0x01);
            // Bytes 10 and 11 give the maximum slave node count; for example 0x00, 0x04 on a
            // little-endian host gives 1024.
            var maxSlaveNodes = BitConverter.ToUInt16(span.Slice(offset + 1, 2));
            // Bits 6 and 7 of byte 16 hold the working state; for example 0x80 gives 2.
            var workingStatus = (byte)((span[offset + 7] >> 6) & 0x03);

            // Each status is checked against its enum while the object is built, running status
            // first. An undefined value throws InvalidDataException, so no partly filled response
            // is ever returned.
            return new RouteRunningStatusResponse
            {
                RunningStatus = Enum.IsDefined(typeof(RunningStatus), runningStatus)
                    ? (RunningStatus)runningStatus
                    : throw new System.IO.InvalidDataException(LocalizationHelper.Get(LocalizationHelper.ErrorRunningStatus)),
                MaxSlaveNodes = maxSlaveNodes,
                WorkingStatus = Enum.IsDefined(typeof(WorkingStatus), workingStatus)
                    ? (WorkingStatus)workingStatus
                    : throw new System.IO.InvalidDataException(LocalizationHelper.Get(LocalizationHelper.ErrorWorkingStatus))
            };
        }
    }
}
