namespace Oblatia.Hes.Exchanger.Drivers.CCO_376._2.Enums;

/// <summary>
/// Рабочее состояние ретранслятора (DT1 в области данных 02H/01H).
/// </summary>
public enum WorkingStatus : byte
{
    /// <summary>Простой.</summary>
    Idle = 0,

    /// <summary>На регистрации слейвов.</summary>
    SlaveRegistration = 1,

    /// <summary>На обновлении IAP.</summary>
    IapUpdating = 2,

    /// <summary>Прочее состояние.</summary>
    Other = 3,
}
