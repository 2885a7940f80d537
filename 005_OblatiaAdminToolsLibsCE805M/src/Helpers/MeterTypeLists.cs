using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Display names for the meter models a concentrator accepts, one array per firmware version. Each
/// entry is looked up once through Main.GetString with the key "MeterType_" plus the enum name, so
/// the strings are fixed in the language active when the class is first touched; switching language
/// later does not refresh them. The arrays hold only text, so any code mapping a selected index
/// back to a MeterType depends on this exact order. The 4.17 list repeats the 4.16 list in the same
/// order and appends four models at the end, which keeps indices shared by both versions identical;
/// new models should likewise go at the end. The arrays are public and writable element by element
/// despite readonly.
/// </summary>
public static class MeterTypeLists
{
    // Список приборов для прошивки 4.16
    public static readonly string[] MeterTypes_v4_16 =
    {
        Main.GetString($"MeterType_{MeterType.CE208}"),
        Main.GetString($"MeterType_{MeterType.CE303}"),
        Main.GetString($"MeterType_{MeterType.CE6803}"),
        Main.GetString($"MeterType_{MeterType.CE208S3}"),
        Main.GetString($"MeterType_{MeterType.CE303S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE301}"),
        Main.GetString($"MeterType_{MeterType.CE301S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE307S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE308S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE6801S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE301S4_145}"),
        Main.GetString($"MeterType_{MeterType.CE303S4_145}"),
        Main.GetString($"MeterType_{MeterType.CE6850M}"),
        Main.GetString($"MeterType_{MeterType.CE6850M2}"),
        Main.GetString($"MeterType_{MeterType.CE6850M3}"),
        Main.GetString($"MeterType_{MeterType.CE6851M}"),
        Main.GetString($"MeterType_{MeterType.CE6851M2}"),
        Main.GetString($"MeterType_{MeterType.CE6851M3}"),
        Main.GetString($"MeterType_{MeterType.CE6850M2_05}"),
        Main.GetString($"MeterType_{MeterType.CE6851M2_05}"),
        Main.GetString($"MeterType_{MeterType.CE208_R11}"),
        Main.GetString($"MeterType_{MeterType.CE303_R11}"),
        Main.GetString($"MeterType_{MeterType.CE6803_R11}"),
        Main.GetString($"MeterType_{MeterType.CE307_R11}"),
        Main.GetString($"MeterType_{MeterType.CE308_R11}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R11}"),
        Main.GetString($"MeterType_{MeterType.CE208_R12}"),
        Main.GetString($"MeterType_{MeterType.CE303_R12}"),
        Main.GetString($"MeterType_{MeterType.CE301_R31}"),
        Main.GetString($"MeterType_{MeterType.CE307_R31}"),
        Main.GetString($"MeterType_{MeterType.CE308_R31}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R31}"),
        Main.GetString($"MeterType_{MeterType.CE303_R33}"),
        Main.GetString($"MeterType_{MeterType.CE303_R34}"),
        Main.GetString($"MeterType_{MeterType.CE301_R33}"),
        Main.GetString($"MeterType_{MeterType.CE307_R33}"),
        Main.GetString($"MeterType_{MeterType.CE308_R33}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R33}"),
        Main.GetString($"MeterType_{MeterType.CE308_D11}"),
        Main.GetString($"MeterType_{MeterType.CE308_R5}"),
        Main.GetString($"MeterType_{MeterType.CE308_R6}"),
        Main.GetString($"MeterType_{MeterType.CE301_R34}"),
        Main.GetString($"MeterType_{MeterType.CE307_R34}"),
        Main.GetString($"MeterType_{MeterType.CE308_R34}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R34}")
    };

    // Список приборов для прошивки 4.17
    public static readonly string[] MeterTypes_v4_17 =
    {
        Main.GetString($"MeterType_{MeterType.CE208}"),
        Main.GetString($"MeterType_{MeterType.CE303}"),
        Main.GetString($"MeterType_{MeterType.CE6803}"),
        Main.GetString($"MeterType_{MeterType.CE208S3}"),
        Main.GetString($"MeterType_{MeterType.CE303S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE301}"),
        Main.GetString($"MeterType_{MeterType.CE301S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE307S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE308S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE6801S3_145}"),
        Main.GetString($"MeterType_{MeterType.CE301S4_145}"),
        Main.GetString($"MeterType_{MeterType.CE303S4_145}"),
        Main.GetString($"MeterType_{MeterType.CE6850M}"),
        Main.GetString($"MeterType_{MeterType.CE6850M2}"),
        Main.GetString($"MeterType_{MeterType.CE6850M3}"),
        Main.GetString($"MeterType_{MeterType.CE6851M}"),
        Main.GetString($"MeterType_{MeterType.CE6851M2}"),
        Main.GetString($"MeterType_{MeterType.CE6851M3}"),
        Main.GetString($"MeterType_{MeterType.CE6850M2_05}"),
        Main.GetString($"MeterType_{MeterType.CE6851M2_05}"),
        Main.GetString($"MeterType_{MeterType.CE208_R11}"),
        Main.GetString($"MeterType_{MeterType.CE303_R11}"),
        Main.GetString($"MeterType_{MeterType.CE6803_R11}"),
        Main.GetString($"MeterType_{MeterType.CE307_R11}"),
        Main.GetString($"MeterType_{MeterType.CE308_R11}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R11}"),
        Main.GetString($"MeterType_{MeterType.CE208_R12}"),
        Main.GetString($"MeterType_{MeterType.CE303_R12}"),
        Main.GetString($"MeterType_{MeterType.CE301_R31}"),
        Main.GetString($"MeterType_{MeterType.CE307_R31}"),
        Main.GetString($"MeterType_{MeterType.CE308_R31}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R31}"),
        Main.GetString($"MeterType_{MeterType.CE303_R33}"),
        Main.GetString($"MeterType_{MeterType.CE303_R34}"),
        Main.GetString($"MeterType_{MeterType.CE301_R33}"),
        Main.GetString($"MeterType_{MeterType.CE307_R33}"),
        Main.GetString($"MeterType_{MeterType.CE308_R33}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R33}"),
        Main.GetString($"MeterType_{MeterType.CE308_D11}"),
        Main.GetString($"MeterType_{MeterType.CE308_R5}"),
        Main.GetString($"MeterType_{MeterType.CE308_R6}"),
        Main.GetString($"MeterType_{MeterType.CE301_R34}"),
        Main.GetString($"MeterType_{MeterType.CE307_R34}"),
        Main.GetString($"MeterType_{MeterType.CE308_R34}"),
        Main.GetString($"MeterType_{MeterType.CE6801_R34}"),
        Main.GetString($"MeterType_{MeterType.CE302}"),
        Main.GetString($"MeterType_{MeterType.CE309}"),
        Main.GetString($"MeterType_{MeterType.CE301R5}"),
        Main.GetString($"MeterType_{MeterType.CE302R5}")
    };
}
