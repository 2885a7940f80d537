/*
 * Maps the one-byte SIM state in a balance response to a name. With the string converter, each
 * value is written to JSON as that name.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.BalanceResponse;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SimStatus : byte
{
    NotUsed = 0x00,
    Ok = 0x01,
    PinRequired = 0x02,
    PukRequired = 0x03,
    Pin2Required = 0x04,
    Puk2Required = 0x05,
    PersonalPasswordRequired = 0x06,
    MissingOrFaulty = 0x07,
}
