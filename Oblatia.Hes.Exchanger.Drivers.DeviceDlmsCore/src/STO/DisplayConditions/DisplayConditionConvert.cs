/*
 * Translates between a 16-bit display-condition word and individual DisplayConditionItem settings
 * for each meter type. The static arrays list the items each type supports, and the instance
 * dictionary maps type strings to those arrays. Both constructors first check the item and type
 * through CheckSupportBit and stop early if the pair is unsupported, leaving StateRead and
 * StateWrite null. The first constructor reads an item's bit from a given word into StateRead. The
 * second takes a requested state from a DTO and computes StateWrite, which is the device word with
 * only that item's bit changed; the item's enum value is used as the bit position.
 */
#region Using

using Oblatia.Cloud.Primitives.Exchange;

#endregion

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.DisplayConditions;

/// <summary>
///     Индексы структур условий индикации
/// </summary>
internal record DisplayConditionConvert
{
    /// <summary>
    /// Items supported by the CE210 type. CheckSupportBit tests only membership, not array order,
    /// because bit positions come from the enum values.
    /// </summary>
    private static readonly DisplayConditionItem[] CE210 =
    {
        DisplayConditionItem.RelaySwitch,
        DisplayConditionItem.RelayConnection,
        DisplayConditionItem.RelayLoadControl,
        DisplayConditionItem.CurrentSumOrPhaseAConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseBConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseCConnectionRelay,
        DisplayConditionItem.MagneticFieldTransmission,
        DisplayConditionItem.PowerReverse,
        DisplayConditionItem.PhaseReverse,
        DisplayConditionItem.LoadControlState,
        DisplayConditionItem.LoadLimit,
        DisplayConditionItem.ExternalImpactOnIp,
        DisplayConditionItem.DefaultDisplay
    };

    /// <summary>
    /// CE310 has voltage and loss items instead of relay and load-control items, so RelaySwitch,
    /// for example, is rejected for this type.
    /// </summary>
    private static readonly DisplayConditionItem[] CE310 =
    {
        DisplayConditionItem.OverVoltage,
        DisplayConditionItem.UnderVoltage,
        DisplayConditionItem.CurrentSumOrPhaseAConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseBConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseCConnectionRelay,
        DisplayConditionItem.MagneticFieldTransmission,
        DisplayConditionItem.PowerReverse,
        DisplayConditionItem.PhaseReverse,
        DisplayConditionItem.ExceedingPowerLoss,
        DisplayConditionItem.ExceedingPhaseLoss,
        DisplayConditionItem.ExceedingCurrentLoss,
        DisplayConditionItem.ExternalImpactOnIp,
        DisplayConditionItem.DefaultDisplay
    };

    /// <summary>
    /// Shared by CE207 and CE307 through the dictionary below. Unlike CE210, it includes
    /// RelayRemoteControl and KoefK but not ExternalImpactOnIp.
    /// </summary>
    private static readonly DisplayConditionItem[] CEx07 =
    {
        DisplayConditionItem.RelaySwitch,
        DisplayConditionItem.RelayConnection,
        DisplayConditionItem.RelayLoadControl,
        DisplayConditionItem.RelayRemoteControl,
        DisplayConditionItem.CurrentSumOrPhaseAConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseBConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseCConnectionRelay,
        DisplayConditionItem.MagneticFieldTransmission,
        DisplayConditionItem.PowerReverse,
        DisplayConditionItem.PhaseReverse,
        DisplayConditionItem.LoadControlState,
        DisplayConditionItem.LoadLimit,
        DisplayConditionItem.KoefK,
        DisplayConditionItem.DefaultDisplay
    };

    /// <summary>
    /// Shared by CE208 and CE308. It differs from CEx07 by listing ResidualMagneticInduction
    /// instead of KoefK.
    /// </summary>
    private static readonly DisplayConditionItem[] CEx08 =
    {
        DisplayConditionItem.RelaySwitch,
        DisplayConditionItem.RelayConnection,
        DisplayConditionItem.RelayLoadControl,
        DisplayConditionItem.RelayRemoteControl,
        DisplayConditionItem.CurrentSumOrPhaseAConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseBConnectionRelay,
        DisplayConditionItem.CurrentSumOrPhaseCConnectionRelay,
        DisplayConditionItem.MagneticFieldTransmission,
        DisplayConditionItem.PowerReverse,
        DisplayConditionItem.PhaseReverse,
        DisplayConditionItem.LoadControlState,
        DisplayConditionItem.LoadLimit,
        DisplayConditionItem.DefaultDisplay,
        DisplayConditionItem.ResidualMagneticInduction
    };
    
    /// <summary>
    /// Every item in the CE401 set appears in both constructors' switch cases, so each one gets a
    /// StateRead.
    /// </summary>
    private static readonly DisplayConditionItem[] CE401 =
    {
        DisplayConditionItem.CoverIsOpen,
        DisplayConditionItem.CoverIsClosed,
        DisplayConditionItem.Key,
        DisplayConditionItem.ConsumerAbsence,
        DisplayConditionItem.ConsumerPresence,
        DisplayConditionItem.LongPresenceConsumer,
        DisplayConditionItem.DefaultDisplay
    };

