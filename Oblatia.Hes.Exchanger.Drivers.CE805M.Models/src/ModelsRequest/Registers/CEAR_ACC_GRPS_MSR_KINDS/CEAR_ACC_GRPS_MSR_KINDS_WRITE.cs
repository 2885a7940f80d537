/*
 * Serializes a write to register 0xB8 for exactly eight accounting groups. makeBools turns each
 * group into 72 flags, and these are packed into a 72-byte bit field placed after the register id
 * byte, giving 73 bytes. Group g takes bytes 9g to 9g+8, and flag r of that group lands in bit r%8
 * of byte 9g + r/8, lowest bit first.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd.Registers;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_ACC_GRPS_MSR_KINDS;

public class CEAR_ACC_GRPS_MSR_KINDS_WRITE : RegisterAbstract
{
    private static uint PayloadSize = 72;
    private static uint AccountingGroupsCount = 8;
    /// <summary>
    /// ColumnSize, nine bytes per group, relies on the two fields above being initialized first.
    /// Static initializers run in textual order, so moving this line above them would divide by
    /// zero during type initialization.
    /// </summary>
    private static uint ColumnSize = PayloadSize / AccountingGroupsCount;

    public IEnumerable<AccountingGroupMeasurementKinds> AccoutingGroups { get; }

    public CEAR_ACC_GRPS_MSR_KINDS_WRITE(IEnumerable<AccountingGroupMeasurementKinds> accountingGroups)
    {
        RegisterId = 0xB8;
        // Count() enumerates the sequence here and ToBytes enumerates it again, so a lazy sequence
        // must yield the same eight groups both times.
        if (accountingGroups.Count() != AccountingGroupsCount)
            throw new ArgumentException();
        AccoutingGroups = accountingGroups;
    }

    public override Memory<byte> ToBytes()
    {
        var columns = AccoutingGroups.Select(ag => makeBools(ag)).ToArray();
        var payload = new byte[PayloadSize];
        // The loop walks all 576 bits. For example, group 1's VoltageRmsPhaseA is flag 9, so x =
        // 81, which is byte 10, bit 1 (0x02).
        for (int x = 0; x < PayloadSize * 8; x++)
        {
            var col = x / (ColumnSize * 8);
            var row = x % (ColumnSize * 8);
            if (columns[col][row])
                payload[x / 8] = (byte)(payload[x / 8] | (1 << (x % 8)));
        }
        return new byte[] { RegisterId }.Concat(payload).ToArray();
    }

    /// <summary>
    /// Returns 72 flags in wire order. The first nine and the last fifteen are always false, and
    /// the measurement kinds fill positions 9 to 56.
    /// </summary>
    private bool[] makeBools(AccountingGroupMeasurementKinds column)
    {
        return new[]
        {
            false, false, false, false, false, false, false, false,
            false, column.VoltageRmsPhaseA, column.VoltageRmsPhaseB, column.VoltageRmsPhaseC,
            column.AngleVoltageAB, column.AngleVoltageBC, column.AngleVoltageCA,
            column.CurrentRmsPhaseA, column.CurrentRmsPhaseB, column.CurrentRmsPhaseC,
            column.AngleCurrentVoltagePhaseA, column.AngleCurrentVoltagePhaseB, column.AngleCurrentVoltagePhaseC,
            column.PowerActivePhaseA, column.PowerActivePhaseB, column.PowerActivePhaseC,
            column.PowerActiveTotal, column.PowerActiveConsumedTotal, column.PowerActiveDeliveredTotal,
            column.PowerReactivePhaseA, column.PowerReactivePhaseB, column.PowerReactivePhaseC,
            column.PowerReactiveTotal, column.PowerReactiveConsumedTotal, column.PowerReactiveDeliveredTotal,
            column.PowerApparentPhaseA, column.PowerApparentPhaseB, column.PowerApparentPhaseC,
            column.PowerApparentTotal,
            column.PowerActiveLossesPhaseA, column.PowerActiveLossesPhaseB, column.PowerActiveLossesPhaseC,
            column.PowerActiveLossesTotal,
            column.PowerFactorActivePhaseA, column.PowerFactorActivePhaseB, column.PowerFactorActivePhaseC,
            column.PowerFactorActiveTotal,
            column.PowerFactorReactivePhaseA, column.PowerFactorReactivePhaseB, column.PowerFactorReactivePhaseC,
            column.PowerFactorReactiveTotal,
            column.Frequency,
            column.VoltageRmsTotal, column.CurrentRmsTotal, column.CurrentRmsReverse,
            column.AngleCurrentVoltageUSPD, column.VoltageLineAB, column.VoltageLineBC, column.VoltageLineCA,
            false, false, false, false, false, false, false, false, false, false, false, false, false, false, false,
        };
    }
}
