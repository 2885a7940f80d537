/*
 * Selects which GSM/GPRS parameter is addressed; codes 2, 3 and 6 have no member.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_GSM_GPRS_PARAMETERS;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ParameterCode : byte
{
    SignalQualityRequestPeriod = 0,
    GPRSAuthType = 1,
    CsdExchangeSpeed = 4,
    PreferredMode = 5,
    InitializationString = 7
}
