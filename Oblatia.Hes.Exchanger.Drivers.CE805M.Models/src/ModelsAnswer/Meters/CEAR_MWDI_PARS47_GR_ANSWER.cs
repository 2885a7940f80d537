/*
 * Parses a 48-byte meter description of fixed-offset fields. It holds two CP1251 strings, little
 * integers read through BitConverter in platform byte order, and single bytes cast to enums. The
 * constructor fills every property once, and VersionMjMn is derived from Version. Field offsets
 * are 0-based, while the property comments count bytes from 1, so byte 16 in code is item 17
 * below.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolHelper;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_MWDI_PARS47;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

public class CEAR_MWDI_PARS47_GR_ANSWER
{
    public CEAR_MWDI_PARS47_GR_ANSWER(Memory<byte> buffer)
    {
        var span = buffer.Span;

        // GetStringCP1251 gets fixed 16- and 20-byte windows; any padding handling is up to that
        // helper.
        Serial = UspdTypeConverter.GetStringCP1251(span[..16]);                // Serial
        Type = (MeterType)span[16];                                              // Type
        Version = BitConverter.ToUInt16(span.Slice(17, 2));                    // Version
        VersionMjMn = ConvertVersionToString(Version);                          // Version
        Address = UspdTypeConverter.GetStringCP1251(span.Slice(19, 20));       // Address
        
        ChannelNumber = span[39];                                                // N channel
        AbonentNumber = BitConverter.ToUInt16(span.Slice(40, 2));              // Abonent №
        State = (MeterStatus)span[42];                                           // State

        EventBottomInit = (EventInitiativeBottomFlags)span[43];                  // Event Bottom init.
        ThresholdGroup = (ThresholdGroup)span[43];                               // Threshold group
        AccountingGroup = span[44];                                              // Accounting group
        TariffGroup = span[45];                                                  // Tariff group

        // The last read ends at byte 47, so a buffer shorter than 48 bytes makes Slice throw.
        PortTCP = BitConverter.ToUInt16(span.Slice(46, 2));                    // Port TCP
    }

    // 1–16. Серийный номер (16 байт)
    public string Serial { get; }

    // 17. Тип
    public MeterType Type { get; }

    // 18–19. Версия прошивки (число)
    public ushort Version { get; }

    public string VersionMjMn { get; }

    // 20–39. Адрес (строка, 20 байт)
    public string Address { get; }

    // 40. Номер канала
    public byte ChannelNumber { get; }

    // 41–42. Номер абонента
    public ushort AbonentNumber { get; }

    // 43. Состояние
    public MeterStatus State { get; }

    // 44. Событие инициативного сброса по нижнему порогу
    public EventInitiativeBottomFlags EventBottomInit { get; }
    public ThresholdGroup ThresholdGroup { get; }

    // 45. Группа учёта
    public byte AccountingGroup { get; }

    // 46. Группа тарифов
    public byte TariffGroup { get; }

    // 47–48. TCP-порт
    public ushort PortTCP { get; }

    /// <summary>
    /// Splits the decimal number with no zero padding: 205 gives "2.5" and 310 gives "3.10".
    /// </summary>
    private string ConvertVersionToString(uint version)
    {
        uint major = version / 100;
        uint minor = version % 100;
        return $"{major}.{minor}";
    }
}
