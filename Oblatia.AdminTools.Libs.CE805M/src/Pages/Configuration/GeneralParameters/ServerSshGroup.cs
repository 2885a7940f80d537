/*
 * Shows the device's SSH server settings, a TCP port and a text list of client addresses of up to
 * 500 characters, and sends or reads them in one call. Exchange picks the write or read command
 * from DeviceActionType and runs it through ExchangeHelpers.ExecuteAsync together with the group.
 * It then copies the answered model back into both parameters.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

public class ServerSshGroup : GroupWrapperBase
{
    private Parameter? _tcpPortParameter { get; set; }
    private Parameter? _addressesParameter { get; set; }

    public ServerSshGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;

        var g = new Group
        {
            Caption = Main.GetString(nameof(ServerSshGroup)),
            Symbol = "ConfigurationPage_ServerSshGroup",
            Parameters =
            [
                (Parameter)(_tcpPortParameter =
                    new ReadWriteRelationParameter(
                        "CEAR_SSH_SERVER_PARAMS_TCP_PORT",
                        nameof(ServerSshGroup),
                        Editor.CreateCommonNumberEditorIntValue(min: 1, max: ushort.MaxValue),
                        null)),
                (Parameter)(_addressesParameter =
                    new ReadWriteRelationParameter(
                        "CEAR_SSH_SERVER_PARAMS_ADDRESSES",
                        nameof(ServerSshGroup),
                        Editor.CreateCommonTextEditor(minLengthText: 0, maxLengthText: 500),
                        null))
            ]
        };

        group = g;
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        string command;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // Convert.ToUInt16 yields 0 for a null value and throws OverflowException above 65535;
            // a null address text is sent as an empty string.
            var sshParams = new SshServerParameters
            {
                SoftwareVersion = 10,
                Port = Convert.ToUInt16(_tcpPortParameter?.Values[0].Value),
                ClientAddresses = _addressesParameter?.Values[0]?.Value?.ToString() ?? string.Empty
            };

            command = "WriteSshServerParams";
            args = [sshParams, ct];
        }
        else
        {
            command = "ReadSshServerParams";
            args = [ct];
        }

        var model = await ExchangeHelpers.ExecuteAsync<SshServerParameters>(context, group, command, args);

        // An answered port of 0 falls back to the port just written; on a read, args[0] is the
        // token, so 0 is kept. Example: writing 2222 and getting 0 back shows 2222.
        _tcpPortParameter?.Values[0].Value = model.Port != 0
            ? model.Port
            : args[0] is SshServerParameters written ? written.Port : model.Port;
        _addressesParameter?.Values[0].Value = model.ClientAddresses;
    }
}
