/*
 * Computes one electrical value for a three-phase meter from a power-supply packet, choosing the
 * formula first by the descriptor's physical type and then by its phase tag. Totals exist only for
 * cos, P, S, Q and sin. An empty tag with PHT_U, PHT_I or PHT_I_U throws. Frequency ignores the
 * tag entirely. An unknown type, or an unknown tag under a phase-aware type, raises a plain
 * Exception.
 */
using Oblatia.Cloud.Primitives.Common.Models;
using Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Abstracts;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceSmpmCore.Classes;

/// <summary>
/// Per-phase values come from U1..U3, I1..I3 and CosF1..CosF3. An empty phase tag means a total
/// over all three phases where one exists.
/// </summary>
internal class ThreePhaseMeter : IPhaseMeter
{
    public double ParametersProc(MeasurementDescriptor descriptor, SmpmUl16bPowerSupplyParam packet)
    {
        // A present but non-empty Tags collection without "TAG_CAT_PHASE" makes the indexer throw.
        string phase = descriptor.Tags is null || descriptor.Tags.Count == 0
            ? ""
            : descriptor.Tags["TAG_CAT_PHASE"];
        // Total P and total Q are plain sums of the per-phase values. Total S is √((ΣP)² + (ΣQ)²),
        // not the sum of per-phase S. Total cos is ΣP / S, and total sin is √(1 − cos²). Example:
        // A at 230 V, 10 A, cos 0.8 gives P 1840 and Q 1380. B at 230 V, 10 A, cos 1 gives P 2300
        // and Q 0. C with I3 = 0 gives 0. So ΣP = 4140, ΣQ = 1380, S ≈ 4363.9, cos ≈ 0.949 and sin
        // ≈ 0.316, while the per-phase S values would sum to 4600. With no power on any phase,
        // total cos and sin evaluate 0/0 and return NaN.
        return descriptor.PhysType switch
        {
            "PHT_f" => (packet.Freq),
            "PHT_cos" => phase switch
            {
                "PHASE_A" => packet.CosF1,
                "PHASE_B" => packet.CosF2,
                "PHASE_C" => packet.CosF3,
                "" => (
                    (packet.U1 * packet.I1 * packet.CosF1 +
                    packet.U2 * packet.I2 * packet.CosF2 +
                    packet.U3 * packet.I3 * packet.CosF3)
                    /
                    Math.Sqrt(Math.Pow(
                        packet.U1 * packet.I1 * packet.CosF1 +
                        packet.U2 * packet.I2 * packet.CosF2 +
                        packet.U3 * packet.I3 * packet.CosF3,
                        2
                    )
                    + Math.Pow(
                        Math.Sqrt(Math.Pow(packet.U1 * packet.I1, 2)
                            - Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2)
                        )
                        + Math.Sqrt(Math.Pow(packet.U2 * packet.I2, 2)
                            - Math.Pow(packet.U2 * packet.I2 * packet.CosF2, 2)
                        )
                        + Math.Sqrt(Math.Pow(packet.U3 * packet.I3, 2)
                            - Math.Pow(packet.U3 * packet.I3 * packet.CosF3, 2)
                        ),
                        2
                    ))
                ),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_P" => phase switch
            {
                "PHASE_A" => packet.U1 * packet.I1 * packet.CosF1,
                "PHASE_B" => packet.U2 * packet.I2 * packet.CosF2,
                "PHASE_C" => packet.U3 * packet.I3 * packet.CosF3,
                "" => (packet.U1 * packet.I1 * packet.CosF1 + packet.U2 * packet.I2 * packet.CosF2
                + packet.U3 * packet.I3 * packet.CosF3),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_S" => phase switch
            {
                "PHASE_A" => (packet.U1 * packet.I1),
                "PHASE_B" => (packet.U2 * packet.I2),
                "PHASE_C" => (packet.U3 * packet.I3),
                "" => Math.Sqrt(
                    Math.Pow(
                        packet.U1 * packet.I1 * packet.CosF1
                        + packet.U2 * packet.I2 * packet.CosF2
                        + packet.U3 * packet.I3 * packet.CosF3,
                        2
                    )
                    + Math.Pow(
                        Math.Sqrt(
                            Math.Pow(packet.U1 * packet.I1, 2)
                            - Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2)
                        )
                        + Math.Sqrt(
                            Math.Pow(packet.U2 * packet.I2, 2)
                            - Math.Pow(packet.U2 * packet.I2 * packet.CosF2, 2)
                        )
                        + Math.Sqrt(
                            Math.Pow(packet.U3 * packet.I3, 2)
                            - Math.Pow(packet.U3 * packet.I3 * packet.CosF3, 2)
                        ),
                        2
                    )
                ),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_Q" => phase switch
            {
                "PHASE_A" => (Math.Sqrt(Math.Pow(packet.U1 * packet.I1, 2) -
                               Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2))),
                "PHASE_B" => (Math.Sqrt(Math.Pow(packet.U2 * packet.I2, 2) -
                               Math.Pow(packet.U2 * packet.I2 * packet.CosF2, 2))),
                "PHASE_C" => (Math.Sqrt(Math.Pow(packet.U3 * packet.I3, 2) -
                               Math.Pow(packet.U3 * packet.I3 * packet.CosF3, 2))),
                "" => (
                Math.Sqrt(Math.Pow(packet.U1 * packet.I1, 2) - Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2))
                 + Math.Sqrt(Math.Pow(packet.U2 * packet.I2, 2) - Math.Pow(packet.U2 * packet.I2 * packet.CosF2, 2))
                 + Math.Sqrt(Math.Pow(packet.U3 * packet.I3, 2) - Math.Pow(packet.U3 * packet.I3 * packet.CosF3, 2))),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),

            },
            "PHT_sin" => phase switch
            {
                "PHASE_A" => Math.Sqrt(1 - Math.Pow(packet.CosF1, 2)),
                "PHASE_B" => Math.Sqrt(1 - Math.Pow(packet.CosF2, 2)),
                "PHASE_C" => Math.Sqrt(1 - Math.Pow(packet.CosF3, 2)),
                "" => Math.Sqrt(1 - Math.Pow(
                        (
                            (packet.U1 * packet.I1 * packet.CosF1 +
                            packet.U2 * packet.I2 * packet.CosF2 +
                            packet.U3 * packet.I3 * packet.CosF3)
                            /
                            Math.Sqrt(Math.Pow(
                                packet.U1 * packet.I1 * packet.CosF1 +
                                packet.U2 * packet.I2 * packet.CosF2 +
                                packet.U3 * packet.I3 * packet.CosF3,
                                2
                            )

                            + Math.Pow(
                                Math.Sqrt(Math.Pow(packet.U1 * packet.I1, 2)
                                    - Math.Pow(packet.U1 * packet.I1 * packet.CosF1, 2)
                                )
                                + Math.Sqrt(Math.Pow(packet.U2 * packet.I2, 2)
                                    - Math.Pow(packet.U2 * packet.I2 * packet.CosF2, 2)
                                )
                                + Math.Sqrt(Math.Pow(packet.U3 * packet.I3, 2)
                                    - Math.Pow(packet.U3 * packet.I3 * packet.CosF3, 2)
                                ),
                                2
                            ))
                        )
                        , 2
                    )
                ),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_I_U" => phase switch
            {
                "PHASE_A" =>
                    packet.U1 * packet.I1 == 0 ? double.NaN :
                    double.RadiansToDegrees(Math.Acos(
                        (packet.U1 * packet.I1 * packet.CosF1) / (packet.U1 * packet.I1)
                    )),
                "PHASE_B" =>
                    packet.U2 * packet.I2 == 0 ? double.NaN :
                    double.RadiansToDegrees(Math.Acos(
                        (packet.U2 * packet.I2 * packet.CosF2) / (packet.U2 * packet.I2)
                    )),
                "PHASE_C" =>
                    packet.U3 * packet.I3 == 0 ? double.NaN :
                    double.RadiansToDegrees(Math.Acos(
                        (packet.U3 * packet.I3 * packet.CosF3) / (packet.U3 * packet.I3)
                    )),
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_U" => phase switch
            {
                "PHASE_A" => packet.U1,
                "PHASE_B" => packet.U2,
                "PHASE_C" => packet.U3,
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            "PHT_I" => phase switch
            {
                "PHASE_A" => packet.I1,
                "PHASE_B" => packet.I2,
                "PHASE_C" => packet.I3,
                _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType} с доп. идентификатором {phase}, который не поддерживается"),
            },
            _ => throw new Exception($"Пришел тип дескриптора {descriptor.PhysType}, " +
                $"который не поддерживается"),
        };

    }
}
