using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

/// <summary>
/// Auto is 3, so it is not a flag combination of PAP and CHAP.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum GPRSAuthType : byte
{
    /// <summary>
    /// Нет
    /// </summary>
    None = 0,
    
    /// <summary>
    /// PAP
    /// </summary>
    PAP = 1,
    
    /// <summary>
    /// CHAP
    /// </summary>
    CHAP = 2,

    /// <summary>
    /// Авто
    /// </summary>
    Auto = 3
}
