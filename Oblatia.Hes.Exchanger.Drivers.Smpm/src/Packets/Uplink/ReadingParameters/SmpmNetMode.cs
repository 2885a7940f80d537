/*
 * Network topology choice, with Star as 0 and Mesh as 1.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink.ReadingParameters;

public enum SmpmNetMode
{
    Star,
    Mesh
};
