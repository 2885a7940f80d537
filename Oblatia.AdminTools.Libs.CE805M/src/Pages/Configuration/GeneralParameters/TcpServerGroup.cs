/*
 * Edits the device's TCP server settings (port, protocol and on/off state) and exchanges them in
 * one write or read call through ExchangeHelpers.ExecuteAsync. The protocol is shown as a combo
 * box of localized enum names. The combo box index links the on-screen choice to the
 * TcpServerProtocol value in both directions.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CE805M.Abstractions;
using Oblatia.AdminTools.Libs.CE805M.Helpers;
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Registers.TcpServerParams;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Oblatia.AdminTools.Libs.CE805M.Pages.Configuration.GeneralParameters;

public class TcpServerGroup : GroupWrapperBase
{
    private Parameter _portParameter { get; }
    private Parameter _protocolParameter { get; }
    private Parameter _serverStateParameter { get; }

    /// <summary>
    /// Enum.GetNames orders the names by their underlying values. The combo box items and the
    /// read-back IndexOf both use this one array, so an index means the same member everywhere.
    /// </summary>
    private static readonly string[] TcpServerProtocolValue = Enum.GetNames<TcpServerProtocol>();

    public TcpServerGroup(Hes.Exchanger.Core.Abstractions.Runtime runtime)
    {
        _runtime = runtime;

        var g = new Group
        {
            Caption = Main.GetString("TspServerGroup"),
            Parameters = new ObservableCollection<Parameter>
            {
                (Parameter)(_portParameter =
                    new ReadWriteParameter("TcpPort",
                        Editor.CreateCommonNumberEditorIntValue(min: 0, max: ushort.MaxValue))),
                (Parameter)(_protocolParameter =
                    new ReadWriteParameter("TspCommunicationProtocol",
                        Editor.CreateCommonComboBox(LocalizeStrings(TcpServerProtocolValue)))),
                (Parameter)(_serverStateParameter =
                    new ReadWriteParameter("ServerState",
                        Editor.CreateCheckbox())),
            }
        };

        group = g;
    }

    private string[] LocalizeStrings(string[] keys)
    {
        return keys.Select(key => Main.GetString(key)).ToArray();
    }

    public override async Task Exchange(PageExchangeContext context, CancellationToken ct)
    {
        string command;
        object[] args;

        if (context.DeviceActionType == DeviceActionType.Write)
        {
            // The combo box value must be a boxed int: a null value or another boxed numeric type
            // makes this cast throw, and the same holds for the bool cast of the server state
            // below.
            var protocol = (int)_protocolParameter.Values[0].Value!;

            var tcpParams = new TcpServerParams
            {
                Port = Convert.ToUInt16(_portParameter.Values[0].Value),
                Protocol = UserDataHelper.ParseEnumByIndex<TcpServerProtocol>(protocol),
                ServerState = (bool)_serverStateParameter.Values[0].Value!
            };

            command = "WriteTcpServerParams";
            args = [tcpParams, ct];
        }
        else
        {
            command = "ReadTcpServerParams";
            args = [ct];
        }

        var model = await ExchangeHelpers.ExecuteAsync<TcpServerParams>(context, group, command, args);

        _portParameter.Values[0].Value = model.Port;
        // The answered protocol is mapped back to its index by name; a value with no named member
        // formats as digits and gives -1.
        _protocolParameter.Values[0].Value = Array.IndexOf(TcpServerProtocolValue, model.Protocol.ToString());
        _serverStateParameter.Values[0].Value = model.ServerState;
    }
}
