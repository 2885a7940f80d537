/*
 * Builds the byte buffers for the downlink requests sent to a device and decodes one kind of
 * uplink answer. The constructor publishes four public methods in Exports, keyed by method name
 * and bound to this instance. Each Create method checks the packet list it is given, builds a
 * downlink packet object, serialises it into a fixed-size buffer and returns that buffer. Any
 * failed check or serialisation throws UnsupportedDataException. The decoder turns a received
 * buffer into an uplink packet object and throws when decoding yields null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

public partial class SmpmProtocol : Core.Abstractions.Protocol
{
    /// <summary>
    /// A request for one uplink packet: the packet id to ask for plus its AddField value, with a
    /// received flag and a date alongside.
    /// </summary>
    public class RequestedPacket
    {
        /// <summary>
        /// Date is not assigned here, so it keeps default(DateTime), which is the same value as
        /// DateTime.MinValue set by the parameterless constructor.
        /// </summary>
        public RequestedPacket(SmpmPacketsUlId id, ushort addField, bool received)
        {
            Id = id;
            AddField = addField;
            Received = received;
        }

        public RequestedPacket(SmpmPacketsUlId id, ushort addField,bool received, DateTime date)
        { 
            Id = id;
            AddField = addField;
            Received = received;
            Date = date;
        }
        
        /// <summary>
        /// The placeholder request with a Dummy id and AddField 0. CreateDataRequest uses it for
        /// empty slots and null entries.
        /// </summary>
        public RequestedPacket()
        {
            Id = SmpmPacketsUlId.Dummy;
            AddField = 0;
            Received = false;
            Date = DateTime.MinValue;
        }

        public SmpmPacketsUlId Id { get; set; }
        public ushort AddField { get; set; }
        public bool Received { get; set; }
        public DateTime Date { get; set; }
    }

    private SmpmProtocolBase smpmProtocolBase { get; set; } = new SmpmProtocolBase();

    public SmpmProtocol(Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;
        // GetMethod looks up a public method by name alone, so adding an overload of any exported
        // method makes the lookup ambiguous and throws at construction.
        Exports = new Dictionary<string, Delegate>
        {
            {
                nameof(CreateDataRequest), 
                ExportUtils.CreateDelegate(GetType().GetMethod(nameof(CreateDataRequest)), this)
            },
            {
                nameof(CreateSetTimeRequest), 
                ExportUtils.CreateDelegate(GetType().GetMethod(nameof(CreateSetTimeRequest)), this)
            },
            {
                nameof(CreateSetLCRRequest), 
                ExportUtils.CreateDelegate(GetType().GetMethod(nameof(CreateSetLCRRequest)), this)
            },
            {
                nameof(SmpmDeserializeDeviceUlNotUnbAnswer), 
                ExportUtils.CreateDelegate(GetType().GetMethod(nameof(SmpmDeserializeDeviceUlNotUnbAnswer)), this)
            }
        };
    }
    
    private readonly Core.Abstractions.Runtime _runtime;

    /// <summary>
    /// Packs up to five requests into one GetData packet, in list order. Entries after the fifth
    /// are ignored. Missing slots and null entries become Dummy with 0, so a two-item list fills
    /// slots one and two and leaves slots three to five as placeholders.
    /// </summary>
    public byte[] CreateDataRequest(List<RequestedPacket> packs, DateTime dt, CancellationToken ct = default)
    {
        if (packs==null || packs.Count == 0) 
            throw new UnsupportedDataException("Пакеты для формирования запроса пусты, либо не существуют", true);
        // Year is stored as an offset from 2000 in one byte, so 2024 becomes 24; Convert.ToByte
        // throws for years before 2000 or after 2255.
        SmpmDl16bGetData answer = 
            new SmpmDl16bGetData(Convert.ToByte(dt.Year-2000), Convert.ToByte(dt.Month), Convert.ToByte(dt.Day), 
                true, (packs.ElementAtOrDefault(0) ?? new RequestedPacket()).Id, (packs.ElementAtOrDefault(0) ?? new RequestedPacket()).AddField,
                (packs.ElementAtOrDefault(1) ?? new RequestedPacket()).Id, (packs.ElementAtOrDefault(1) ?? new RequestedPacket()).AddField,
                (packs.ElementAtOrDefault(2) ?? new RequestedPacket()).Id, (packs.ElementAtOrDefault(2) ?? new RequestedPacket()).AddField,
                (packs.ElementAtOrDefault(3) ?? new RequestedPacket()).Id, (packs.ElementAtOrDefault(3) ?? new RequestedPacket()).AddField,
                (packs.ElementAtOrDefault(4) ?? new RequestedPacket()).Id, (packs.ElementAtOrDefault(4) ?? new RequestedPacket()).AddField);

        // The GetData request is serialised into a 16-byte buffer.
        byte[] rBuff = new byte[16];
        // Serialise writes the packet through the ref buffer and reports success as a bool rather
        // than throwing.
        bool serializeResult = answer.Serialise(ref rBuff);
         
        if (!serializeResult)
            throw new UnsupportedDataException($"Сериализация прошла не успешно {serializeResult}",
                true);

        return rBuff;
    }
    public byte[] CreateSetTimeRequest(List<RequestedPacket> packs, DateTime dt, CancellationToken ct = default)
    {
        if (packs==null || packs.Count == 0) 
            throw new UnsupportedDataException("Пакеты для формирования запроса пусты, либо не существуют", true);
        // The clock is sent as whole seconds since 2020-01-01; for example 2020-01-02 00:00 gives
        // 86400.
        TimeSpan ts = dt - new DateTime(2020,1,1);
        // Dates before the epoch are clamped to zero so the uint cast cannot wrap, and zero is
        // then rejected below.
        uint deltaT = ts.TotalSeconds < 0 ? 0 : (uint)ts.TotalSeconds;
        
        // The epoch instant itself also gives zero and is rejected along with earlier dates.
        if (deltaT==0) 
            throw new UnsupportedDataException("Разница между датами отрицательная", true);
        // Only dt is used to build this packet; the contents of packs are checked for presence but
        // not read.
        SmpmDl8bSetTime answer = 
            new SmpmDl8bSetTime(deltaT,3,false);
        byte[] rBuff = new byte[16];
        bool serializeResult = answer.Serialise(ref rBuff);
         
        if (!serializeResult)
            throw new UnsupportedDataException($"Сериализация прошла не успешно {serializeResult}",
                true);

        return rBuff;
    }
    
    public byte[] CreateSetLCRRequest(List<RequestedPacket> packs, DateTime dt, CancellationToken ct = default)
    {
        // Exactly one packet is required; its AddField selects the relay state, any nonzero value
        // meaning true.
        if (packs==null || packs.Count != 1) 
            throw new UnsupportedDataException("Пакеты для формирования запроса пусты, либо не существуют", true);
        
        // ElementAt(0) cannot fail here, because the check above guarantees exactly one element.
        SmpmDl8bSetLCR answer = 
            new SmpmDl8bSetLCR(Convert.ToBoolean(packs.ElementAt(0).AddField),0);
        // The LCR command uses an 8-byte buffer, unlike the 16-byte requests above.
        byte[] rBuff = new byte[8];
        // Gets the same success check as the 16-byte requests, but on the 8-byte buffer.
        bool serializeResult = answer.Serialise(ref rBuff);
         
        if (!serializeResult)
            throw new UnsupportedDataException($"Сериализация прошла не успешно {serializeResult}",
                true);

        return rBuff;
    }
    

    /// <summary>
    /// Decodes the whole buffer; offset is not used.
    /// </summary>
    public ISmpmPacket<SmpmPacketsUlId> SmpmDeserializeDeviceUlNotUnbAnswer(byte[] buf, int offset, CancellationToken ct = default)
    {
        // The length is taken from the whole array through LINQ Count(), which gives the same
        // value as buf.Length. A null buf therefore throws ArgumentNullException before decoding
        // starts.
        var parsedData =
            SmpmUl8bNotUnbAnswer.Deserialise(buf, (uint)buf.Count());

        // A null result from the packet decoder is the only failure signal checked here.
        if (parsedData==null)
            throw new UnsupportedDataException($"Сериализация прошла не успешно {parsedData}",
                true);
                
        return parsedData;
    }
}
