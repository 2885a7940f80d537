/*
 * Decodes a reply that carries, for each of eight accounting groups, a set of flags telling which
 * measurement kinds are enabled. The constructor cuts the input into eight 9-byte blocks and turns
 * each block into a BitArray. It then copies bits 9 through 56 of that array into one
 * AccountingGroupMeasurementKinds object per group, in the fixed order of its properties. The
 * result is exposed through AccountingGroups, indexed by group number 0 to 7.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups
{
    /// <summary>
    /// Plain holder of 48 flags for one group; a true value means the matching bit was set in that
    /// group's block.
    /// </summary>
    public class AccountingGroupMeasurementKinds
    {
        public bool VoltageRmsPhaseA { get; set; }
        public bool VoltageRmsPhaseB { get; set; }
        public bool VoltageRmsPhaseC { get; set; }
        public bool AngleVoltageAB { get; set; }
        public bool AngleVoltageBC { get; set; }
        public bool AngleVoltageCA { get; set; }
        public bool CurrentRmsPhaseA { get; set; }
        public bool CurrentRmsPhaseB { get; set; }
        public bool CurrentRmsPhaseC { get; set; }
        public bool AngleCurrentVoltagePhaseA { get; set; }
        public bool AngleCurrentVoltagePhaseB { get; set; }
        public bool AngleCurrentVoltagePhaseC { get; set; }
        public bool PowerActivePhaseA { get; set; }
        public bool PowerActivePhaseB { get; set; }
        public bool PowerActivePhaseC { get; set; }
        public bool PowerActiveTotal { get; set; }
        public bool PowerActiveConsumedTotal { get; set; }
        public bool PowerActiveDeliveredTotal { get; set; }
        public bool PowerReactivePhaseA { get; set; }
        public bool PowerReactivePhaseB { get; set; }
        public bool PowerReactivePhaseC { get; set; }
        public bool PowerReactiveTotal { get; set; }
        public bool PowerReactiveConsumedTotal { get; set; }
        public bool PowerReactiveDeliveredTotal { get; set; }
        public bool PowerApparentPhaseA { get; set; }
        public bool PowerApparentPhaseB { get; set; }
        public bool PowerApparentPhaseC { get; set; }
        public bool PowerApparentTotal { get; set; }
        public bool PowerActiveLossesPhaseA { get; set; }
        public bool PowerActiveLossesPhaseB { get; set; }
        public bool PowerActiveLossesPhaseC { get; set; }
        public bool PowerActiveLossesTotal { get; set; }
        public bool PowerFactorActivePhaseA { get; set; }
        public bool PowerFactorActivePhaseB { get; set; }
        public bool PowerFactorActivePhaseC { get; set; }
        public bool PowerFactorActiveTotal { get; set; }
        public bool PowerFactorReactivePhaseA { get; set; }
        public bool PowerFactorReactivePhaseB { get; set; }
        public bool PowerFactorReactivePhaseC { get; set; }
        public bool PowerFactorReactiveTotal { get; set; }
        public bool Frequency { get; set; }
        public bool VoltageRmsTotal { get; set; }
        public bool CurrentRmsTotal { get; set; }
        public bool CurrentRmsReverse { get; set; }
        public bool AngleCurrentVoltageUSPD { get; set; }
        public bool VoltageLineAB { get; set; }
        public bool VoltageLineBC { get; set; }
        public bool VoltageLineCA { get; set; }
    }


    public class CEAR_ACC_GRPS_MSR_KINDS_ANSWER
    {
        /// <summary>
        /// The eight-element initializer is only a default, because the constructor replaces the
        /// whole array with the decoded one.
        /// </summary>
        public AccountingGroupMeasurementKinds[] AccountingGroups { get; } = new AccountingGroupMeasurementKinds[8];

        /// <summary>
        /// The input needs at least 72 bytes (8 × 9). A shorter buffer makes Slice throw
        /// ArgumentOutOfRangeException at the first group that does not fit, and bytes past offset
        /// 72 are ignored.
        /// </summary>
        public CEAR_ACC_GRPS_MSR_KINDS_ANSWER(Memory<byte> bytes)
        {
            var span = bytes.Span;
            var list = new AccountingGroupMeasurementKinds[8];
            for (int i = 0; i < 8; i++)
            {
                // Group i occupies bytes 9*i to 9*i+8, so group 3 uses offsets 27–35. BitArray
                // numbers bits least-significant first, so index n is bit n % 8 of byte n / 8
                // within the block.
                var bitArray = new System.Collections.BitArray(span.Slice(9 * i, 9).ToArray());
                list[i] = new AccountingGroupMeasurementKinds();
                // Decoding starts at index 9, which is bit 1 (mask 0x02) of the block's second
                // byte, so the whole first byte and bit 0 of the second are not read.
                list[i].VoltageRmsPhaseA = bitArray[9];
                list[i].VoltageRmsPhaseB = bitArray[10];
                list[i].VoltageRmsPhaseC = bitArray[11];
                list[i].AngleVoltageAB = bitArray[12];
                list[i].AngleVoltageBC = bitArray[13];
                list[i].AngleVoltageCA = bitArray[14];
                list[i].CurrentRmsPhaseA = bitArray[15];
                list[i].CurrentRmsPhaseB = bitArray[16];
                list[i].CurrentRmsPhaseC = bitArray[17];
                list[i].AngleCurrentVoltagePhaseA = bitArray[18];
                list[i].AngleCurrentVoltagePhaseB = bitArray[19];
                list[i].AngleCurrentVoltagePhaseC = bitArray[20];
                list[i].PowerActivePhaseA = bitArray[21];
                list[i].PowerActivePhaseB = bitArray[22];
                list[i].PowerActivePhaseC = bitArray[23];
                // Index 24 is bit 0 of the fourth byte; each following property takes the next bit
                // in order.
                list[i].PowerActiveTotal = bitArray[24];
                list[i].PowerActiveConsumedTotal = bitArray[25];
                list[i].PowerActiveDeliveredTotal = bitArray[26];
                list[i].PowerReactivePhaseA = bitArray[27];
                list[i].PowerReactivePhaseB = bitArray[28];
                list[i].PowerReactivePhaseC = bitArray[29];
                list[i].PowerReactiveTotal = bitArray[30];
                list[i].PowerReactiveConsumedTotal = bitArray[31];
                list[i].PowerReactiveDeliveredTotal = bitArray[32];
                list[i].PowerApparentPhaseA = bitArray[33];
                list[i].PowerApparentPhaseB = bitArray[34];
                list[i].PowerApparentPhaseC = bitArray[35];
                list[i].PowerApparentTotal = bitArray[36];
                list[i].PowerActiveLossesPhaseA = bitArray[37];
                list[i].PowerActiveLossesPhaseB = bitArray[38];
                list[i].PowerActiveLossesPhaseC = bitArray[39];
                list[i].PowerActiveLossesTotal = bitArray[40];
                list[i].PowerFactorActivePhaseA = bitArray[41];
                list[i].PowerFactorActivePhaseB = bitArray[42];
                list[i].PowerFactorActivePhaseC = bitArray[43];
                list[i].PowerFactorActiveTotal = bitArray[44];
                list[i].PowerFactorReactivePhaseA = bitArray[45];
                list[i].PowerFactorReactivePhaseB = bitArray[46];
                list[i].PowerFactorReactivePhaseC = bitArray[47];
                list[i].PowerFactorReactiveTotal = bitArray[48];
                // Frequency sits at index 49, which is bit 1 of the seventh byte.
                list[i].Frequency = bitArray[49];
                list[i].VoltageRmsTotal = bitArray[50];
                list[i].CurrentRmsTotal = bitArray[51];
                list[i].CurrentRmsReverse = bitArray[52];
                list[i].AngleCurrentVoltageUSPD = bitArray[53];
                list[i].VoltageLineAB = bitArray[54];
                list[i].VoltageLineBC = bitArray[55];
                // The last flag, index 56, is bit 0 of the eighth byte (offset 7 in the block);
                // bits 57–71 are not read.
                list[i].VoltageLineCA = bitArray[56];
            }
            AccountingGroups = list;
        }
    }
}
