/*
 * Byte-sized command codes. Members without an explicit value continue from the one before, and
 * the hex codes are not listed in numeric order.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models
{
    public enum CommandId : byte
    {
        /// <summary>
        ///   отправляется SEED[41]
        /// </summary>
        CMD_GET_SEED = 1,
        /// <summary>
        ///   отправляется CBC[16]
        /// </summary>
        CMD_LOGIN = 2,
        /// <summary>
        /// These take implicit values: CMD_LOGOUT is 3, CMD_R_TIME is 4 and CMD_W_TIME is 5. No
        /// codes from 6 to 9 are named.
        /// </summary>
        CMD_LOGOUT,
        CMD_R_TIME,
        CMD_W_TIME,
        CMD_W_REG = 10,
        CEAC_R_CONFIG_SUMMARY = 0x45,
        CEAC_R_DIRECT_ACCESS_STATE = 0x33,
        CEAC_DIRECT_ACCESS_CONTROL = 0x34,
        CEAC_R_EXCH_RESULTS_AUDIT = 0x36
    }
}
