using Oblatia.Hes.Exchanger.Core.Exceptions;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;
using WritingParameters = Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters;
using ShortJournals = Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ShortJournals;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

namespace Smpm.Tests;

/// <summary>
/// The packet rules the jobs rest on, through the protocol the device cores use: the SMP-M protocol
/// library, loaded and created by its factory, seen as ISmpmProtocol.
/// </summary>
public class PacketTests
{
    /// <summary>
    /// Builds a meter only to reach its protocol registry, asks the factory under PROTO_SMP_M for a
    /// protocol with a fresh configuration, and casts it to ISmpmProtocol; the meter is disposed
    /// when the method returns, and only the protocol is handed back.
    /// </summary>
    private static async Task<ISmpmProtocol> ProtocolAsync()
    {
        await using var meter = new Meter();
        return (ISmpmProtocol)meter.Protocols["PROTO_SMP_M"].GetProtocolFactory().CreateProtocol(new());
    }

    /// <summary>
    /// Serialises into a buffer of the given size, passed by ref so the packet may replace the
    /// array; a false result fails the test, otherwise whatever array the ref holds afterwards is
    /// returned.
    /// </summary>
    private static byte[] Serialise<T>(ISmpmPacket<T> packet, int size)
    {
        var buf = new byte[size];
        Assert.True(packet.Serialise(ref buf));
        return buf;
    }

    [Fact]
    public async Task A_data_request_carries_the_date_and_five_packet_ids_with_their_add_fields_in_16_bytes()
    {
        var protocol = await ProtocolAsync();
        // Only two of the request's slots are filled here: the meter info with no add field and
        // the reading parameters with add field 18.
        var request = protocol.GenerateDlGetDataPacket(new DateTime(2024, 3, 9),
            [new(SmpmPacketsUlId.SmpmUl16bMeterInfoId), new(SmpmPacketsUlId.SmpmUl16bReadingParametersId, 18)]);

        Assert.Equal(16, request.Length);
        // The id 140 (0x8C): its low 7 bits with the continuation bit set, then its high bits.
        Assert.Equal(0x8C, request[0]);
        // 140 >> 7 = 1, so the low 3 bits of byte 1 must hold 1; the mask ignores the rest of that
        // byte, which carries later fields.
        Assert.Equal(0x01, request[1] & 0x07);
        // Deserialise returns a nullable packet, forced here because a packet this side just built
        // must decode.
        var parsed = (SmpmDl16bGetData)SmpmDl16bGetData.Deserialise(request, request.Length)!;
        // The year comes back as two digits: 2024 is stored and read as 24.
        Assert.Equal((24, 3, 9), (parsed.Year, parsed.Month, parsed.Day));
        // A slot built without an add field reads back with 0.
        Assert.Equal((SmpmPacketsUlId.SmpmUl16bMeterInfoId, (ushort)0), (parsed.Cmd1, parsed.AddField1));
        Assert.Equal((SmpmPacketsUlId.SmpmUl16bReadingParametersId, (ushort)18), (parsed.Cmd2, parsed.AddField2));
        // Slots beyond the ones supplied are filled with the Dummy id.
        Assert.Equal(SmpmPacketsUlId.Dummy, parsed.Cmd3);
        // An empty list of packet ids is refused with UnsupportedDataException rather than giving
        // a request with only dummy slots.
        Assert.Throws<UnsupportedDataException>(() => protocol.GenerateDlGetDataPacket(DateTime.Now, []));
    }

    [Fact]
    public async Task Commands_are_8_byte_packets_and_a_group_is_its_requests_back_to_back()
    {
        var protocol = await ProtocolAsync();
        // 2020-01-02 is 86400 seconds after 2020-01-01, which is 0x015180 and appears least
        // significant byte first as 80 51 01 00 after the head byte.
        var setTime = protocol.GenerateSetTimePacket(new DateTime(2020, 1, 2));
        var relay = protocol.GenerateSetLCRPacket(0, 1);
        var group = protocol.GenerateDlGroupRequestPacket([[1, 2], [3]]);

        // SetTime: the 8-bit head of id 2, then the seconds since 2020-01-01.
        Assert.Equal([0x02, 0x80, 0x51, 0x01, 0x00], setTime[..5]);
        Assert.Equal(8, setTime.Length);
        // A date before 2020-01-01 would give negative seconds and is refused.
        Assert.Throws<UnsupportedDataException>(() => protocol.GenerateSetTimePacket(new DateTime(2019, 12, 31)));
        // SetLCR: id 170, then the state bit (on) and the relay id.
        Assert.Equal([0xAA, 0x09, 0x00], relay[..3]);
        // The group is the two requests concatenated in order, with no separator or length: [1, 2]
        // then [3] gives [1, 2, 3].
        Assert.Equal([1, 2, 3], group);
    }

