/*
 * Byte codes for the communication protocol; bytes 1, 3 and 4 have no named member.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.CEAR_CSD_PARS;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CommunicationProtocol : byte
{
    CE_A = 0,
    SiconC1 = 2,
    SciDataCollection = 5,
    USPD_164_01B = 6
}
