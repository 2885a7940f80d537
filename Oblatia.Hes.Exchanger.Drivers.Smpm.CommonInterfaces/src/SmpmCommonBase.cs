using System.Runtime.CompilerServices;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets;

/// <summary>
/// Bit-level packing shared by the packet classes. Bits run least-significant first inside each
/// byte, and the byte index grows with the bit position.
/// </summary>
public static class SmpmCommonBase
{
    /// <summary>
    /// Максимальная размерность типа uint32 в битах
    /// </summary>
    public const byte SmpmDffValueMaxSizeBits = 32;

    /// <summary>
    /// Header of every packet: the low 7 bits of the id, the phy-id bit (set, or empty in the
    /// SetTime header), the high 2 bits of the id; sizes in bytes of the short (8) and long (16) packets.
    /// </summary>
    public const uint CmdNumLowerPartLength = 7;
    public const uint PhyIdLength = 1;
    public const uint CmdNumHigherPartLength = 2;
    public const uint HeadTimeEmptyLength = 1;
    public const int DlShortSize = (int)SmpmPacketsSize.Small;
    public const int DlTimeSize = (int)SmpmPacketsSize.Small;
    public const int DlSize = (int)SmpmPacketsSize.Big;
    public const int UlSize = (int)SmpmPacketsSize.Big;
    public const uint BIT0 = 0x00000001U;        /*!< \brief Бит 0 */
    public const uint BIT1 = 0x00000002U;        /*!< \brief Бит 1 */
    public const uint BIT2 = 0x00000004U;        /*!< \brief Бит 2 */
    public const uint BIT3 = 0x00000008U;        /*!< \brief Бит 3 */
    public const uint BIT4 = 0x00000010U;        /*!< \brief Бит 4 */
    public const uint BIT5 = 0x00000020U;        /*!< \brief Бит 5 */
    public const uint BIT6 = 0x00000040U;        /*!< \brief Бит 6 */
    public const uint BIT7 = 0x00000080U;        /*!< \brief Бит 7 */
    public const uint BIT8 = 0x00000100U;        /*!< \brief Бит 8 */
    public const uint BIT9 = 0x00000200U;        /*!< \brief Бит 9 */
    public const uint BIT10 = 0x00000400U;       /*!< \brief Бит 10 */
    public const uint BIT11 = 0x00000800U;       /*!< \brief Бит 11 */
    public const uint BIT12 = 0x00001000U;       /*!< \brief Бит 12 */
    public const uint BIT13 = 0x00002000U;       /*!< \brief Бит 13 */
    public const uint BIT14 = 0x00004000U;       /*!< \brief Бит 14 */
    public const uint BIT15 = 0x00008000U;       /*!< \brief Бит 15 */
    public const uint BIT16 = 0x00010000U;       /*!< \brief Бит 16 */
    public const uint BIT17 = 0x00020000U;       /*!< \brief Бит 17 */
    public const uint BIT18 = 0x00040000U;       /*!< \brief Бит 18 */
    public const uint BIT19 = 0x00080000U;       /*!< \brief Бит 19 */
    public const uint BIT20 = 0x00100000U;       /*!< \brief Бит 20 */
    public const uint BIT21 = 0x00200000U;       /*!< \brief Бит 21 */
    public const uint BIT22 = 0x00400000U;       /*!< \brief Бит 22 */
    public const uint BIT23 = 0x00800000U;       /*!< \brief Бит 23 */
    public const uint BIT24 = 0x01000000U;       /*!< \brief Бит 24 */
    public const uint BIT25 = 0x02000000U;       /*!< \brief Бит 25 */
    public const uint BIT26 = 0x04000000U;       /*!< \brief Бит 26 */
    public const uint BIT27 = 0x08000000U;       /*!< \brief Бит 27 */
    public const uint BIT28 = 0x10000000U;       /*!< \brief Бит 28 */
    public const uint BIT29 = 0x20000000U;       /*!< \brief Бит 29 */
    public const uint BIT30 = 0x40000000U;       /*!< \brief Бит 30 */
    public const uint BIT31 = 0x80000000U;       /*!< \brief Бит 31 */

