using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.REG_GPRS_APN;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UspdFirmwareVersion : byte
{
    /// <summary>
    /// The codes do not grow with the version. 4.2 is 4 but 4.5 is 3, and several names share 10.
    /// </summary>
    V4_0 = 1, //версия ПО нижнего уровня для УСПД 4х>= 4.0.0
    V4_1 = 2, //версия ПО нижнего уровня для УСПД 4х>= 4.1.2
    V4_2 = 4, //версия ПО нижнего уровня для УСПД 4х>= 4.2.1
    V4_5 = 3, //версия ПО нижнего уровня для УСПД 4х>= 4.5.x
    V4_7 = 5, //версия ПО нижнего уровня для УСПД 4х>= 4.7.x
    /// <summary>
    /// V4_8, V4_9, V4_10 and V4_12 share value 10. Converting 10 back to a name yields just one of
    /// them, so the exact version is lost.
    /// </summary>
    V4_8 = 10, //версия ПО нижнего уровня для УСПД 4х>= 4.8.x
    V4_9 = 10, //версия ПО нижнего уровня для УСПД 4х>= 4.9.x
    V4_10 = 10, //версия ПО нижнего уровня для УСПД 4х>= 4.10.x
    V4_11 = 9, //версия ПО нижнего уровня для УСПД 4х>= 4.11.x
    V4_12 = 10, //версия ПО нижнего уровня для УСПД 4х>=4.12.0
}
