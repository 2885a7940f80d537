/*
 * Reads station information from the CCO page by page (AFN 0x10, F104) and merges each page into
 * one running result. The caller builds a request, parses the reply, and calls NextPage until
 * IsComplete, calling Reset before starting over. The start sequence in the payload and the
 * accumulated response are state shared across these calls. Each entry is 15 bytes: a 6-byte
 * address and a 9-byte info block, whose layout depends on whether the entry looks like a CCO.
 */
using System;
using System.Linq;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands
{
    public class GetStaInfoCommand : CcoCommand, IPagedCommand
    {
        private ushort _startSeq = 0;
        private const byte PAGE_SIZE = 15; // 15 * 15 bytes = 225 bytes of payload data
        private StaInfoResponse _fullResponse = new StaInfoResponse();

        /// <summary>
        /// Compares the entries held with the total reported by the first page, or with the count
        /// held when an empty page arrives.
        /// </summary>
        public bool IsComplete => _fullResponse.Entries.Count >= _fullResponse.TotalCount;
        public int TotalCount => _fullResponse.TotalCount;
        public int ReceivedCount => _fullResponse.Entries.Count;

        /// <summary>
        /// Advances by the requested page size, not by the count the last reply actually returned.
        /// </summary>
        public void NextPage() => _startSeq += PAGE_SIZE;

        public void Reset()
        {
            _startSeq = 0;
            _fullResponse = new StaInfoResponse();
        }

        public object GetFullResponse() => _fullResponse;

        public GetStaInfoCommand()
        {
            AFN = 0x10; // Transmission
            Fn = 104;   // F104
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        protected override byte[] BuildPayload()
        {
            // The payload is the start sequence, low byte first, followed by the page size; a
            // start of 15 gives 0x0F, 0x00, 0x0F.
            return new byte[] { (byte)(_startSeq & 0xFF), (byte)((_startSeq >> 8) & 0xFF), PAGE_SIZE };
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9) throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            var deny = ComputeRespFnAndCheckDeny(response, out _);
            if (deny != null) return deny;

            var responseSpan = response.AsSpan();
            // Data starts after the 6-byte R field, AFN and the two Fn bytes.
            var data = responseSpan[9..];

            var pageResponse = new StaInfoResponse
            {
                TotalCount = (ushort)(data[0] | (data[1] << 8)),
                ReturnedCount = data[2]
            };

            int offset = 3;
            for (int i = 0; i < pageResponse.ReturnedCount; i++)
            {
                var addrSpan = data.Slice(offset, 6);
                string address;
                // Addresses that are valid BCD are shown as decimal digits, and others fall back
                // to hex; leading zeros are trimmed and an all-zero address becomes "0".
                if (ProtocolHelpers.IsValidBcd(addrSpan))
                {
                    address = ProtocolHelpers.BcdToString(addrSpan, true, "", false).TrimStart('0');
                }
                else
                {
                    address = ProtocolHelpers.ToHexMsbFromLowFirst(addrSpan).TrimStart('0');
                }
                if (string.IsNullOrEmpty(address)) address = "0";
                offset += 6;

                var infoSpan = data.Slice(offset, 9);
                offset += 9;

                // The first two info bytes are the firmware version, decoded as BCD with a dot
                // separator.
                var fwVersion = ProtocolHelpers.BcdToString(infoSpan[..2], true, ".", false);
                // An entry is treated as a CCO when its address is all zero, or when info bytes 2
                // and 3 read as a plausible day and month.
                bool isCco = IsCcoAddress(addrSpan) || IsCcoInfo(infoSpan);

                var entry = new StaInfoEntry
                {
                    Address = address,
                    FirmwareVersion = fwVersion
                };

                if (isCco)
                {
                    // CCO layout after the version: day, month and year as BCD, then two ASCII
                    // manufacturer bytes and two ASCII chip bytes, each pair reversed, for 9 bytes
                    // in total.
                    int j = 2;
                    int day = ProtocolHelpers.BcdToInt(infoSpan[j++]);
                    int month = ProtocolHelpers.BcdToInt(infoSpan[j++]);
                    int year = ProtocolHelpers.BcdToInt(infoSpan[j++]);
                    entry.VersionDate = $"{day:00}.{month:00}.{year:00}";

                    string sku = System.Text.Encoding.ASCII.GetString(infoSpan.Slice(j, 2));
                    entry.ManufacturerCode = new string(sku.Reverse().ToArray());
                    j += 2;

                    string chip = System.Text.Encoding.ASCII.GetString(infoSpan.Slice(j, 2));
                    entry.ChipCode = new string(chip.Reverse().ToArray());
                }
                else
                {
                    // Other stations: a 4-byte signature as lower-case hex, one fixed character,
                    // then two reversed ASCII chip bytes, again 9 bytes in total.
                    int j = 2;
                    entry.FirmwareSignature = BitConverter.ToString(infoSpan.Slice(j, 4).ToArray()).Replace("-", "").ToLower();
                    j += 4;
                    entry.FixedContent = (char)infoSpan[j++];
                    string chip = System.Text.Encoding.ASCII.GetString(infoSpan.Slice(j, 2));
                    entry.ChipCode = new string(chip.Reverse().ToArray());
                }

                pageResponse.Entries.Add(entry);
            }

            // An empty page ends the listing, so the total is pinned to what has been collected
            // and IsComplete can become true even if the device reported a higher total.
            if (pageResponse.ReturnedCount == 0)
            {
                _fullResponse.TotalCount = (ushort)_fullResponse.Entries.Count;
            }

            // The total is taken only from the first page; a zero total there leaves the earlier
            // value in place.
            if (_startSeq == 0 && pageResponse.TotalCount > 0)
            {
                _fullResponse.TotalCount = pageResponse.TotalCount;
            }

            _fullResponse.ReturnedCount += pageResponse.ReturnedCount;
            _fullResponse.Entries.AddRange(pageResponse.Entries);

            // Returns this page alone; the merged result comes from GetFullResponse.
            return pageResponse;
        }

        /// <summary>
        /// True only for an address whose bytes are all zero.
        /// </summary>
        private static bool IsCcoAddress(ReadOnlySpan<byte> addrSpan)
        {
            for (int i = 0; i < addrSpan.Length; i++) if (addrSpan[i] != 0) return false;
            return true;
        }

        private static bool IsCcoInfo(ReadOnlySpan<byte> infoSpan)
        {
            // Needs bytes 2 and 3, and checks only the ranges 1-31 and 1-12, not a real calendar
            // date.
            if (infoSpan.Length < 5) return false;
            int day = ProtocolHelpers.BcdToInt(infoSpan[2]);
            int month = ProtocolHelpers.BcdToInt(infoSpan[3]);
            return day >= 1 && day <= 31 && month >= 1 && month <= 12;
        }
    }
}
