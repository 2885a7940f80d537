namespace Oblatia.AdminTools.Libs.CE841.Common;

public static class ConstantsCco
{
    public const string HasCcoValue = "CCO"; // Значение CCO из таблицы метки Состояния

    /// <summary>
    /// Batch and size limits used outside this file; no check against them is shown here.
    /// </summary>
    public const int MaxPerBatch = 20;

    /// <summary>
    /// Twelve nines address every concentrator at once in group mode.
    /// </summary>
    public const string
        SlaveBroadcastTransmission = "999999999999"; //Широковещательная передача команд на все УСПД в групповом режиме

    public const int MaxBytes = 600;

    /// <summary>
    /// Inclusive bounds; the subnet number fits in an unsigned 16-bit value.
    /// </summary>
    public const long MinSubnetNumber = 1;
    public const long MaxSubnetNumber = 65535; //Ограничения Номера подсети

    public const long MinReRegistrNodeCommunic = 0;
    public const long MaxReRegistrNodeCommunic = 24; //Ограничения для Период передачи проверочных пакетов Hello
    public const long MinReRegistrNodeBeacon = 0;
    public const long MaxReRegistrNodeBeacon = 1440; //Ограничения для Период передачи проверочных пакетов Beacon
    public const long MinSettingTransmission = 10;
    public const long MaxSettingTransmission = 1440; //Ограничения на период сеанса связи с УСПД
    public const long MinSettingNodeMonitoring = 1;
    public const long MaxSettingNodeMonitoring = 255; //Ограничения на счётчик режима CCO

    /// <summary>
    /// Each pair is an inclusive PAN ID range: 0x01-0xFF, then one 256-value block starting every
    /// 0x400 (1024) up to 0x2400. A value like 0x0300 (768) falls outside all of them.
    /// </summary>
    public static readonly (int MinValue, int MaxValue)[] AllowedPanIdRanges =
    {
        (0x01, 0xFF), // 1-255
        (0x0400, 0x04FF), // 1024-1279
        (0x0800, 0x08FF), // 2048-2303
        (0x0C00, 0x0CFF), // 3072-3327
        (0x1000, 0x10FF), // 4096-4351
        (0x1400, 0x14FF), // 5120-5375
        (0x1800, 0x18FF), // 6144-6399
        (0x1C00, 0x1CFF), // 7168-7423
        (0x2000, 0x20FF), // 8192-8447
        (0x2400, 0x24FF) // 9216-9471
    };
}
