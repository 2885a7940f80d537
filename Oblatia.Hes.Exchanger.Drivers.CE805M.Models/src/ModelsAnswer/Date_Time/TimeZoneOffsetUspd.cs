/*
 * Maps each one-byte time zone code to a named member whose System.ComponentModel Description
 * attribute holds the GMT offset text, so a byte can be cast to the enum and shown as that text.
 * Codes run from 0 to 74 in rising order of offset. Several codes share one offset and are told
 * apart only by _A, _B and further suffixes.
 */
using System.ComponentModel;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Date_Time;

/// <summary>
/// Смещение временной зоны относительно среднего меридиана по Гринвичу
/// </summary>
public enum TimeZoneOffsetUspd : byte
{
    [Description("GMT-12:00")] Minus12 = 0,
    [Description("GMT-11:00")] Minus11 = 1,
    [Description("GMT-10:00")] Minus10 = 2,
    [Description("GMT-09:00")] Minus09 = 3,
    [Description("GMT-08:00")] Minus08 = 4,
    [Description("GMT-07:00")] Minus07 = 5,
    /// <summary>
    /// Codes 5, 6 and 7 all carry the text "GMT-07:00". Mapping an offset text back to a code is
    /// therefore ambiguous, because the same description belongs to more than one member.
    /// </summary>
    [Description("GMT-07:00")] Minus07_A = 6,
    [Description("GMT-07:00")] Minus07_B = 7,

    [Description("GMT-06:00")] Minus06 = 8,
    [Description("GMT-06:00")] Minus06_A = 9,
    [Description("GMT-06:00")] Minus06_B = 10,
    [Description("GMT-06:00")] Minus06_C = 11,

    [Description("GMT-05:00")] Minus05 = 12,
    [Description("GMT-05:00")] Minus05_A = 13,
    [Description("GMT-05:00")] Minus05_B = 14,

    [Description("GMT-04:00")] Minus04 = 15,
    [Description("GMT-04:00")] Minus04_A = 16,
    [Description("GMT-04:00")] Minus04_B = 17,

    /// <summary>
    /// Half-hour offsets get their own codes with a _30 suffix. Code 18 is GMT-03:30 and sits
    /// between the -04 and -03 groups, which keeps the codes in offset order.
    /// </summary>
    [Description("GMT-03:30")] Minus03_30 = 18,

    [Description("GMT-03:00")] Minus03 = 19,
    [Description("GMT-03:00")] Minus03_A = 20,
    [Description("GMT-03:00")] Minus03_B = 21,

    [Description("GMT-02:00")] Minus02 = 22,

    [Description("GMT-01:00")] Minus01 = 23,
    [Description("GMT-01:00")] Minus01_A = 24,

    /// <summary>
    /// Codes 25 and 26 both carry the bare text "GMT", with no "+00:00" suffix.
    /// </summary>
    [Description("GMT")] GMT = 25,
    [Description("GMT")] GMT_A = 26,

    [Description("GMT+01:00")] Plus01 = 27,
    [Description("GMT+01:00")] Plus01_A = 28,
    [Description("GMT+01:00")] Plus01_B = 29,
    [Description("GMT+01:00")] Plus01_C = 30,
    [Description("GMT+01:00")] Plus01_D = 31,

    [Description("GMT+02:00")] Plus02 = 32,
    [Description("GMT+02:00")] Plus02_A = 33,
    [Description("GMT+02:00")] Plus02_B = 34,
    [Description("GMT+02:00")] Plus02_C = 35,
    [Description("GMT+02:00")] Plus02_D = 36,
    [Description("GMT+02:00")] Plus02_E = 37,

    [Description("GMT+03:00")] Plus03 = 38,
    [Description("GMT+03:00")] Plus03_A = 39,
    [Description("GMT+03:00")] Plus03_B = 40,
    [Description("GMT+03:00")] Plus03_C = 41,

    [Description("GMT+03:30")] Plus03_30 = 42,

    [Description("GMT+04:00")] Plus04 = 43,
    [Description("GMT+04:00")] Plus04_A = 44,

    [Description("GMT+04:30")] Plus04_30 = 45,

    [Description("GMT+05:00")] Plus05 = 46,
    [Description("GMT+05:00")] Plus05_A = 47,

    [Description("GMT+05:30")] Plus05_30 = 48,

    /// <summary>
    /// Code 49 (GMT+05:45) is the only offset on a quarter hour.
    /// </summary>
    [Description("GMT+05:45")] Plus05_45 = 49,

    [Description("GMT+06:00")] Plus06 = 50,
    [Description("GMT+06:00")] Plus06_A = 51,
    [Description("GMT+06:00")] Plus06_B = 52,

    [Description("GMT+06:30")] Plus06_30 = 53,

    [Description("GMT+07:00")] Plus07 = 54,
    [Description("GMT+07:00")] Plus07_A = 55,

    [Description("GMT+08:00")] Plus08 = 56,
    [Description("GMT+08:00")] Plus08_A = 57,
    [Description("GMT+08:00")] Plus08_B = 58,
    [Description("GMT+08:00")] Plus08_C = 59,
    [Description("GMT+08:00")] Plus08_D = 60,

    [Description("GMT+09:00")] Plus09 = 61,
    [Description("GMT+09:00")] Plus09_A = 62,
    [Description("GMT+09:00")] Plus09_B = 63,

    /// <summary>
    /// Two codes, 64 and 65, share GMT+09:30; the second is named with a _30_A suffix.
    /// </summary>
    [Description("GMT+09:30")] Plus09_30 = 64,
    [Description("GMT+09:30")] Plus09_30_A = 65,

    [Description("GMT+10:00")] Plus10 = 66,
    [Description("GMT+10:00")] Plus10_A = 67,
    [Description("GMT+10:00")] Plus10_B = 68,
    [Description("GMT+10:00")] Plus10_C = 69,
    [Description("GMT+10:00")] Plus10_D = 70,

    [Description("GMT+11:00")] Plus11 = 71,

    [Description("GMT+12:00")] Plus12 = 72,
    [Description("GMT+12:00")] Plus12_A = 73,

    /// <summary>
    /// Code 74 is the highest. A byte from 75 to 255 still casts to this enum, but it matches no
    /// member and has no Description attribute.
    /// </summary>
    [Description("GMT+13:00")] Plus13 = 74
}
