/*
 * Packet contract: serialise into a buffer, static decode, report id.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets;

public interface ISmpmPacket<out T>
{
    bool Serialise(ref byte[] buf);
    static abstract ISmpmPacket<T> Deserialise(in byte[] buf, uint size);

    T GetSmpmPacketId();
}
