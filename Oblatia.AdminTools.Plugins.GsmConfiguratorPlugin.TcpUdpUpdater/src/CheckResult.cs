/*
 * Holds the outcome of checking one received frame: a status, plus the 16-bit values decoded from
 * it, which stay empty unless decoding produced some.
 */
namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.TcpUdpUpdater
{
    public class CheckResult
    {
        public enum CheckResults
        {
            SUCCESS,
            SAME_VERSION,
            PROTOCOL_ERR,
            PROTOCOL_VER_ERR,
            PROTOCOL_END_ERR,
            CRC_ERROR,
            BROADCAST_ERROR,
        }

        public CheckResults Status { get; set; }

        public ushort[] Data { get; set; } = [];
    }
}
