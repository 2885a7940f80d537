/*
 * Base for 16-byte uplink replies that carry a profile name of one to six ASCII characters.
 * Serialise checks the length, writes the shared 20-bit header and then six 8-bit slots, padding a
 * short name with zero bytes. CommonDeserialise reads the six slots back, drops trailing zero
 * bytes and applies the same length rule.
 */
using System;
using System.Text;

namespace Oblatia.Hes.Exchanger.Drivers.Smpm.CommonInterfaces.Packets.Uplink.ReadingParameters.Common.Parameters
{
    /// <summary>
    /// Ответ пакета 16bit на запрос чтения атрибутов NameProf.
    /// </summary>
    public abstract class SmpmUl16bNameProfBaseR : SmpmUl16bReadingParametersBase
    {
        public abstract ReadSettingNumbers ReadParamNum { get; }

        public const int MaxStrLength = 6;

        /// <summary>
        /// ID пакета.
        /// </summary>
        public static SmpmPacketsUlId CmdNum { get; } = SmpmPacketsUlId.SmpmUl16bReadingParametersId;

        /// <summary>
        /// Параметрический конструктор класса.
        /// </summary>
        /// <param name="str">Строка.</param>
        public SmpmUl16bNameProfBaseR(string str)
        {
            Str = str;
        }

        /// <summary>
        /// Конструктор без параметров класса.
        /// </summary>
        public SmpmUl16bNameProfBaseR()
        {
            Str = string.Empty;
        }

        /// <summary>
        /// Строка.
        /// </summary>
        public string Str { get; set; }

        /// <inheritdoc cref="ISmpmPacket{TEnum}.GetSmpmPacketId" />
        public SmpmPacketsUlId GetSmpmPacketId()
        {
            return CmdNum;
        }

        /// <summary>
        /// Валидация строки.
        /// </summary>
        private static bool SmpmValidateStr(string str)
        {
            // A null Str throws here. An empty Str fails, so a name that is all zero bytes on the
            // wire is rejected after trimming.
            return str.Length >= 1 && str.Length <= MaxStrLength;
        }

        public bool Serialise(ref byte[] buf)
        {
            bool result = false;
            uint bitNumber = 0;

            if (!SmpmValidateStr(Str))
                return result;

            bitNumber += CommonSerialize(ref buf, CmdNum, ReadParamNum);

            if (bitNumber == 0)
                return result;

            // ASCII gives one byte per character, so a valid Str yields one to six bytes;
            // characters outside ASCII are encoded as '?'.
            var temp = Encoding.ASCII.GetBytes(Str);
            for (int i = 0; i < MaxStrLength; i++)
            {
                if (i < temp.Length)
                {
                    bitNumber += SmpmCommonBase.SmpmPackField(temp[i], 8, ref buf, bitNumber);
                }
                else
                {
                    // Padding example: "AB" fills the slots with 'A', 'B' and four zeros.
                    bitNumber += SmpmCommonBase.SmpmPackField(0, 8, ref buf, bitNumber);
                }
            }

            // The 20 header bits plus 48 name bits end at bit 68; this method writes nothing from
            // bit 68 up.
            result = (bitNumber == 68);
            return result;
        }

        public static bool CommonDeserialise<T>(in byte[] buf, int size, out T nameProf)
            where T : SmpmUl16bNameProfBaseR, new()
        {
            nameProf = new T();
            bool result = false;

            int bitNumber = CommonDeserialise(in buf, size, CmdNum, nameProf.ReadParamNum);

            if (bitNumber == 0)
                return result;

            byte[] temp = new byte[MaxStrLength];
            for (int i = 0; i < temp.Length; i++)
            {
                temp[i] = (byte)SmpmCommonBase.SmpmGetValFromField(in buf, ref bitNumber, 8);
            }

            // Only trailing NULs are removed, so a zero byte inside the name stays in Str and
            // counts toward its length.
            nameProf.Str = Encoding.ASCII.GetString(temp).TrimEnd('\0');

            if (!SmpmValidateStr(nameProf.Str))
                return result;

            result = true;
            return result;
        }

        public int GetPacketSize()
        {
            return 16;
        }
    }
}
