/*
 * Builds a query for the slave node count and decodes the current and maximum counts into a
 * SlaveNodeCountResponse. The inherited ComputeRespFnAndCheckDeny sees the reply first, and a
 * non-null result is returned in place of the counts.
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
    /// Reads the current and maximum slave node counts.
    /// </summary>
    public class GetSlaveNodeCountCommand : CcoCommand
    {
        public GetSlaveNodeCountCommand()
        {
            AFN = (byte)CcoAfnCommands.Query;
            Fn = (ushort)FnCommandQuery.QueryNumberOfSlaveNodes;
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
            // Data unit bytes are read relative to index 9, so dataUnit[0] is response[9].
            var dataUnit = span.Slice(9);

            // Both counts are little-endian; a reply shorter than 13 bytes throws.
            var count = (ushort)(dataUnit[0] | (dataUnit[1] << 8));
            // The bytes are combined with shifts instead of BitConverter, so the result does not
            // depend on host byte order; for example 0x2C, 0x01 gives 300.
            var maxCount = (ushort)(dataUnit[2] | (dataUnit[3] << 8));

            // Both counts are copied as read, and neither is checked against the other.
            return new SlaveNodeCountResponse
            {
                CurrentCount = count,
                MaxCount = maxCount
            };
        }
    }
}
