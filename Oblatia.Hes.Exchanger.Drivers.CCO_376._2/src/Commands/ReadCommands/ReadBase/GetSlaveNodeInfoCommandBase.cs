/*
 * Reads the list of slave node addresses page by page with AFN 0x10, F2, merging each page into
 * one SlaveNodeInfoResponse. Subclasses only choose the first start sequence. The caller builds,
 * parses and calls NextPage until IsComplete, and Reset returns to that start and clears the
 * collected addresses. Each record is 8 bytes, of which only the 6-byte address is kept.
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
    public abstract class GetSlaveNodeInfoCommandBase : CcoCommand, IPagedCommand
    {
        protected ushort _startSeq = 0;
        private readonly ushort _initialStartSeq;
        /// <summary>
        /// The page size is both sent in the payload and added to the start sequence by NextPage.
        /// </summary>
        private const byte PAGE_SIZE = 15;

        private SlaveNodeInfoResponse _fullResponse = new SlaveNodeInfoResponse();

        public bool IsComplete => _fullResponse.NodeAddresses.Count >= _fullResponse.TotalCount;
        public int TotalCount => _fullResponse.TotalCount;
        public int ReceivedCount => _fullResponse.NodeAddresses.Count;

        protected GetSlaveNodeInfoCommandBase(ushort initialStartSeq)
        {
            _initialStartSeq = initialStartSeq;
            _startSeq = initialStartSeq;
            AFN = 0x10;
            Fn = 2;   // F2
            Direction = TransmissionDirection.Downlink;
            CommunicationWay = CommunicationWay.PLC;
            StationRole = StationRole.Active;
        }

        public void NextPage() => _startSeq += PAGE_SIZE;

        public void Reset()
        {
            _startSeq = _initialStartSeq;
            _fullResponse = new SlaveNodeInfoResponse();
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

            var pageResponse = new SlaveNodeInfoResponse
            {
                TotalCount = (ushort)(data[0] | (data[1] << 8)),
                ReturnedCount = data[2]
            };

            int offset = 3;
            for (int i = 0; i < pageResponse.ReturnedCount; i++)
            {
                // The address is always decoded as BCD, with no hex fallback; leading zeros are
                // trimmed and an all-zero result becomes "0".
                string address = ProtocolHelpers.BcdToString(data.Slice(offset, 6).ToArray(), true, "", false).TrimStart('0');
                if (string.IsNullOrEmpty(address)) address = "0";
                pageResponse.NodeAddresses.Add(address);
                offset += 8; // 6 (address) + 2 (protocol_type + node_type)
            }

            // An empty page pins the total to the addresses already held, so IsComplete can end
            // the loop.
            if (pageResponse.ReturnedCount == 0)
            {
                _fullResponse.TotalCount = (ushort)_fullResponse.NodeAddresses.Count;
            }

            // The total is taken only from the page requested at the initial start sequence, and
            // only when it is non-zero.
            if (_startSeq == _initialStartSeq && pageResponse.TotalCount > 0)
            {
                _fullResponse.TotalCount = pageResponse.TotalCount;
            }

            _fullResponse.ReturnedCount += pageResponse.ReturnedCount;
            _fullResponse.NodeAddresses.AddRange(pageResponse.NodeAddresses);

            return pageResponse;
        }
    }
}
