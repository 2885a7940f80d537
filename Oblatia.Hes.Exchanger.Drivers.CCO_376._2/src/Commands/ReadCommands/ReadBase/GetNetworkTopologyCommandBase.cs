/*
 * Reads the network topology page by page and merges the pages into one NetworkTopologyResponse.
 * Subclasses pass the first start sequence and set Fn, while AFN 0x10 is fixed here. The caller
 * alternates building a request and parsing its reply, calling NextPage between pages until
 * IsComplete. Reset restores the initial start sequence and clears the merged result. Each node
 * record is 11 bytes: a 6-byte address, two little-endian TEIs and a packed role byte.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.BaseCommands;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.DTOs;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Interfaces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.ReadResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Responces.WriteResponces;
using Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Utils;

namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Commands.ReadCommands.ReadBase
{
    public abstract class GetNetworkTopologyCommandBase : CcoCommand, IPagedCommand
    {
        protected ushort _startSeq = 0;
        /// <summary>
        /// Kept so that Reset and the first-page check in ParseResponse refer to the subclass's
        /// starting point rather than to zero.
        /// </summary>
        private readonly ushort _initialStartSeq;
        private const byte PAGE_SIZE = 15;

        private NetworkTopologyResponse _fullResponse = new NetworkTopologyResponse();

        public bool IsComplete => _fullResponse.Entries.Count >= _fullResponse.TotalNodes;
        public int TotalCount => _fullResponse.TotalNodes;
        public int ReceivedCount => _fullResponse.Entries.Count;

        protected GetNetworkTopologyCommandBase(ushort initialStartSeq)
        {
            _initialStartSeq = initialStartSeq;
            _startSeq = initialStartSeq;
            AFN = 0x10; // Transmission
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public void NextPage() => _startSeq += PAGE_SIZE;

        public void Reset()
        {
            _startSeq = _initialStartSeq;
            _fullResponse = new NetworkTopologyResponse();
        }

        public object GetFullResponse() => _fullResponse;

        protected override byte[] BuildPayload()
        {
            // Start sequence low byte first, then the page size; an initial start of 1 gives 0x01,
            // 0x00, 0x0F.
            return new byte[] { (byte)(_startSeq & 0xFF), (byte)((_startSeq >> 8) & 0xFF), PAGE_SIZE };
        }

        public override object ParseResponse(byte[] response)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));
            if (response.Length < 9)
                throw new ArgumentException(LocalizationHelper.Get("Error_DeviceResponse"));

            var deny = ComputeRespFnAndCheckDeny(response, out _);
            if (deny != null) return deny;

            var responseSpan = response.AsSpan();
            var data = responseSpan[9..];

            var pageResponse = new NetworkTopologyResponse
            {
                TotalNodes = (ushort)(data[0] | (data[1] << 8)),
                StartSequence = (ushort)(data[2] | (data[3] << 8)),
                ReturnedCount = data[4]
            };

            int offset = 5;
            for (int i = 0; i < pageResponse.ReturnedCount; i++)
            {
                var addrSpan = data.Slice(offset, 6);
                string address;
                // Valid BCD addresses are shown as digits and others as hex; leading zeros are
                // trimmed and an all-zero address becomes "0".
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

                ushort nodeTei = (ushort)(data[offset] | (data[offset + 1] << 8));
                offset += 2;
                ushort proxyTei = (ushort)(data[offset] | (data[offset + 1] << 8));
                offset += 2;

                var roleAndInfo = data[offset++];

                // Role byte: bit 7 flags RF, bits 6-4 hold the role and bits 3-0 the network
                // level; for example, 0x92 gives RF on, role 1 (Sta) and level 2.
                bool usesRf = (roleAndInfo & 0x80) != 0;
                byte roleVal = (byte)((roleAndInfo & 0x70) >> 4);
                // Role values not defined in NodeRole (3, 5, 6 and 7) map to Invalid.
                NodeRole role = Enum.IsDefined(typeof(NodeRole), roleVal)
                        ? (NodeRole)roleVal
                        : NodeRole.Invalid;

                byte networkLevel = (byte)(roleAndInfo & 0x0F);

                pageResponse.Entries.Add(new NetworkTopologyEntry
                {
                    Address = address,
                    NodeTei = nodeTei,
                    ProxyTei = proxyTei,
                    UsesRf = usesRf,
                    Role = role,
                    NetworkLevel = networkLevel
                });
            }

            // An empty page pins the total to the entries collected, so IsComplete can end the
            // loop.
            if (pageResponse.ReturnedCount == 0)
            {
                _fullResponse.TotalNodes = (ushort)_fullResponse.Entries.Count;
            }

            // The total is taken only from the page requested at the initial start sequence; the
            // start sequence echoed in the reply plays no part in this.
            if (_startSeq == _initialStartSeq && pageResponse.TotalNodes > 0)
            {
                _fullResponse.TotalNodes = pageResponse.TotalNodes;
            }

            _fullResponse.ReturnedCount += pageResponse.ReturnedCount;
            _fullResponse.Entries.AddRange(pageResponse.Entries);

            // Returns this page alone; the merged result comes from GetFullResponse.
            return pageResponse;
        }
    }
}