    /// <summary>
    /// Таблица для быстрого преобразования числа в маску[10ч]
    /// </summary>
    public static readonly uint[] TableBitW = { BIT0, BIT1, BIT2, BIT3, BIT4, BIT5, BIT6, BIT7, BIT8, BIT9, BIT10, BIT11,
                                                        BIT12, BIT13, BIT14, BIT15, BIT16, BIT17, BIT18, BIT19, BIT20, BIT21, BIT22,
                                                        BIT23, BIT24, BIT25, BIT26, BIT27, BIT28, BIT29, BIT30, BIT31};

    /// <summary>
    /// Проверка, что cmdId является идентификатором команды DL
    /// </summary>
    /// <param name="cmd">идентификатор</param>
    /// <returns>true - идентификатор, false - не идентификатор</returns>
    internal static bool SmpmValidateCmd(SmpmPacketsDlId cmd)
    {
        // Only named enum members pass, so a raw number cast to the enum type fails this check.
        return Enum.IsDefined(typeof(SmpmPacketsDlId), cmd);
    }

    /// <summary>
    /// Проверка, что cmdId является идентификатором команды UL
    /// </summary>
    /// <param name="cmd">идентификатор</param>
    /// <returns>true - идентификатор, false - не идентификатор</returns>
    internal static bool SmpmValidateCmd(SmpmPacketsUlId cmd)
    {
        return Enum.IsDefined(typeof(SmpmPacketsUlId), cmd);
    }

    /// <summary>
    /// Проверяет идентификатор
    /// </summary>
    /// <param name="buf">буфер с данными пакета</param>
    /// <param name="size">размер буфера</param>
    /// <param name="checkId">проверяемый идентификатор</param>
    /// <param name="typeE">тип кодирования</param>
    /// <typeparam name="T">Enum</typeparam>
    internal static bool SmpmCheckId<T>(in byte[] buf, int size, T checkId, SmpmDffType typeE) where T : System.Enum
    {
        uint value = 0;
        var config = new SmpmDffConfig() { type = typeE };
        var status = SmpmDffDeserialize(in buf, size, ref value, in config);
        return status && (value == Convert.ToInt32(checkId)) && Convert.ToInt32(checkId) != 0;
    }


    /// <summary>
    /// Получение блока данных заданного размера из буффера
    /// Например 8 бит из буффера начиная с 10 бита
    /// </summary>
    /// <param name="buf"> буфер с данными </param>
    /// <param name="bufSizeBits"> размер буфера в битах</param>
    /// <param name="bitPosition"> позиция получаемых данных в битах</param>
    /// <param name="chunkSizeBits"> размер получаемых данных в битах</param>
    /// <param name="chunk"> полученные данные</param>
    /// <returns> true - данные получины, false - ошибка</returns>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal static bool SmpmDffGetChunk(in byte[] buf, int bufSizeBits, uint bitPosition, uint chunkSizeBits, ref uint chunk)
    {
        // The whole chunk must fit inside bufSizeBits. On failure chunk is left unchanged.
        if ((bitPosition + chunkSizeBits) > bufSizeBits)
        {
            return false;
        }

        uint chunkLoc = 0;
        // Bit i of the result comes from buffer bit bitPosition + i, least significant bit first.
        // Example: bits 10..17 come from byte 1 starting at bit 2.
        for (int i = 0; i < chunkSizeBits; i++)
        {
            chunkLoc |= (uint)(((buf[bitPosition / 8] >> (int)(bitPosition % 8)) & 1) << i);
            bitPosition++;
        }

        chunk = chunkLoc;

        return true;
    }

