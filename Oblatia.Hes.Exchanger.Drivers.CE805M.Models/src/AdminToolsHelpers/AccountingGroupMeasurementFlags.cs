/*
 * Translates between two shapes of the same accounting-group assignment: a row per measurement,
 * where each of the 48 AccountingGroupFlags properties holds the groups that measurement belongs
 * to, and eight AccountingGroupMeasurementKinds columns, one per group, each with a bool per
 * measurement. Convert walks the groups AG1 to AG8 in order and builds each column by testing
 * every row with HasFlag. ConvertBack goes the other way: for one property name at a time,
 * GetNthRow scans columns 0 to 7 and turns each true into the bit at that column's index. No state
 * is kept between calls, and both directions read or build whole objects. Adding a measurement
 * therefore means adding a property here, an assignment in both GetNthColumn and ConvertBack, and
 * a same-named bool on AccountingGroupMeasurementKinds.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.AccountingGroups;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.AdminToolsHelpers
{
    /// <summary>
    /// Holds, for each measurement, one byte of group flags; Convert and ConvertBack turn these
    /// rows into eight per-group columns and back.
    /// </summary>
    public class AccountingGroupsMeasurementFlags
    {
        /// <summary>
        /// Each property is one row holding the set of groups in which a measurement takes part.
        /// The same name must exist as a bool on AccountingGroupMeasurementKinds, because
        /// GetNthColumn assigns to it directly and ConvertBack finds it through nameof and then
        /// reflection.
        /// </summary>
        public AccountingGroupFlags VoltageRmsPhaseA { get; set; }

        public AccountingGroupFlags VoltageRmsPhaseB { get; set; }

        public AccountingGroupFlags VoltageRmsPhaseC { get; set; }

        public AccountingGroupFlags AngleVoltageAB { get; set; }

        public AccountingGroupFlags AngleVoltageBC { get; set; }

        public AccountingGroupFlags AngleVoltageCA { get; set; }

        public AccountingGroupFlags CurrentRmsPhaseA { get; set; }

        public AccountingGroupFlags CurrentRmsPhaseB { get; set; }

        public AccountingGroupFlags CurrentRmsPhaseC { get; set; }

        public AccountingGroupFlags AngleCurrentVoltagePhaseA { get; set; }

        public AccountingGroupFlags AngleCurrentVoltagePhaseB { get; set; }

        public AccountingGroupFlags AngleCurrentVoltagePhaseC { get; set; }

        public AccountingGroupFlags PowerActivePhaseA { get; set; }

        public AccountingGroupFlags PowerActivePhaseB { get; set; }

        public AccountingGroupFlags PowerActivePhaseC { get; set; }

        public AccountingGroupFlags PowerActiveTotal { get; set; }

        public AccountingGroupFlags PowerActiveConsumedTotal { get; set; }

        public AccountingGroupFlags PowerActiveDeliveredTotal { get; set; }

        public AccountingGroupFlags PowerReactivePhaseA { get; set; }

        public AccountingGroupFlags PowerReactivePhaseB { get; set; }

        public AccountingGroupFlags PowerReactivePhaseC { get; set; }

        public AccountingGroupFlags PowerReactiveTotal { get; set; }

        public AccountingGroupFlags PowerReactiveConsumedTotal { get; set; }

        public AccountingGroupFlags PowerReactiveDeliveredTotal { get; set; }

        public AccountingGroupFlags PowerApparentPhaseA { get; set; }

        public AccountingGroupFlags PowerApparentPhaseB { get; set; }

        public AccountingGroupFlags PowerApparentPhaseC { get; set; }

        public AccountingGroupFlags PowerApparentTotal { get; set; }

        public AccountingGroupFlags PowerActiveLossesPhaseA { get; set; }

        public AccountingGroupFlags PowerActiveLossesPhaseB { get; set; }

        public AccountingGroupFlags PowerActiveLossesPhaseC { get; set; }

        public AccountingGroupFlags PowerActiveLossesTotal { get; set; }

        public AccountingGroupFlags PowerFactorActivePhaseA { get; set; }

        public AccountingGroupFlags PowerFactorActivePhaseB { get; set; }

        public AccountingGroupFlags PowerFactorActivePhaseC { get; set; }

        public AccountingGroupFlags PowerFactorActiveTotal { get; set; }

        public AccountingGroupFlags PowerFactorReactivePhaseA { get; set; }

        public AccountingGroupFlags PowerFactorReactivePhaseB { get; set; }

        public AccountingGroupFlags PowerFactorReactivePhaseC { get; set; }

        public AccountingGroupFlags PowerFactorReactiveTotal { get; set; }

        /// <summary>
        /// The rows after the per-phase blocks follow the same rule. A property added here that is
        /// left out of both initializers below is ignored by Convert, and on objects built by
        /// ConvertBack it keeps its default value of no groups.
        /// </summary>
        public AccountingGroupFlags Frequency { get; set; }

        public AccountingGroupFlags VoltageRmsTotal { get; set; }

        public AccountingGroupFlags CurrentRmsTotal { get; set; }

        public AccountingGroupFlags CurrentRmsReverse { get; set; }

        public AccountingGroupFlags AngleCurrentVoltageUSPD { get; set; }

        public AccountingGroupFlags VoltageLineAB { get; set; }

        public AccountingGroupFlags VoltageLineBC { get; set; }

        /// <summary>
        /// VoltageLineCA is the last of the 48 rows. The property list, GetNthColumn and
        /// ConvertBack each name all 48 in this same order, but only the names tie them together,
        /// so reordering one list changes nothing.
        /// </summary>
        public AccountingGroupFlags VoltageLineCA { get; set; }

        /// <summary>
        /// Returns exactly eight columns in the order AG1..AG8, so index i belongs to AG(i+1);
        /// ConvertBack reads them by that same index.
        /// </summary>
        public AccountingGroupMeasurementKinds[] Convert()
        {
            // The array order fixes the column index: position 0 is AG1 and position 7 is AG8.
            // GetNthRow reverses this by turning column i into bit 1 << i. So Convert followed by
            // ConvertBack returns the same rows only when each AG(i+1) equals 1 << i and the rows
            // hold no other bits. Reordering this list, or the enum values, changes which group
            // each column stands for on the way back.
            return new AccountingGroupFlags[] {
                AccountingGroupFlags.AG1,
                AccountingGroupFlags.AG2,
                AccountingGroupFlags.AG3,
                AccountingGroupFlags.AG4,
                AccountingGroupFlags.AG5,
                AccountingGroupFlags.AG6,
                AccountingGroupFlags.AG7,
                AccountingGroupFlags.AG8,
                }
                .Select(p =>
                {
                    // Each column says, for every measurement, whether that group's flag is set in
                    // the measurement's row.
                    return GetNthColumn(p);

                }).ToArray();
        }

        /// <summary>
        /// Builds one column by testing every row with HasFlag for a single group; a row holding
        /// several groups answers true in each of them.
        /// </summary>
        private AccountingGroupMeasurementKinds GetNthColumn(AccountingGroupFlags grp)
        {
            // Each assignment reads only this instance's row and the single group passed in, and
            // every call builds a new object. The eight columns from Convert are therefore
            // separate instances that can be edited without touching the source rows. Example: if
            // VoltageRmsPhaseA holds AG1 | AG3, the AG1 and AG3 columns get true for it and the
            // other six get false.
            return new()
            {
                VoltageRmsPhaseA = VoltageRmsPhaseA.HasFlag(grp),
                VoltageRmsPhaseB = VoltageRmsPhaseB.HasFlag(grp),
                VoltageRmsPhaseC = VoltageRmsPhaseC.HasFlag(grp),
                AngleVoltageAB = AngleVoltageAB.HasFlag(grp),
                AngleVoltageBC = AngleVoltageBC.HasFlag(grp),
                AngleVoltageCA = AngleVoltageCA.HasFlag(grp),
                CurrentRmsPhaseA = CurrentRmsPhaseA.HasFlag(grp),
                CurrentRmsPhaseB = CurrentRmsPhaseB.HasFlag(grp),
                CurrentRmsPhaseC = CurrentRmsPhaseC.HasFlag(grp),
                AngleCurrentVoltagePhaseA = AngleCurrentVoltagePhaseA.HasFlag(grp),
                AngleCurrentVoltagePhaseB = AngleCurrentVoltagePhaseB.HasFlag(grp),
                AngleCurrentVoltagePhaseC = AngleCurrentVoltagePhaseC.HasFlag(grp),
                PowerActivePhaseA = PowerActivePhaseA.HasFlag(grp),
                PowerActivePhaseB = PowerActivePhaseB.HasFlag(grp),
                PowerActivePhaseC = PowerActivePhaseC.HasFlag(grp),
                PowerActiveTotal = PowerActiveTotal.HasFlag(grp),
                PowerActiveConsumedTotal = PowerActiveConsumedTotal.HasFlag(grp),
                PowerActiveDeliveredTotal = PowerActiveDeliveredTotal.HasFlag(grp),
                PowerReactivePhaseA = PowerReactivePhaseA.HasFlag(grp),
                PowerReactivePhaseB = PowerReactivePhaseB.HasFlag(grp),
                PowerReactivePhaseC = PowerReactivePhaseC.HasFlag(grp),
                PowerReactiveTotal = PowerReactiveTotal.HasFlag(grp),
                PowerReactiveConsumedTotal = PowerReactiveConsumedTotal.HasFlag(grp),
                PowerReactiveDeliveredTotal = PowerReactiveDeliveredTotal.HasFlag(grp),
                PowerApparentPhaseA = PowerApparentPhaseA.HasFlag(grp),
                PowerApparentPhaseB = PowerApparentPhaseB.HasFlag(grp),
                PowerApparentPhaseC = PowerApparentPhaseC.HasFlag(grp),
                PowerApparentTotal = PowerApparentTotal.HasFlag(grp),
                PowerActiveLossesPhaseA = PowerActiveLossesPhaseA.HasFlag(grp),
                PowerActiveLossesPhaseB = PowerActiveLossesPhaseB.HasFlag(grp),
                PowerActiveLossesPhaseC = PowerActiveLossesPhaseC.HasFlag(grp),
                PowerActiveLossesTotal = PowerActiveLossesTotal.HasFlag(grp),
                PowerFactorActivePhaseA = PowerFactorActivePhaseA.HasFlag(grp),
                PowerFactorActivePhaseB = PowerFactorActivePhaseB.HasFlag(grp),
                PowerFactorActivePhaseC = PowerFactorActivePhaseC.HasFlag(grp),
                PowerFactorActiveTotal = PowerFactorActiveTotal.HasFlag(grp),
                PowerFactorReactivePhaseA = PowerFactorReactivePhaseA.HasFlag(grp),
                PowerFactorReactivePhaseB = PowerFactorReactivePhaseB.HasFlag(grp),
                PowerFactorReactivePhaseC = PowerFactorReactivePhaseC.HasFlag(grp),
                PowerFactorReactiveTotal = PowerFactorReactiveTotal.HasFlag(grp),
                Frequency = Frequency.HasFlag(grp),
                VoltageRmsTotal = VoltageRmsTotal.HasFlag(grp),
                CurrentRmsTotal = CurrentRmsTotal.HasFlag(grp),
                CurrentRmsReverse = CurrentRmsReverse.HasFlag(grp),
                AngleCurrentVoltageUSPD = AngleCurrentVoltageUSPD.HasFlag(grp),
                VoltageLineAB = VoltageLineAB.HasFlag(grp),
                VoltageLineBC = VoltageLineBC.HasFlag(grp),
                VoltageLineCA = VoltageLineCA.HasFlag(grp),
            };
        }


        /// <summary>
        /// Inverse of Convert: every row is rebuilt by looking up the same-named bool property in
        /// each column, so the property names of both types must stay identical.
        /// </summary>
        public static AccountingGroupsMeasurementFlags ConvertBack(AccountingGroupMeasurementKinds[] columns)
        {
            // The result is a new instance, and the input columns are only read. Each row's name
            // goes through nameof, so renaming or removing a property on
            // AccountingGroupMeasurementKinds fails at compile time here rather than as a failed
            // reflection lookup inside GetNthRow. Each of the 48 rows makes its own pass over the
            // eight columns.
            return new()
            {
                VoltageRmsPhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageRmsPhaseA)),
                VoltageRmsPhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageRmsPhaseB)),
                VoltageRmsPhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageRmsPhaseC)),
                AngleVoltageAB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleVoltageAB)),
                AngleVoltageBC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleVoltageBC)),
                AngleVoltageCA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleVoltageCA)),
                CurrentRmsPhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.CurrentRmsPhaseA)),
                CurrentRmsPhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.CurrentRmsPhaseB)),
                CurrentRmsPhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.CurrentRmsPhaseC)),
                AngleCurrentVoltagePhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleCurrentVoltagePhaseA)),
                AngleCurrentVoltagePhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleCurrentVoltagePhaseB)),
                AngleCurrentVoltagePhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleCurrentVoltagePhaseC)),
                PowerActivePhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActivePhaseA)),
                PowerActivePhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActivePhaseB)),
                PowerActivePhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActivePhaseC)),
                PowerActiveTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveTotal)),
                PowerActiveConsumedTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveConsumedTotal)),
                PowerActiveDeliveredTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveDeliveredTotal)),
                PowerReactivePhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactivePhaseA)),
                PowerReactivePhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactivePhaseB)),
                PowerReactivePhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactivePhaseC)),
                PowerReactiveTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactiveTotal)),
                PowerReactiveConsumedTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactiveConsumedTotal)),
                PowerReactiveDeliveredTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerReactiveDeliveredTotal)),
                PowerApparentPhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerApparentPhaseA)),
                PowerApparentPhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerApparentPhaseB)),
                PowerApparentPhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerApparentPhaseC)),
                PowerApparentTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerApparentTotal)),
                PowerActiveLossesPhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveLossesPhaseA)),
                PowerActiveLossesPhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveLossesPhaseB)),
                PowerActiveLossesPhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveLossesPhaseC)),
                PowerActiveLossesTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerActiveLossesTotal)),
                PowerFactorActivePhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorActivePhaseA)),
                PowerFactorActivePhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorActivePhaseB)),
                PowerFactorActivePhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorActivePhaseC)),
                PowerFactorActiveTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorActiveTotal)),
                PowerFactorReactivePhaseA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorReactivePhaseA)),
                PowerFactorReactivePhaseB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorReactivePhaseB)),
                PowerFactorReactivePhaseC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorReactivePhaseC)),
                PowerFactorReactiveTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.PowerFactorReactiveTotal)),
                Frequency = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.Frequency)),
                VoltageRmsTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageRmsTotal)),
                CurrentRmsTotal = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.CurrentRmsTotal)),
                CurrentRmsReverse = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.CurrentRmsReverse)),
                AngleCurrentVoltageUSPD = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.AngleCurrentVoltageUSPD)),
                VoltageLineAB = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageLineAB)),
                VoltageLineBC = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageLineBC)),
                VoltageLineCA = GetNthRow(columns, nameof(AccountingGroupMeasurementKinds.VoltageLineCA)),
            };

        }
        /// <summary>
        /// Reads the named bool property from columns 0..7 by reflection and packs the results into
        /// one byte. The array needs at least eight non-null entries or indexing throws; entries
        /// past the eighth are ignored. The name must resolve to a bool property, which nameof at
        /// the call sites keeps true at compile time.
        /// </summary>
        private static AccountingGroupFlags GetNthRow(AccountingGroupMeasurementKinds[] columns, string rowName)
        {
            // Starts from no groups, so a row that is false in every column comes back as 0.
            byte x = 0;
            // The bound of 8 matches both the eight columns Convert produces and the eight bits of
            // a byte. Because of that, 1 << i stays within 1 to 128 and the cast to byte loses
            // nothing. Example: if columns 0, 1 and 7 are true, x ends as 1 | 2 | 128 = 131.
            for (int i = 0; i < 8; i++)
            {
                // This is a reflection lookup per row and per column, 48 rows times 8 columns for
                // one ConvertBack.
                if ((bool)columns[i].GetType().GetProperty(rowName).GetValue(columns[i]))
                {
                    // Column i sets bit i: if only columns 0 and 2 are true, x becomes 1 | 4 = 5.
                    x |= (byte)(1 << i);
                }
            }

            // The byte is cast straight to the flags type, with no check against named values.
            // Since x can carry only bits 0 to 7, ConvertBack can never produce a group beyond the
            // eighth column, whatever the enum defines.
            return (AccountingGroupFlags)x;
        }
    }
}