    [Fact]
    public async Task A_reply_packet_is_decoded_by_its_id_and_refused_when_unknown_short_or_out_of_range()
    {
        var protocol = await ProtocolAsync();
        var info = Serialise(new SmpmUl16bMeterInfo(123456789, 1, 0, 13070, 1, 1, 1), 16);
        var unknown = (byte[])info.Clone();
        // Byte 0 becomes 0xFE, a first id byte with the continuation bit set, and the low two bits
        // of byte 1 are cleared, so the header names an id the protocol does not decode.
        unknown[1] = (byte)(unknown[1] & ~0x03);
        unknown[0] = 0xFE;
        var badRatio = (byte[])info.Clone();
        // These three lines zero 12 consecutive bits, from bit 5 of byte 12 through bit 0 of byte
        // 14, leaving every other bit as serialised; the decoder refuses the packet with that
        // field at zero.
        badRatio[12] &= 0x1F;
        badRatio[13] = 0;
        badRatio[14] &= 0xFE;

        var decoded = Assert.IsType<SmpmUl16bMeterInfo>(protocol.DeserialiseUlPacket(info));
        // The decoded fields match the values given to the constructor.
        Assert.Equal((123456789UL, (ushort)13070, (byte)1), (decoded.SerialNum, decoded.SCSDv2, decoded.SCSDv4));
        Assert.Null(protocol.DeserialiseUlPacket(unknown));
        // Fifteen bytes of a 16-byte reply are refused rather than read with a missing tail.
        Assert.Null(protocol.DeserialiseUlPacket(info[..15]));
        Assert.Null(protocol.DeserialiseUlPacket(badRatio));
        // A continuation bit with nothing after it leaves the id unread.
        Assert.Null(protocol.DeserialiseUlPacket([0xC4]));
    }

    /// <summary>
    /// The meter info packet ends in 3 spare bits: whatever they hold, the voltage ratio is its 12 bits.
    /// </summary>
    [Fact]
    public async Task The_meter_info_ratios_are_read_whatever_the_spare_bits_hold()
    {
        var protocol = await ProtocolAsync();
        var info = Serialise(new SmpmUl16bMeterInfo(123456789, 1, 0, 13070, 1, 40, 100), 16);
        // Sets the top 3 bits of the last byte, the spare bits, to 1 without touching the rest.
        info[15] |= 0xE0;

        var decoded = Assert.IsType<SmpmUl16bMeterInfo>(protocol.DeserialiseUlPacket(info));
        // 40 and 100 still read back, so the decoder masks the spare bits off the ratio fields.
        Assert.Equal(((ushort)40, (ushort)100), (decoded.CTI, decoded.CTU));
    }

    [Fact]
    public async Task Parameter_replies_are_told_apart_by_their_parameter_number()
    {
        var protocol = await ProtocolAsync();
        var temperature = Serialise(new SmpmUl16bLimTemValR(75), 16);
        var unknownParameter = (byte[])temperature.Clone();
        // Sets every bit of the 9-bit parameter number, its top 5 bits of byte 1 and low 4 bits of
        // byte 2, giving 511, which names no known parameter.
        unknownParameter[1] |= 0xF8;
        unknownParameter[2] |= 0x0F;

        // With the number intact, the same bytes decode to the temperature reply with 75.
        Assert.Equal(75u, Assert.IsType<SmpmUl16bLimTemValR>(protocol.DeserialiseUlPacket(temperature)).LimTemVal);
        Assert.Null(protocol.DeserialiseUlPacket(unknownParameter));
    }

    /// <summary>
    /// The profile parameters reply carries no fields, but its header is still checked like the others'.
    /// </summary>
    [Fact]
    public async Task A_profile_parameters_reply_cut_short_is_refused()
    {
        var protocol = await ProtocolAsync();
        var reply = Serialise(new SmpmUl16bLimTemValR(75), 16);
        // Parameter 37: its low 5 bits at the top of byte 1, its high 4 bits at the bottom of byte 2.
        reply[1] = (byte)((reply[1] & 0x07) | (37 & 0x1F) << 3);
        // 37 >> 5 = 1 goes into the low nibble, and the top nibble of byte 2 is kept.
        reply[2] = (byte)((reply[2] & 0xF0) | 37 >> 5);

        // Only the parameter number changed, yet the same bytes now decode as the profile
        // parameters reply.
        Assert.IsType<SmpmUl16bProfileParamsR>(protocol.DeserialiseUlPacket(reply));
        Assert.Null(protocol.DeserialiseUlPacket(reply[..15]));
    }