    /// <summary>
    /// Упаковывает поле в буфер
    /// </summary>
    /// <param name="field"> поле для упаковки </param>
    /// <param name="size"> размер поля в битах </param>
    /// <param name="buf"> буфер для упаковки </param>
    /// <param name="pos"> позиция данных в буфере в битах</param>
    /// <returns> втечет при упаковке размер пакета в битах</returns>
    internal static uint SmpmPackField(ulong field, uint size, ref byte[] buf, uint pos)
    {
        for (int i = 0; i < size; i++)
        {
            // buf must be long enough for pos + size bits, or the index throws.
            buf[pos / 8] |= (byte)(((field >> i) & 1) << (int)(pos % 8));
            pos++;
        }

        // Returns the field width so callers can add it to their running bit position.
        return size;
    }

    /// <summary>
    /// Десериализация Дельта-Факторной кодировки
    /// </summary>
    /// <param name="buf"> буфер с данными </param>
    /// <param name="size"> размер буфера </param>
    /// <param name="value"> возвращаемое значение </param>
    /// <param name="config"> конфигурация преобразования </param>
    /// <returns> true - успешное преобразование, false - ошибка</returns>
    public static bool SmpmDffDeserialize(in byte[] buf, int size, ref uint value, in SmpmDffConfig config)
    {
        // An empty buffer can never hold a value.
        if (size == 0)
        {
            return false;
        }

        uint buffer = (uint)buf[0];
        uint bufferPos = 0;
        uint outValuePos = 0;
        uint bufferPosReading = 0;

        if (config.type == SmpmDffType.SmpmDff53)
        {
            bufferPos = 4;
            value = buffer & 0xf;
        }
        else if (config.type == SmpmDffType.SmpmDff83)
        {
            bufferPos = 7;
            value = buffer & 0x7f;
        }

        outValuePos = bufferPos;
        // A set bit means more value bits follow. The result is valid only once this flag is read
        // as clear.
        bool stopBit = Convert.ToBoolean((buffer >> (int)bufferPos) & 1);
        bufferPos++;
        bufferPosReading = bufferPos;

        bool statusReadChunk = SmpmDffGetChunk(in buf, size * 8, bufferPosReading, 6, ref buffer);
        bufferPosReading += 6;
        bufferPos = 0;

        while (stopBit && statusReadChunk)
        {
            // Each step places 2 bits just above the bits already decoded.
            value |= ((buffer >> (int)bufferPos) & 0x3) << (int)outValuePos;
            outValuePos += 2;
            bufferPos += 2;
            stopBit = Convert.ToBoolean((buffer >> (int)bufferPos) & 1);
            // Stops with failure if the value would grow past 32 bits.
            if (stopBit && outValuePos >= SmpmDffValueMaxSizeBits)
            {
                return false;
            }
            bufferPos++;

            // A 6-bit chunk holds two 3-bit steps, so a new chunk is read after every second step.
            if (bufferPos >= 5)
            {
                bufferPos = 0;
                statusReadChunk = SmpmDffGetChunk(in buf, size * 8, bufferPosReading, 6, ref buffer);
                bufferPosReading += 6;
            }
        }

        // A flag still set here means the data ended before the value finished.
        return !stopBit;
    }

    /// <summary>
    /// Получает Значение из буфера начиная с битовой позиции
    /// </summary>
    /// <param name="buf"> буфер с обрабатываемыми данными </param>
    /// <param name="bitPos"> битовая позиция поля </param>
    /// <param name="bitValSize"> размер поля в битах </param>
    /// <returns> значение, полученное из буфера </returns>
    public static ulong SmpmGetValFromField(in byte[] buf, ref int bitPos, byte bitValSize)
    {
        byte bitNo = 0;
        uint value = 0;
        byte bitVal = 0;

        for (bitNo = 0; bitNo < bitValSize; bitNo++)
        {
            bitVal = (byte)(buf[bitPos / 8] >> (bitPos % 8));
            bitVal &= 1;
            if (bitVal != 0)
            {
                value |= SmpmGetBitFromNum(bitNo);
            }

            bitPos += 1;
        }

        return value;
    }

    /// <summary>
    /// Возвращает маску соответствующую биту
    /// </summary>
    /// <param name="num"> номер бита</param>
    /// <returns> маска нового бита</returns>
    public static uint SmpmGetBitFromNum(byte num)
    {
        return TableBitW[num];
    }
}