    /// <summary>
    ///     Структура условий индикации
    /// </summary>
    public readonly Dictionary<string, DisplayConditionItem[]> IndicationConditionStructure = new()
    {
        {"CE207", CEx07},
        {"CE210", CE210},
        {"CE307", CEx07},
        {"CE208", CEx08},
        {"CE308", CEx08},
        {"CE310", CE310},
        {"CE401", CE401}
    };

    /// <summary>
    ///     Обязательные параметры
    /// </summary>
    public DisplayConditionItem Param { get; init; }

    /// <summary>
    ///     Состояние параметра - чтение
    /// </summary>
    public IndicationConditionOperation? StateRead { get; init; }

    /// <summary>
    ///     Состояние параметра - запись
    /// </summary>
    public ushort? StateWrite { get; init; }

    /// <summary>
    ///     Не инициализировать в ручную
    /// </summary>
    private byte bit;

    /// <summary>
    /// Decodes one item from an existing condition word. Supported items outside the switch, such
    /// as RelaySwitch, end up with Param and bit set but StateRead null.
    /// </summary>
    public DisplayConditionConvert(
        DisplayConditionItem param,
        ushort displayCondition, string deviceType)
    {
        // The dictionary is an instance field initializer, which runs before this constructor
        // body, so the lookup is already usable here. On failure Param keeps its default enum
        // value.
        if (!CheckSupportBit(param, deviceType)) return;

        Param = param;
        // bit must be assigned before GetBitValue, which reads it to build the mask.
        bit = (byte) param;
        var b = GetBitValue(displayCondition);

        switch (param)
        {
            // For RelayConnection a clear bit maps to NotEqual and a set bit maps to Equal.
            case DisplayConditionItem.RelayConnection:
                StateRead = b == 0
                    ? IndicationConditionOperation.NotEqual
                    : IndicationConditionOperation.Equal;
                break;
            case DisplayConditionItem.CoverIsOpen:
            case DisplayConditionItem.CoverIsClosed:
            case DisplayConditionItem.Key:
            case DisplayConditionItem.ConsumerAbsence:
            case DisplayConditionItem.ConsumerPresence:
            case DisplayConditionItem.DefaultDisplay:
            case DisplayConditionItem.LongPresenceConsumer:
                // The extracted 0 or 1 is cast straight to the operation enum, so the result
                // depends on that enum's underlying values.
                StateRead = (IndicationConditionOperation) b;
                break;
        }
    }

    /// <summary>
    ///     Получить запись состояния параметра ОУИ
    /// </summary>
    private byte GetBitValue(ushort displayCondition)
    {
        // Masks the bit at position bit and shifts it down, giving 0 or 1. For example, bit 2 and
        // 0x0006 give (6 & 4) >> 2 = 1. For bit 16 through 30 the mask lies above any ushort
        // value, so the result is 0.
        return (byte) ((displayCondition & (int) Math.Pow(2, bit)) >> bit);
    }

    /// <summary>
    ///     Преобразовать условия индикации по индексам в соответствующие биты
    /// </summary>
    public DisplayConditionConvert(
        DisplayConditionsDTO input,
        ushort stateInDevice,
        string deviceType)
    {
        // Unlike the reading constructor, this one sets Param before the support check, so an
        // unsupported item still appears in Param while StateRead and StateWrite stay null.
        Param = input.DisplayConditions.param;

        if (!CheckSupportBit(Param, deviceType)) return;
        bit = (byte) Param;

        switch (Param)
        {
            case DisplayConditionItem.RelayConnection:
                // A requested state of zero becomes NotEqual, and any other value becomes Equal.
                StateRead = input.DisplayConditions.state == 0
                    ? IndicationConditionOperation.NotEqual
                    : IndicationConditionOperation.Equal;
                break;
            case DisplayConditionItem.CoverIsOpen:
            case DisplayConditionItem.CoverIsClosed:
            case DisplayConditionItem.Key:
            case DisplayConditionItem.ConsumerAbsence:
            case DisplayConditionItem.ConsumerPresence:
            case DisplayConditionItem.DefaultDisplay:
            case DisplayConditionItem.LongPresenceConsumer:
                // The remaining cases copy the requested state through unchanged.
                StateRead = input.DisplayConditions.state;
                break;
        }


        // Only one bit of stateInDevice changes: Equal clears it, anything else sets it, and all
        // other bits are kept. Example: stateInDevice 0x0005 with bit 2 gives 0x0001 for Equal and
        // 0x0005 otherwise; with bit 1, a non-Equal state gives 0x0007. If StateRead is null,
        // StateWrite stays null.
        if (StateRead.HasValue)
            StateWrite = (StateRead.Value == IndicationConditionOperation.Equal
                ? (ushort) (stateInDevice & ~(1 << bit))
                : (ushort) (stateInDevice | (1 << bit)));
    }

    /// <summary>
    ///     Проверить что прочитанный параметр есть в перечне поддерживаемых
    /// </summary>
    private bool CheckSupportBit(DisplayConditionItem param, string deviceType)
    {
        // The lookup uses the dictionary's default string comparer, so the type must match
        // exactly, including case. A null deviceType makes ContainsKey throw.
        if (!IndicationConditionStructure.ContainsKey(deviceType)) return false;
        // This is a linear scan over the type's list, which holds at most 14 items.
        if (!IndicationConditionStructure[deviceType].Contains(param)) return false;
        return true;
    }
}
