/*
 * Holds decoded TCP server settings; every property carries JsonIgnore, so System.Text.Json
 * serialization writes none of them.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;

public class TcpServerParams
{
    [JsonIgnore] public ushort Port { get; set; }

    [JsonIgnore] public TcpServerProtocol Protocol { get; set; }

    [JsonIgnore] public bool ServerState { get; set; }
}
