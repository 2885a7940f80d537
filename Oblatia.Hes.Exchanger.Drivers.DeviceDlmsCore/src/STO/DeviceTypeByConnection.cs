namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;

/// <summary>
/// Типы приборов по подключению
/// </summary>
internal enum DeviceTypeByConnection : uint
{
    /// <summary>
    /// Values 0 and 1 describe the same rating but stay distinct codes.
    /// </summary>
    mod_57_5_10 = 0,     // 57В, 5(10)A
    mod_57_5_10_2 = 1,     // 57В, 5(10)A
    mod_230_5_10 = 2,     // 230В, 5(10)A
    mod_230_5_60_35 = 3,     // 230В, 5(60)A или 0,35(7)А
    mod_230_5_80_16 = 4,     // 230В, 5(80)A или 0,8(1,6)А
    mod_230_5_100_10 = 5,     // 230В, 5(100)A или 10(100)А
    mod_RSVD_6 = 6, // 230V 0.8(1.6)А ПТО по фазамОСТАВИЛИ В СПОДЭСЕ

    /// <summary>
    /// Values 9 to 14 are not defined. A raw value in that range casts without error but matches no
    /// member.
    /// </summary>
    mod_RSVD_7 = 7, // 230В, 5(100)A или 10(100)А старый
    mod_230_5_100_16 = 8, // 230В, 5(100)А, или 10(200)А
    mod_RSVD_15 = 15,
}

/// <summary>
/// Типы приборов по подключению для АРОН- схемы
/// </summary>
internal enum DeviceTypeByConnectionForAronScheme : byte
{
    /// <summary>
    /// Zero means no connection type is set.
    /// </summary>
    mod_VOID = 0, // Пустой
    mod_6k_5_100 = 1, //«3x230/400В, 5(100)А»
    mod_6k_10_200 = 2, // «3x230/400В, 10(200)А»
    mod_6k_20_200 = 3, // «3x230/400В, 20(200)А»
    mod_6k_30_400 = 4, // «3x230/400В, 30(200)А»
    mod_10k_5_100 = 5, // «3x400/690В, 5(100)А»
    mod_10k_10_200 = 6, // «3x400/690В, 10(200)А»
    mod_10k_20_200 = 7, // «3x400/690В, 20(200)А»
    mod_10k_30_400 = 8, // «3x400/690В, 30(200)А»
    mod_RSVD_15 = 0xF,
}
