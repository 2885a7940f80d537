/*
 * Reads the concentrator's master node address and returns it as a string in
 * MasterNodeAddressResponse, after the base class has had the chance to turn a deny reply into its
 * own response.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetMasterNodeAddressCommand : CcoCommand
    {
        public GetMasterNodeAddressCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetMasterNodeAddress;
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
            var addrRaw = span.Slice(9, 6);
            string masterAddress;
            // The 6 address bytes start at offset 9. If IsValidBcd accepts them, they are rendered
            // with BcdToString; otherwise they are rendered as hex by ToHexMsbFromLowFirst.
            // Leading zeros are stripped in both cases.
            if (ProtocolHelpers.IsValidBcd(addrRaw))
                masterAddress = ProtocolHelpers.BcdToString(addrRaw, true, "", false).TrimStart('0');
            else
                masterAddress = ProtocolHelpers.ToHexMsbFromLowFirst(addrRaw).TrimStart('0');
            // An all-zero address trims to an empty string, so it is reported as "0" rather than
            // empty.
            if (string.IsNullOrEmpty(masterAddress)) masterAddress = "0";

            return new MasterNodeAddressResponse
            {
                Address = masterAddress
            };
        }
    }
}
