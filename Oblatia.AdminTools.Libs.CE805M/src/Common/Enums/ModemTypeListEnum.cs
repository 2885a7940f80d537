/*
 * Modem kinds selectable for the device, starting with inactive and not-present states, valued by
 * position from zero.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum ModemTypeListEnum
{
    Inactive,
    NotPresent,
    RadioModemCE831C103,
    PLCModemCE832C5,
    PLCRadioModemCE836C1,
    Nero3Router,
    PLCModemCE838839,
    ModemCE850,
    WitlinkModem,
    WiSUNModem,
    PLCModemCE860,
}
