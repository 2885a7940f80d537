using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Display names for the meter models a concentrator accepts, one array per firmware version: the
/// driver's MeterType names in order, each looked up through Main.GetString with the key
/// "MeterType_" plus the name, so a selected index maps back to a MeterType by position
/// (UserDataHelper.ParseEnumByIndex). The strings are fixed in the language active when the class
/// is first touched.
/// </summary>
public static class MeterTypeLists
{
    // Список приборов для прошивки 4.16
    public static readonly string[] MeterTypes_v4_16 = Enum.GetNames<MeterType>().Select(x => Main.GetString($"MeterType_{x}")).ToArray();

    // Список приборов для прошивки 4.17
    public static readonly string[] MeterTypes_v4_17 = Enum.GetNames<MeterType>().Select(x => Main.GetString($"MeterType_{x}")).ToArray();
}
