/*
 * Computes one electrical value for a single-phase meter from a power-supply packet, choosing the
 * formula by the descriptor's physical type and reading only U1, I1, CosF1 and Freq.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;

/// <summary>
/// Reads phase 1 values only. Any phase tag other than PHASE_A is accepted everywhere except
/// PHT_I_U.
/// </summary>
public class SinglePhaseMeter : IPhaseMeter
{
    /// <summary>
    /// Null or empty Tags give an empty phase, which only PHT_I_U rejects because every other type
    /// ignores the phase.
    /// </summary>
    public double ParametersProc(MeasurementDescriptor descriptor, SmpmUl16bPowerSupplyParam packet)
    {
        // A present but non-empty Tags collection without "TAG_CAT_PHASE" makes the indexer throw.
        string phase = descriptor.Tags is null || descriptor.Tags.Count == 0
            ? ""
            : descriptor.Tags["TAG_CAT_PHASE"];
        // With U1=230, I1=10 and CosF1=0.8: S=2300, P=1840, Q=√(2300²−1840²)=1380, sin=0.6 and
        // PHT_I_U=acos(0.8)≈36.87°. Q and sin assume |CosF1| ≤ 1, otherwise Math.Sqrt returns NaN.
        // PHT_I_U returns NaN when U1·I1 is 0 instead of dividing by zero.
        return descriptor.PhysType switch
        {
            "PHT_U" => packet.U1,
            "PHT_I" => packet.I1,
            "PHT_cos" => packet.CosF1,
            "PHT_sin" => Math.Sqrt(1 - Math.Pow(packet.CosF1, 2)),
            "PHT_f" => (packet.Freq),
            "PHT_P" => packet.U1 * packet.I1 * packet.CosF1,
            "PHT_S" => packet.U1 * packet.I1,
            "PHT_Q" => Math.Sqrt(Math.Pow(packet.U1 * packet.I1, 2) -
                Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2)),
            "PHT_I_U" => phase switch
            {
                "PHASE_A" =>
                    packet.U1 * packet.I1 == 0 ? double.NaN :
                    double.RadiansToDegrees(Math.Acos(
                        (packet.U1 * packet.I1 * packet.CosF1) / (packet.U1 * packet.I1)
                    )),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType}, " +
                $"который не можем обработать"),
        };
    }
}