    [Fact]
    public async Task A_net_topology_reply_is_decoded_as_the_topology()
    {
        var protocol = await ProtocolAsync();
        var reply = Serialise(new SmpmUl16bNetTopologyR(Topology.Mesh), 16);

        Assert.Equal(Topology.Mesh, Assert.IsType<SmpmUl16bNetTopologyR>(protocol.DeserialiseUlPacket(reply)).Val);
    }

    [Fact]
    public void A_net_topology_write_is_decoded_as_the_topology()
    {
        // The downlink side has its own Topology enum under WritingParameters, separate from the
        // uplink one used above.
        var write = Serialise(new WritingParameters.SmpmDl16bNetTopologyW(WritingParameters.Topology.Mesh), 16);

        // The write is decoded by its parameter number from the buffer and its length, not through
        // the protocol instance.
        var decoded = Assert.IsType<WritingParameters.SmpmDl16bNetTopologyW>(SmpmDl16bWritingParametersBase.GetWritingParametersByParamNum(write, write.Length));
        Assert.Equal(WritingParameters.Topology.Mesh, decoded.Val);
    }

    /// <summary>
    /// A short journal reply as the Nero device core decodes its replies (SmpmProtocolBase.UlDeserialise).
    /// </summary>
    [Fact]
    public void An_access_control_journal_reply_is_decoded_with_its_four_events()
    {
        // Each event pairs a time value with an event id; all four must survive the round trip in
        // order.
        ShortJournals.Common.SmpmEvent[] events = [new(100, 1), new(200, 2), new(300, 3), new(400, 4)];
        var buf = new byte[16];
        Assert.True(new ShortJournals.SmpmUl16bShortJournalAccessControl(true, 9, 3, 24, events).Serialise(ref buf));

        // The reply is decoded by the static UlDeserialise on SmpmProtocolBase, not by a protocol
        // from the factory.
        var journal = Assert.IsType<ShortJournals.SmpmUl16bShortJournalAccessControl>(Oblatia.Hes.Exchanger.Drivers.Smpm.SmpmProtocolBase.UlDeserialise(buf));
        Assert.Equal([(100u, (byte)1), (200u, (byte)2), (300u, (byte)3), (400u, (byte)4)], journal.SmpmEvents.Select(x => (x.TimeFix, x.EventId)));
    }

    [Fact]
    public async Task A_status_reply_gives_the_command_it_answers_and_its_error_code()
    {
        var protocol = await ProtocolAsync();
        // An 8-byte status reply naming the downlink GetData id and the wrong-id error code.
        var reply = Serialise(new SmpmUl8bNotUnbAnswer(SmpmPacketsDlId.SmpmDl16bGetDataId, Smpm8bUlNotUNBAnswerErrCode.SmpmWrongId), 8);

        var status = Assert.IsType<SmpmUl8bNotUnbAnswer>(protocol.DeserialiseUlPacket(reply));
        Assert.Equal((SmpmPacketsDlId.SmpmDl16bGetDataId, Smpm8bUlNotUNBAnswerErrCode.SmpmWrongId), (status.DlCmd, status.ErrCode));
    }

    [Fact]
    public async Task A_session_to_a_meter_that_does_not_answer_fails_with_the_channel_error()
    {
        await using var meter = new Meter();
        // A configuration for the SMP-M protocol with the CE307 map.
        var configuration = meter.Configuration("PROTO_SMP_M", "PROTO_MAP_SMP_M_CE307_V1");
        // Binding to port 0 lets the OS pick a free loopback port; after reading it, the listener
        // is stopped so nothing answers there.
        using var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        free.Start();
        configuration.ChannelConfig["CHAN_TYPE_TCP_OP_IP_PORT"] = ((System.Net.IPEndPoint)free.LocalEndpoint).Port.ToString();
        free.Stop();
        var device = new SmpmDevice(meter.Runtime, "CE307");
        // Init must run before StartSession so the device has its configuration, protocols and
        // channels.
        await device.Init(configuration, meter.Protocols, meter.Channels);

        var error = await Assert.ThrowsAsync<UnsupportedDataException>(() => device.StartSession(default));
        // The message is checked for the word канал, as in the channel error of the test name.
        Assert.Contains("канал", error.Message);
    }
}
