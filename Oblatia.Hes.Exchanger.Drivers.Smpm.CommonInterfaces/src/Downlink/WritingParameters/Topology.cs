/*
 * Two topology choices; Star is 0 and Mesh 1 by declaration order.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters
{
    public enum Topology
    {
        Star,
        Mesh
    }
}
