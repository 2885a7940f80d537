/*
 * Base for downlink writers that send a profile name of up to six ASCII characters, under a
 * parameter number chosen by the subclass. Serialise rejects empty or longer names, writes the
 * common header, then packs six 8-bit characters, zero-padding short names. It succeeds only if
 * the offset lands on SmpmUl16bNameProfSize. CommonDeserialise<T> reads the six bytes back, strips
 * the trailing zero padding, and rejects the result if it is empty.
 */
using System.Text;
using Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.DlParameters.Common;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Downlink.WritingParameters.Common.Parameters;

public abstract class
    SmpmDl16bNameProfBaseW : SmpmDl16bWritingParametersBase
{
    // максимальная длина имени профиля по стандарту 6 байт
    public const int MaxStrLength = 6;
    
    public SmpmDl16bNameProfBaseW(string str)
    {
        Str = str;
    }

    public SmpmDl16bNameProfBaseW()
    {
        Str = string.Empty;
    }

    // Common parameters
    public string Str { get; set; }

    public static SmpmPacketsDlId CmdNum { get; } = SmpmPacketsDlId.SmpmDl16bWritingParametersId;
    public abstract WriteSettingNumbers WriteParamNum { get; }
    
    public SmpmPacketsDlId GetSmpmPacketId()
    {
        return CmdNum;
    }
    
    private static bool SmpmValidateStr(string str)
    {
        // Length counts UTF-16 chars; Encoding.ASCII turns each non-ASCII char into '?', so such
        // names pass this check and go out with '?' in their place.
        return str.Length is >= 1 and <= MaxStrLength;
    }

    public bool Serialise(ref byte[] buf)
    {
        var ret = false;
        uint res = 0;


        if (!SmpmValidateStr(Str))
            return ret;

        res += CommonSerialise(ref buf, CmdNum, WriteParamNum);
        if (res == 0)
            return ret;

        // Преобразуем строку Str в массив байтов ASCII
        var array = Encoding.ASCII.GetBytes(Str);
        // Always six fields: "AB" packs as 'A', 'B', 0, 0, 0, 0, so the name takes 48 bits and
        // header plus name must total 68.
        for (var i = 0; i < MaxStrLength; i++)
        {
            // Если текущий индекс i меньше длины массива, то копируем значение, иначе оставляем 0
            if (i < array.Length)
                res += SmpmPackField(array[i], 8, ref buf, res);
            else
                res += SmpmPackField(0x00, 8, ref buf, res);
        }


        ret = res == (int)SmpmPacketSizes.SmpmUl16bNameProfSize;
        return ret;
    }

    public static bool CommonDeserialise<T>(in byte[] buf, int size, out T nameProf) where T : SmpmDl16bNameProfBaseW, new()
    {
        nameProf = new T();
        var ret = false;
        var res = CommonDeserialise(in buf, size, CmdNum, nameProf.WriteParamNum);
        if (res == 0)
            return ret;
        
        var array = new byte[6]; // Создаем массив array
        for (var i = 0; i < array.Length; i++)
            array[i] = (byte)SmpmGetValFromField(in buf, ref res, 8); // Заполняем array данными из buf

        // TrimEnd removes only trailing zeros; an all-zero field gives an empty string, which the
        // check below rejects.
        nameProf.Str = Encoding.ASCII.GetString(array).TrimEnd('\0'); // Преобразуем array в строку

        if (!SmpmValidateStr(nameProf.Str))
            return ret;

        ret = true;
        return ret;
    }

    public int GetPacketSize()
    {
        return (int)SmpmPacketsSize.Big;
    }
}
