/*
 * Names the one-byte page number that selects which device log to read. With the string converter,
 * the value is written to JSON as that name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_USPD_LOG_
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LogPage : byte
    {
        OLP_ON_OFF = 0x00,
        OLP_ACCESS = 0x01,
        OLP_ERASE_DATA = 0x02,
        OLP_TIME_SETTINGS = 0x03,
        OLP_WRITE_TIME = 0x04,
        OLP_TIME_CORR = 0x05,
        OLP_USERS_SETTINGS = 0x06,
        OLP_GENERAL_SETTINGS = 0x07,
        OLP_IDCS_SETTINGS = 0x08,
        OLP_IDCS_STATE_CHANGE = 0x09,
        /// <summary>
        /// The numbering skips 0x0A, 0x0C, 0x0D, 0x0F to 0x12 and 0x18. A byte with one of these
        /// values casts to an unnamed value.
        /// </summary>
        OLP_MWDI_SETTINGS = 0x0B,
        OLP_ALARM_SETTINGS = 0x0E,
        OLP_TASKS_SETTINGS = 0x13,
        OLP_PROFILES_SETTINGS = 0x14,
        OLP_TARIFFS_SETTINGS = 0x15,
        OLP_POWER = 0x16,
        OLP_GSMMODULE_SETTINGS = 0x17,
        OLP_AGS = 0x19,
        OLP_CDS_PARAMETERS = 0x1A,
        OLP_EWCDS_PARAMETERS = 0x1B,
        OLP_SELFTEST = 0x1C
    }
}
