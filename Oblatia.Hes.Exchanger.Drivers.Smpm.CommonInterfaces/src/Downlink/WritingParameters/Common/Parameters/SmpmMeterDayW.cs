/*
 * Holds one day-profile switch point (hour, minute and tariff) and checks it against clock ranges
 * rather than bit widths: hour 0–23, minute 0–59, tariff 0–4.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

public class SmpmMeterDayW
{
    // Common parameters
    public const int SmpmMeterDayWCount = 6;

    public SmpmMeterDayW(byte hh, byte mm, byte tar)
    {
        Hh = hh;
        Mm = mm;
        Tar = tar;
    }

    public SmpmMeterDayW()
    {
    }

    public byte Hh { get; set; }
    public byte Mm { get; set; }
    public byte Tar { get; set; }

    public static bool SmpmValidateMeterDay(SmpmMeterDayW smpmMeterDay)
    {
        // Валидация для каждого параметра типа SmpmMeterDayW
        return SmpmValidateHh(smpmMeterDay.Hh) &&
               SmpmValidateMm(smpmMeterDay.Mm) &&
               SmpmValidateTar(smpmMeterDay.Tar);
    }

    private static bool SmpmValidateHh(byte hh)
    {
        return hh is >= 0 and < 24;
    }

    private static bool SmpmValidateMm(byte mm)
    {
        return mm is >= 0 and < 60;
    }

    private static bool SmpmValidateTar(byte tar)
    {
        return tar is >= 0 and <= 4;
    }
}
