using System;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink;

/// <summary>
/// Пакет с информацией о счетчике
/// </summary>
public class SmpmUl16bMeterInfo : ISmpmPacket<SmpmPacketsUlId>
{
    public SmpmUl16bMeterInfo(
                                        ulong serialNum,
                                        byte sCSDv0,
                                        byte sCSDv1,
                                        ushort sCSDv2,
                                        byte sCSDv4,
                                        ushort cTI,
                                        ushort cTU)
    {
        SerialNum = serialNum;
        SCSDv0 = sCSDv0;
        SCSDv1 = sCSDv1;
        SCSDv2 = sCSDv2;
        SCSDv4 = sCSDv4;
        CTI = cTI;
        CTU = cTU;
    }

    public SmpmUl16bMeterInfo()
    {
    }

    /// <summary>
    /// Serial Number
    /// </summary>
    public ulong SerialNum { get; set; }

    /// <summary>
    /// Настройки для DIP-переключателей 
    /// </summary>
    public byte SCSDv0 { get; set; }

    /// <summary>
    /// Настройки для DIP-переключателей
    /// </summary>
    public byte SCSDv1 { get; set; }

    /// <summary>
    /// Настройка чтения ресурсов
    /// </summary>
    public ushort SCSDv2 { get; set; }

    /// <summary>
    /// Глубина журналов
    /// </summary>
    public byte SCSDv4 { get; set; }

    /// <summary>
    /// Коэффициент трансформации тока
    /// </summary>
    public ushort CTI { get; set; }

    /// <summary>
    /// Коэффициент трансформации напряжения
    /// </summary>
    public ushort CTU { get; set; }

    /// <summary>
    /// Идентификатор команды
    /// </summary>
    public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bMeterInfoId;

    public SmpmPacketsUlId GetSmpmPacketId()
    {
        return CmdNum;
    }


    /// <summary>
    /// Проверяет serialNum
    /// </summary>
    /// <param name="serialNum">serialNum</param>
    /// <returns>true - верен, false - не верен</returns>
    private static bool SmpmValidateSerialNum(ulong serialNum)
    {
        // Up to 15 decimal digits, which fits within the 50-bit field.
        return (serialNum >= 0) && (serialNum <= 999999999999999);
    }

    /// <summary>
    /// 12-bit field; 0 is rejected, so a ratio is always at least 1.
    /// </summary>
    private static bool SmpmValidateCT(ushort ct)
    {
        return (ct >= 1) && (ct <= 4095);
    }

    /// <summary>
    /// Сериализация
    /// </summary>
    /// <param name="buf">буфер для заполнения</param>
    /// <returns> true - успех, false - не успех</returns>
    public bool Serialise(ref byte[] buf)
    {
        bool status = false;

        if (buf == null)
        {
            return status;
        }

        // SCSD fields are not range-checked; their types already match the field widths.
        if (!SmpmValidateSerialNum(SerialNum) ||
            !SmpmValidateCT(CTI) ||
            !SmpmValidateCT(CTU))
        {
            // Ошибка проверки данных
            return status;
        }

        UInt32 bufferPos = 0;

        bufferPos += SmpmCommonBase.SmpmPackField((ulong)CmdNum & 0x07F, 7, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(1, 1, ref buf, bufferPos);//битовый разделитель
        bufferPos += SmpmCommonBase.SmpmPackField(((ulong)CmdNum >> 7), 2, ref buf, bufferPos); // CmdId
        bufferPos += SmpmCommonBase.SmpmPackField(0, 1, ref buf, bufferPos); // Separator
        bufferPos += SmpmCommonBase.SmpmPackField(SerialNum, 50, ref buf, bufferPos); // SerialNum
        bufferPos += SmpmCommonBase.SmpmPackField(SCSDv0, 8, ref buf, bufferPos); //SCSDv0
        bufferPos += SmpmCommonBase.SmpmPackField(SCSDv1, 8, ref buf, bufferPos); //SCSDv1;
        bufferPos += SmpmCommonBase.SmpmPackField(SCSDv2, 16, ref buf, bufferPos); //SCSDv2;
        bufferPos += SmpmCommonBase.SmpmPackField(SCSDv4, 8, ref buf, bufferPos); //SCSDv4;
        bufferPos += SmpmCommonBase.SmpmPackField(CTI, 12, ref buf, bufferPos); // CTI;
        bufferPos += SmpmCommonBase.SmpmPackField(CTU, 12, ref buf, bufferPos); //CTU;

        // 11 + 50 + 8 + 8 + 16 + 8 + 12 + 12 = 125 bits, leaving 3 spare bits in 16 bytes.
        status = bufferPos == 125;

        return status;
    }

    /// <summary>
    /// Десериализует сообщение
    /// </summary>
    /// <param name="buf">буфер для Десериализации</param>
    /// <param name="size">размер буфера</param>
    /// <returns>десериализованный объект, в случае ошибки NULL</returns>
    public static ISmpmPacket<SmpmPacketsUlId>? Deserialise(in byte[] buf, int size)
    {
        if (size < 16)
        {
            return null;
        }

        bool status = SmpmCommonBase.SmpmCheckId(in buf, size, CmdNum, SmpmDffType.SmpmDff83);
        if (!status)
        {
            return null;
        }

        ulong serialNum;
        byte SCSDv0;
        byte SCSDv1;
        ushort SCSDv2;
        byte SCSDv4;
        ushort CTI;
        ushort CTU;

        // The serial number starts right after the 11-bit id header and is put together from bytes
        // 1..7.
        serialNum = (((ulong)(buf[6 + 1] & 31)) << 45) | (((ulong)buf[6 + 0]) << 37) | (((ulong)buf[5 + 0]) << 29) | (((ulong)buf[4 + 0]) << 21) | (((ulong)buf[3 + 0]) << 13) | (((ulong)buf[2 + 0]) << 5) | ((ulong)(buf[0 + 1] & 248) >> 3);
        SCSDv0 = (byte)(((buf[6 + 2] & 31) << 3) | ((buf[6 + 1] & 224) >> 5));
        SCSDv1 = (byte)(((buf[7 + 2] & 31) << 3) | ((buf[6 + 2] & 224) >> 5));
        SCSDv2 = (ushort)(((buf[9 + 2] & 31) << 11) | (buf[8 + 2] << 3) | ((buf[7 + 2] & 224) >> 5));
        SCSDv4 = (byte)(((buf[10 + 2] & 31) << 3) | ((buf[9 + 2] & 224) >> 5));
        CTI = (ushort)(((buf[12 + 2] & 1) << 11) | (buf[11 + 2] << 3) | ((buf[10 + 2] & 224) >> 5));
        CTU = (ushort)(((buf[13 + 2] & 31) << 7) | ((buf[12 + 2] & 254) >> 1));

        // Only the serial number and the ratios are checked, the same as in Serialise.
        if (!SmpmValidateSerialNum(serialNum) ||
            !SmpmValidateCT(CTI) ||
            !SmpmValidateCT(CTU))
        {
            // Ошибка проверки данных
            return null;
        }

        return new SmpmUl16bMeterInfo(
            serialNum,
            SCSDv0,
            SCSDv1,
            SCSDv2,
            SCSDv4,
            CTI,
            CTU);
    }

    /// <summary>
    /// Получение размера пакета
    /// </summary>
    /// <returns>Размер пакета</returns>
    public int GetPacketSize()
    {
        return 16;
    }
}
