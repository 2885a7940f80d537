/*
 * Builds the AFN 0x03 F1 version query and decodes its reply. The reply is checked for null and a
 * minimum length, then handed to the inherited deny check, and only a non-deny reply is read. The
 * version fields are read as BCD values at fixed byte offsets.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    #region Get Version Info

    /// <summary>
    /// Reads the module's manufacturer code, chip code, version date and firmware version from
    /// fixed offsets 9 to 17.
    /// </summary>
    public class GetVersionCommand : CcoCommand
    {
        /// <summary>
        /// Fills the inherited frame fields: AFN 0x03 with Fn 1 picks this query, sent downlink
        /// over PLC as the active station.
        /// </summary>
        public GetVersionCommand()
        {
            AFN = 0x03;
            Fn = 1;      // F1
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            // Only 9 bytes are checked, but the fields reach index 17, so a shorter reply throws
            // on the slice.
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            // A non-null result means the module refused, so callers may get that object instead
            // of version data.
            var deny = ComputeRespFnAndCheckDeny(response, out _);
            if (deny != null) return deny;

            var responseSpan = response.AsSpan();
            return new VersionInfoResponce()
            {
                Manufacturer = ProtocolHelpers.BcdToString(responseSpan.Slice(9, 2), true, "", true),
                ChipCode = ProtocolHelpers.BcdToString(responseSpan.Slice(11, 2), true, "", true),
                Day = ProtocolHelpers.BcdToInt(responseSpan[13]),
                Month = ProtocolHelpers.BcdToInt(responseSpan[14]),
                Year = ProtocolHelpers.BcdToInt(responseSpan[15]),
                FirmwareVersion = ProtocolHelpers.BcdToString(responseSpan.Slice(16, 2), true, ".", false)
            };
        }
    }

    #endregion


}
