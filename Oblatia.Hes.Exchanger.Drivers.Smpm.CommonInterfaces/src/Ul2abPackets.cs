/*
 * Holds named special values for WeekSeas month, seconds and year fields, with a separate
 * NotDefined number for each field.
 */
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets
{
    #region enum
    /// <summary>
    /// Members are listed in falling order, but each has an explicit value, so 13, 14 and 15 stay
    /// fixed.
    /// </summary>
    public enum WeekSeasMonValues
    {
        NotDefined = 15,
        SummerTimeStart = 14,
        SummerTimeEnd = 13,
    }

    public enum WeekSeasSecondsValues
    {
        NotDefined = 63
    }

    public enum WeekSeasYearValues
    {
        NotDefined = 4095
    }
    #endregion
}
