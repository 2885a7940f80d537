namespace Oblatia.Hes.Exchanger.Drivers.Smpm;

/// <summary>
/// The same SMP-M protocol offered under the symbol PROTO_SMP_M_NERO, the one the Nero device core
/// (DeviceSmpmNeroCore) is chosen by; that core talks through the protocol's exports.
/// </summary>
internal class SmpmNeroProtocolLib : SmpmProtocolLib, Core.Abstractions.IProtocolLibrary
{
        public new string Symbol { get; } = "PROTO_SMP_M_NERO";
        public new string TagDesc { get; } = "SMP-M NERO";
        public new string Name => StringLocalizer["NeroLibName"];
        public new string Description => StringLocalizer["NeroLibDescription"];
}
