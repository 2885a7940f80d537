/*
 * Converts the eleven modem kinds in both directions between the driver's ModemType and the local
 * ModemTypeListEnum, pairing members that have the same name. The local enum stands in for the
 * driver enum on this side, and the second method restores the driver value. The mapping includes
 * the Inactive and NotPresent states as well as actual modem models. Any value without an arm
 * throws ArgumentOutOfRangeException rather than passing through unmapped.
 */
using Oblatia.AdminTools.Libs.CE805M.Common.Enums;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.CommChannels;

namespace Oblatia.AdminTools.Libs.CE805M.Common.Mappers
{
    public static class ModemTypeEnumMapper
    {
        /// <summary>
        /// Maps a driver ModemType to its local counterpart; for example, ModemType.ModemCE850
        /// becomes ModemTypeListEnum.ModemCE850.
        /// </summary>
        public static ModemTypeListEnum ToModemTypeList(this ModemType modemType)
        {
            // A new modem added to only one enum, or to only one of these two switches, makes that
            // value throw here.
            return modemType switch
            {
                ModemType.Inactive =>
                    ModemTypeListEnum.Inactive,
                ModemType.NotPresent =>
                    ModemTypeListEnum.NotPresent,
                ModemType.RadioModemCE831C103 =>
                    ModemTypeListEnum.RadioModemCE831C103,
                ModemType.PLCModemCE832C5 =>
                    ModemTypeListEnum.PLCModemCE832C5,
                ModemType.PLCRadioModemCE836C1 =>
                    ModemTypeListEnum.PLCRadioModemCE836C1,
                ModemType.Nero3Router =>
                    ModemTypeListEnum.Nero3Router,
                ModemType.PLCModemCE838839 =>
                    ModemTypeListEnum.PLCModemCE838839,
                ModemType.ModemCE850 =>
                    ModemTypeListEnum.ModemCE850,
                ModemType.WitlinkModem =>
                    ModemTypeListEnum.WitlinkModem,
                ModemType.WiSUNModem =>
                    ModemTypeListEnum.WiSUNModem,
                ModemType.PLCModemCE860 =>
                    ModemTypeListEnum.PLCModemCE860,
                _ => throw new ArgumentOutOfRangeException(nameof(modemType)),
            };
        }

        /// <summary>
        /// Mirrors ToModemTypeList arm for arm, so the eleven arms in the two switches must stay in
        /// step for round trips to hold.
        /// </summary>
        public static ModemType ToModemTypeEnum(this ModemTypeListEnum modemTypeListEnum)
        {
            return modemTypeListEnum switch
            {
                ModemTypeListEnum.Inactive =>
                    ModemType.Inactive,
                ModemTypeListEnum.NotPresent =>
                    ModemType.NotPresent,
                ModemTypeListEnum.RadioModemCE831C103 =>
                    ModemType.RadioModemCE831C103,
                ModemTypeListEnum.PLCModemCE832C5 =>
                    ModemType.PLCModemCE832C5,
                ModemTypeListEnum.PLCRadioModemCE836C1 =>
                    ModemType.PLCRadioModemCE836C1,
                ModemTypeListEnum.Nero3Router =>
                    ModemType.Nero3Router,
                ModemTypeListEnum.PLCModemCE838839 =>
                    ModemType.PLCModemCE838839,
                ModemTypeListEnum.ModemCE850 =>
                    ModemType.ModemCE850,
                ModemTypeListEnum.WitlinkModem =>
                    ModemType.WitlinkModem,
                ModemTypeListEnum.WiSUNModem =>
                    ModemType.WiSUNModem,
                ModemTypeListEnum.PLCModemCE860 =>
                    ModemType.PLCModemCE860,
                _ => throw new ArgumentOutOfRangeException(nameof(modemTypeListEnum)),
            };
        }
    }
}
