/*
 * Reads the master node's operating parameters and unpacks a fixed-layout data unit into
 * MasterNodeModeInformationResponse. Every field position is expressed relative to modeInfoOffset
 * (15), so changing that one value moves the whole layout. Two 3-byte BCD dates, a manufacturer
 * and version block and an optional rate word are decoded into locals first. These are then
 * combined with counters read by BitConverter.ToUInt16 inside the object initializer.
 */
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;
using System;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetMasterNodeModeInfoCommand : CcoCommand
    {
        public GetMasterNodeModeInfoCommand()
        {
            AFN = (byte)CcoAfnCommands.ReadCommands;
            Fn = (ushort)FnCommandReadParam.GetMasterNodeModeInfo;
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
            int modeInfoOffset = 15;
            // Bytes 33..35 hold a date with its parts in reverse order: byte 2 is printed first
            // and byte 0 last. For example, 0x24 0x05 0x13 formats as "13.05.24".
            var mdtRaw = span.Slice(modeInfoOffset + 18, 3);
            int smaller = ProtocolHelpers.BcdToInt(mdtRaw[2]);
            int middle = ProtocolHelpers.BcdToInt(mdtRaw[1]);
            int larger = ProtocolHelpers.BcdToInt(mdtRaw[0]);

            // dPROTOCOL_ADOPTION — same 3-byte BCD layout
            int dpaOffset = modeInfoOffset + 21;
            // Bytes 36..38 are decoded the same way into AgreementFilingDate.
            var dpaRaw = span.Slice(dpaOffset, 3);
            int dpaSmaller = ProtocolHelpers.BcdToInt(dpaRaw[2]);
            int dpaMiddle = ProtocolHelpers.BcdToInt(dpaRaw[1]);
            int dpaLarger = ProtocolHelpers.BcdToInt(dpaRaw[0]);

            // Map Manufacturer Version (9 bytes at offset 15+24)
            int manufOffset = modeInfoOffset + 24;
            // Bytes 39..47 form "manuf-chip YY.MM.DD version": two 2-byte codes, then three BCD
            // date bytes each padded to two digits, then a 2-byte version that BcdToString joins
            // with ".".
            var manufCode = ProtocolHelpers.BcdToString(span.Slice(manufOffset, 2), true, "", true);
            var chipCode = ProtocolHelpers.BcdToString(span.Slice(manufOffset + 2, 2), true, "", true);
            int manufYear = ProtocolHelpers.BcdToInt(span[manufOffset + 4]);
            int manufMonth = ProtocolHelpers.BcdToInt(span[manufOffset + 5]);
            int manufDay = ProtocolHelpers.BcdToInt(span[manufOffset + 6]);
            var devVersion = ProtocolHelpers.BcdToString(span.Slice(manufOffset + 7, 2), true, ".", false);
            var manufVersion = $"{manufCode}-{chipCode} {manufYear:00}.{manufMonth:00}.{manufDay:00} {devVersion}";

            (int, int)? bpsValue = null;

            // Offset +33: Rate of station where this router module resides (if V5.0)
            int addInfoOffset = modeInfoOffset + 33;
            // The rate word at bytes 48..49 is read only when present, and bit 15 is split from
            // the lower 15 bits. For example, 0x8960 gives (1, 2400). Without the word, the
            // response reports (0, 0).
            if (span.Length >= addInfoOffset + 2)
            {
                ushort rawVal = BitConverter.ToUInt16(span.Slice(addInfoOffset, 2));
                bpsValue = ((rawVal & 0x8000) >> 15, rawVal & 0x7FFF);
            }

            // Map 6 bytes of Master Address MSB First for response display
            var masterAddrRaw = span.Slice(modeInfoOffset + 8, 6);
            string resolvedMasterAddress;
            // The address at bytes 23..28 follows the same rule as GetMasterNodeAddressCommand:
            // BCD or hex, zeros trimmed, and "0" when empty.
            if (ProtocolHelpers.IsValidBcd(masterAddrRaw))
                resolvedMasterAddress = ProtocolHelpers.BcdToString(masterAddrRaw, true, "", false).TrimStart('0');
            else
                resolvedMasterAddress = ProtocolHelpers.ToHexMsbFromLowFirst(masterAddrRaw).TrimStart('0');
            if (string.IsNullOrEmpty(resolvedMasterAddress)) resolvedMasterAddress = "0";

            // The remaining fields come straight from the data unit: single bytes at 15 and 22,
            // and 2-byte values at 16, 18, 20, 29 and 31.
            return new MasterNodeModeInformationResponse
            {
                MaxForwardTimeout = span[modeInfoOffset],
                MaxBroadcastTimeout = BitConverter.ToUInt16(span.Slice(modeInfoOffset + 1, 2)),
                MaxMessageLength = BitConverter.ToUInt16(span.Slice(modeInfoOffset + 3, 2)),
                FileTransferPacketMaxLength = BitConverter.ToUInt16(span.Slice(modeInfoOffset + 5, 2)),
                UpgradeWaitTime = span[modeInfoOffset + 7],
                MasterNodeAddress = resolvedMasterAddress,
                MaxSlaveNodes = BitConverter.ToUInt16(span.Slice(modeInfoOffset + 14, 2)),
                CurrentSlaveNodes = BitConverter.ToUInt16(span.Slice(modeInfoOffset + 16, 2)),
                ProtocolReleaseDate = $"{smaller}.{middle:00}.{larger:00}",
                AgreementFilingDate = $"{dpaSmaller}.{dpaMiddle:00}.{dpaLarger:00}",
                ManufacturerVersionData = manufVersion,
                CommunicationRate = bpsValue ?? (0, 0)
            };
        }
    }
}
