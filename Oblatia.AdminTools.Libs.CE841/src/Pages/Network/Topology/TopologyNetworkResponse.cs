/*
 * Maps topology role keys to localized display names, and returns any other key unchanged so
 * callers can show raw device text without checking it first.
 */
using Oblatia.AdminTools.Libs.CE841.Properties;
using static Oblatia.AdminTools.Libs.CE841.Properties.ResourcesNetworkTable;

namespace Oblatia.AdminTools.Libs.CE841.Pages.Network.Topology;
public static class TopologyNetworkResponse
{

    private static readonly Dictionary<string, Func<string>> Map = new()
    {
        ["Invalid"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_INVALID),
        ["Sta"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_METER),
        ["Pco"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_RELAY),
        ["Cco"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_COORDINATOR),
        ["RF"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_RADIO),
        ["PLC"] = () => Main.GetString(ResourcesNetworkTable.CE841_TOPOLOGY_PLC),
    };
    /// <summary>
    /// Each matching lambda runs at call time, so the resource string is fetched on every call. The
    /// key match is case-sensitive, so "sta" comes back as is.
    /// </summary>
    public static string GetTranslated(string key)
    {
        if (!Map.TryGetValue(key, out var translator))
            return key; 
        return translator(); 
    }

}
