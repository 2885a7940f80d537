using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters;

/// <summary>
/// Reply to a read of the second radio settings block: uplink and downlink frequency, bit rate and
/// power, plus the LBT flags and time.
/// </summary>
public class SmpmUl16bRf2R : SmpmUl16bReadingParametersBase, ISmpmPacket<SmpmPacketsUlId>
{
    /// <summary>
    /// The wire carries the key of this table, not the bit rate itself. For example, a rate of 400
    /// is packed as 0x03, and a received 0x05 reads back as 1600.
    /// </summary>
    public static Dictionary<byte, ushort> BoudDictionary = new()
    {
        { 0x00, 50 },
        { 0x01, 100 },
        { 0x02, 200 },
        { 0x03, 400 },
        { 0x04, 800 },
        { 0x05, 1600 },
        { 0x06, 3200 }
    };

    public SmpmUl16bRf2R(uint ulFreq, ushort ulBoud, byte ulPw, uint dlFreq, ushort dlBoud, byte dlPw, bool lbtEn,
        bool lbtForce, byte lbtTime)
    {
        UlFreq = ulFreq;
        UlBoud = ulBoud;
        UlPw = ulPw;
        DlFreq = dlFreq;
        DlBoud = dlBoud;
        DlPw = dlPw;
        LbtEn = lbtEn;
        LbtForce = lbtForce;
        LbtTime = lbtTime;
    }

    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;
    public static ReadSettingNumbers ReadParamNum { get; } = ReadSettingNumbers.Rf2;

    public uint UlFreq { get; set; }
    // Несущая частота восходящего канала, при наличии засечки «Настройка LBT» устанавливается равной частоте точки донастройки абонентского устройства.
    
    public ushort UlBoud { get; set; }
    // Битрейт восходящего канала, при наличии засечки «Настройка LBT» устанавливается равной битрейту точки донастройки абонентского устройства.
    
    public byte UlPw { get; set; }
    // Мощность передатчика абонентского устройства (ASD) при передаче в восходящем канале, при наличии засечки
    // «Адаптация мощности ASD» мощность устанавливается автоматически.
    
    public uint DlFreq { get; set; }
    // Несущая частота нисходящего канала, при наличии засечки «Настройка LBT» устанавливается равной частоте точки донастройки абонентского устройства.
    
    public ushort DlBoud { get; set; }
    // Битрейт нисходящего канала, при наличии засечки «Настройка LBT» устанавливается равной битрейту точки донастройки абонентского устройства.
    
    public byte DlPw { get; set; }
    // Мощность передатчика БД при передаче в нисходящем канале, при наличии засечки «Адаптация мощности DL» мощность устанавливается автоматически.

    public bool LbtEn { get; set; }
    // Признак использования алгоритма Listen Before Talk, заменяет битовую маску ...+х8, выбирая минимальную частоту как более оптимальную.
    
    public bool LbtForce { get; set; }
    // Признак фиксированной частоты при разрешенном алгоритме Listen Before Talk (свои битовые маски)
    
    public byte LbtTime { get; set; }
    // Время жизни вшитой конфигурации (сутки); 0…63 (в пакетах 0E целочисленных прибавляется +64), 0 – бесконечность.

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetSmpmPacketId" />
    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }

    /// <summary>
    /// LbtTime is sent in 6 bits, which holds 0..63.
    /// </summary>
    private bool SmpmValidateLbtTime(byte lbtTime)
    {
        return lbtTime is >= 0 and <= 63;
    }

    /// <summary>
    /// This accepts only rates that are values of the table. Packing still goes through the
    /// table lookup below.
    /// </summary>
    private bool SmpmValidateBoud(ushort ulBoud)
    {
        return BoudDictionary.ContainsValue(ulBoud);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Serialise" />
    public bool Serialise(ref byte[] buf)
    {
        bool res = false;
        uint pos = 0;

        // Both bit rates and the LBT time are checked before any bits are written.
        if (!(SmpmValidateBoud(UlBoud) && SmpmValidateBoud(DlBoud)) || !SmpmValidateLbtTime(LbtTime))
        {
            return res;
        }

        // Serialization
        pos += CommonSerialize(ref buf, CmdNum, ReadParamNum);
        if (pos == 0) return res;

        pos += SmpmPackField(UlFreq, 32, ref buf, pos);
        // A reverse lookup by value turns the bit rate into its table key.
        pos += SmpmPackField(BoudDictionary.FirstOrDefault(x => x.Value == UlBoud).Key, 8, ref buf, pos);
        pos += SmpmPackField(UlPw, 8, ref buf, pos);
        pos += SmpmPackField(DlFreq, 32, ref buf, pos);
        pos += SmpmPackField(BoudDictionary.FirstOrDefault(x => x.Value == DlBoud).Key, 8, ref buf, pos);
        pos += SmpmPackField(DlPw, 8, ref buf, pos);
        pos += SmpmPackField(Convert.ToUInt64(LbtEn), 1, ref buf, pos);
        pos += SmpmPackField(Convert.ToUInt64(LbtForce), 1, ref buf, pos);
        pos += SmpmPackField(LbtTime, 6, ref buf, pos);

        // 20 header bits + 32 + 8 + 8 + 32 + 8 + 8 + 1 + 1 + 6 = 124.
        res = pos == 124;
        return res;
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.Deserialise" />
    public static ISmpmPacket<SmpmPacketsUlId> Deserialise(in byte[] buf, int size)
    {
        int pos = CommonDeserialise(in buf, size, CmdNum, ReadParamNum);
        if (pos == 0) return null;

        var ulFreq = (uint)SmpmGetValFromField(in buf, ref pos, 32);

        // A rate code missing from the table rejects the whole packet, so only table rates come
        // back as UlBoud or DlBoud.
        if (!BoudDictionary.TryGetValue((byte)SmpmGetValFromField(in buf, ref pos, 8), out var ulBoud)) return null;
        var ulPw = (byte)SmpmGetValFromField(in buf, ref pos, 8);

        var dlFreq = (uint)SmpmGetValFromField(in buf, ref pos, 32);

        if (!BoudDictionary.TryGetValue((byte)SmpmGetValFromField(in buf, ref pos, 8), out var dlBoud)) return null;
        var dlPw = (byte)SmpmGetValFromField(in buf, ref pos, 8);
        var lbtEn = Convert.ToBoolean(SmpmGetValFromField(in buf, ref pos, 1));
        var lbtForce = Convert.ToBoolean(SmpmGetValFromField(in buf, ref pos, 1));
        // Six bits give 0..63, which already satisfies SmpmValidateLbtTime, so no separate check
        // is made.
        var lbtTime = (byte)SmpmGetValFromField(in buf, ref pos, 6);

        return new SmpmUl16bRf2R(
            ulFreq, ulBoud, ulPw,
            dlFreq, dlBoud, dlPw,
            lbtEn, lbtForce, lbtTime);
    }

    /// <see cref="ISmpmPacket{SmpmPacketsUlId}.GetPacketSize" />
    public int GetPacketSize()
    {
        return 16;
    }
}
