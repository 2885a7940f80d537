/*
 * Builds a read-only CE841 information page from sixteen parameters split into two groups, and
 * fills them from three device state reads. The constructor keeps each parameter in a field, puts
 * it in a group and links it back to that group. Exchange then reads the version, the route
 * running status and the master node info through the session. Newline-split answers are written
 * to parameters by position, and each parameter's ExecState records NoError or ErrorRead.
 * Parameters whose State is not Valid are skipped. Cancellation becomes a warning AtException in
 * both read blocks. Other failures in the first block are logged and swallowed so the coordinator
 * read still runs, while failures in the second block are rethrown.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.CoordinatorInformation;
using Oblatia.AdminTools.Libs.CE841.Pages.Information.InformationAndStatus;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.Shared;
using Oblatia.Hes.Exchanger.Core.Abstractions;


namespace Oblatia.AdminTools.Libs.CE841.Pages.Information;


[AtLibraryKey("AT_LIB_NODE_INFORMATION_PAGE")]
[AtNode("AT_LIB_NODE_INFORMATION", TreeNodesType.Page)]
public class InformationPage : Page
{
    #region Fields

    /// <summary>
    /// Exchange uses this only to log cancellation warnings and read errors.
    /// </summary>
    private Runtime _runtime;
    /// <summary>
    /// Each field keeps the constructor argument with the matching key, so Exchange can reach a
    /// parameter directly instead of searching Groups.
    /// </summary>
    private readonly Parameter _CE841_SIGNIFICANT_PART_VERSION_PARAMETER;
    private readonly Parameter _CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER;
    private readonly Parameter _CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER;
    private readonly Parameter _CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER;
    private readonly Parameter _CE841_MAX_DATA_TIMEOUT_PARAMETER;
    private readonly Parameter _CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER;
    private readonly Parameter _CE841_SMS_MAX_LENGTH_PARAMETER;
    private readonly Parameter _CE841_MAX_LENGTH_PACKET_PARAMETER;
    private readonly Parameter _CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER;
    private readonly Parameter _CE841_COORDINATOR_ADDRESS_PARAMETER;
    private readonly Parameter _CE841_MAX_NUMBER_CHILD_NODES_PARAMETER;
    private readonly Parameter _CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER;
    private readonly Parameter _CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER;
    private readonly Parameter _CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER;
    private readonly Parameter _CE841_VERSION_PARAMETER;
    private readonly Parameter _CE841_COMMUNICATION_SPEED_PARAMETER;

    #endregion

    #region ctor

    public InformationPage(
    [AtLibraryKey("CE841_SIGNIFICANT_PART_VERSION_PARAMETER")] Parameter CE841_SIGNIFICANT_PART_VERSION_PARAMETER,
    [AtLibraryKey("CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER")] Parameter CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER,
    [AtLibraryKey("CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER")] Parameter CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER,
    [AtLibraryKey("CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER")] Parameter CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER,
    [AtLibraryKey("CE841_MAX_DATA_TIMEOUT_PARAMETER")] Parameter CE841_MAX_DATA_TIMEOUT_PARAMETER,
    [AtLibraryKey("CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER")] Parameter CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER,
    [AtLibraryKey("CE841_SMS_MAX_LENGTH_PARAMETER")] Parameter CE841_SMS_MAX_LENGTH_PARAMETER,
    [AtLibraryKey("CE841_MAX_LENGTH_PACKET_PARAMETER")] Parameter CE841_MAX_LENGTH_PACKET_PARAMETER,
    [AtLibraryKey("CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER")] Parameter CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER,
    [AtLibraryKey("CE841_COORDINATOR_ADDRESS_PARAMETER")] Parameter CE841_COORDINATOR_ADDRESS_PARAMETER,
    [AtLibraryKey("CE841_MAX_NUMBER_CHILD_NODES_PARAMETER")] Parameter CE841_MAX_NUMBER_CHILD_NODES_PARAMETER,
    [AtLibraryKey("CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER")] Parameter CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER,
    [AtLibraryKey("CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER")] Parameter CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER,
    [AtLibraryKey("CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER")] Parameter CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER,
    [AtLibraryKey("CE841_VERSION_PARAMETER")] Parameter CE841_VERSION_PARAMETER,
    [AtLibraryKey("CE841_COMMUNICATION_SPEED_PARAMETER")] Parameter CE841_COMMUNICATION_SPEED_PARAMETER,
    Runtime runtime)
    {
        _runtime = runtime;
        Editable = false;
        // The page and both groups are read-only. Only the first group shows check boxes.
        Groups = new ObservableCollection<Group>
        {
            new Group
            {
                // The caption is the localized text at construction time and is not looked up
                // again here when the culture changes.
                Caption = Main.GetString("CE841_INFORMATION_AND_STATUS"),
                Symbol = "INFORMATION_PAGE_INFORMATION_AND_STATUS_GROUP",
                Editable = false,
                Parameters = new ObservableCollection<Parameter>
                {
                    CE841_SIGNIFICANT_PART_VERSION_PARAMETER,
                    CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER,
                    CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER,
                    CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER
                },
                CheckAll = false,
                CheckBoxShow = true
            },
            new Group
            {
                Caption = Main.GetString("CE841_COORDINATOR_INFORMATION"),
                Symbol = "INFORMATION_PAGE_COORDINATOR_INFORMATION_GROUP",
                Editable = false,
                CheckBoxShow = false,
                CheckAll = false,
                Parameters = new ObservableCollection<Parameter>
                {
                    CE841_MAX_DATA_TIMEOUT_PARAMETER,
                    CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER,
                    CE841_SMS_MAX_LENGTH_PARAMETER,
                    CE841_MAX_LENGTH_PACKET_PARAMETER,
                    CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER,
                    CE841_COORDINATOR_ADDRESS_PARAMETER,
                    CE841_MAX_NUMBER_CHILD_NODES_PARAMETER,
                    CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER,
                    CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER,
                    CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER,
                    CE841_VERSION_PARAMETER,
                    CE841_COMMUNICATION_SPEED_PARAMETER
                }
            }
        };
        // The fields and the groups hold the same Parameter objects, so values Exchange writes
        // through a field show up in the group the page displays.
        _CE841_SIGNIFICANT_PART_VERSION_PARAMETER = CE841_SIGNIFICANT_PART_VERSION_PARAMETER;
        _CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER = CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER;
        _CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER = CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER;
        _CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER = CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER;
        _CE841_MAX_DATA_TIMEOUT_PARAMETER = CE841_MAX_DATA_TIMEOUT_PARAMETER;
        _CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER = CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER;
        _CE841_SMS_MAX_LENGTH_PARAMETER = CE841_SMS_MAX_LENGTH_PARAMETER;
        _CE841_MAX_LENGTH_PACKET_PARAMETER = CE841_MAX_LENGTH_PACKET_PARAMETER;
        _CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER = CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER;
        _CE841_COORDINATOR_ADDRESS_PARAMETER = CE841_COORDINATOR_ADDRESS_PARAMETER;
        _CE841_MAX_NUMBER_CHILD_NODES_PARAMETER = CE841_MAX_NUMBER_CHILD_NODES_PARAMETER;
        _CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER = CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER;
        _CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER = CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER;
        _CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER = CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER;
        _CE841_VERSION_PARAMETER = CE841_VERSION_PARAMETER;
        _CE841_COMMUNICATION_SPEED_PARAMETER = CE841_COMMUNICATION_SPEED_PARAMETER;
        // Gives each parameter a link back to the group that owns it. Do this after Groups is
        // built, or the links are missing.
        foreach (var group in Groups)
        {
            // Both groups are built above with non-null Parameters collections, so this loop
            // covers all sixteen parameters.
            foreach (var param in group.Parameters)
            {
                param.GroupObj = group;
            }
        }
    }

    #endregion

    #region Public method
    /// <summary>
    /// Reads three device states in a fixed order: version, route running status, then master node
    /// info. Each parameter is written only while its State is Valid. Any DeviceActionType other
    /// than None is refused before anything is read.
    /// </summary>
    public override async Task Exchange(PageExchangeContext context, CancellationToken cancellationToken)
    {
        var session = context.Session;
        // This check sits outside both try blocks, so the NotSupportedException reaches the caller
        // unchanged and no read is sent. The message is the localized warning with the word
        // "action" appended.
        if (context.DeviceActionType != DeviceActionType.None)
        {
            throw new NotSupportedException(Main.GetString("CE841_WARNING_UNSUPPORTED_EXCHANGE_INFO") + "action");
        }

        // The version read sits in the same try as the route status read, so a version failure
        // also marks the three route status parameters as ErrorRead.
        var _significantPartVersion = this._CE841_SIGNIFICANT_PART_VERSION_PARAMETER;
        var parametersGroupOne = new[] { _CE841_INITIALIZATION_NETWORK_STATUS_PARAMETER, _CE841_INITIALIZATION_NETWORK_NUMBER_CHILDNODES_PARAMETER, _CE841_INITIALIZATION_NETWORK_WORKING_STATUS_PARAMETER };
        try
        {
            // A parameter that is not Valid is left untouched: it is not read and gets no new
            // ExecState.
            if (_significantPartVersion.State == ParameterState.Valid)
            {
                var answerST00 = await session.ReadState("ST_GET_VERSION_INFORMATION", cancellationToken);

                // A null answer ends the whole exchange here, so neither the route status nor the
                // master node info is read on this pass.
                if (answerST00 == null)
                {
                    _significantPartVersion.ExecState = ParameterExecutionState.ErrorRead;
                    return;
                }
                // The whole answer is stored as received in the first value slot. Unlike the route
                // and master node answers, it is not split into lines.
                _significantPartVersion.Values[0].Value = answerST00;
                _significantPartVersion.ExecState = ParameterExecutionState.NoError;
            }
            // One read serves all three route status parameters, so it runs when at least one of
            // them is Valid.
            if (parametersGroupOne.Any(param => param.State == ParameterState.Valid))
            {
                var answerST1D = await session.ReadState("ST_GET_ROUTE_RUNNING_STATUS", cancellationToken);

                // As with the version, a null answer returns at once. All three route parameters
                // are marked ErrorRead, Valid or not, and the master node read never happens.
                if (answerST1D == null)
                {
                    parametersGroupOne.Iter(x => x.ExecState = ParameterExecutionState.ErrorRead);
                    return;
                }

                // Lines are split on newline and empty lines are dropped. A blank line in the
                // answer would therefore shift every later field down one slot.
                var dataST1D = answerST1D.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Every line is translated whether or not its parameter is Valid, so an unknown
                // keyword fails the whole block. For example, "EndOfNetworkAccess\n5\nIdle"
                // becomes the localized done text, "5" and the localized idle text.
                foreach (var (item, index) in dataST1D.Select((item, index) => (item, index)))
                {
                    // Only fields 0 and 2 are turned into localized text. Field 1 is shown as
                    // received. An unknown keyword in either field throws, and the catch below
                    // marks the unfilled parameters as ErrorRead.
                    if (index == 0)
                    {
                        // Writing back into dataST1D while the Select over it is being enumerated
                        // works because arrays do not track modification, and item still holds the
                        // original keyword.
                        dataST1D[0] = item switch
                        {
                            "NetworkAccessing" => Main.GetString("CE841_Resp_Init_Network_Progress"),
                            "EndOfNetworkAccess" => Main.GetString("CE841_Resp_Init_Network_Done"),
                            _ => throw new ArgumentOutOfRangeException(item.ToString())
                        };
                    }

                    if (index == 2)
                    {
                        dataST1D[2] = item switch
                        {
                            "Idle" => Main.GetString("CE841_Resp_Work_Status_Idle"),
                            "SlaveRegistration" => Main.GetString("CE841_Resp_Work_Status_SlaveReg"),
                            "IapUpdating" => Main.GetString("CE841_Resp_Work_Status_IapUpdt"),
                            "Other" => Main.GetString("CE841_Resp_Work_Status_Other"),
                            _ => throw new ArgumentOutOfRangeException(item.ToString())
                        };
                    }

                }
                // The answer is mapped by position: field i goes to parameter i. Reordering
                // parametersGroupOne changes which field each parameter shows. An answer with
                // fewer than three lines throws IndexOutOfRange.
                for (var i = 0; i < parametersGroupOne.Length; i++)
                {
                    // Lines whose parameter is not Valid are translated above but never stored.
                    if (parametersGroupOne[i].State == ParameterState.Valid)
                    {
                        parametersGroupOne[i].Values[0].Value = dataST1D[i];
                        parametersGroupOne[i].ExecState = ParameterExecutionState.NoError;
                    }
                }
            }
        }
        catch (OperationCanceledException ocEx)
        {
            // This catch comes before the general one, so cancellation is not logged as a read
            // error, no parameter is marked ErrorRead, and the coordinator read is never
            // attempted.
            var errorMessage = Main.GetString("Log_CcoCancellation");
            _runtime.LogWarning(errorMessage);
            throw new AtException(MessageType.Warning, errorMessage, ocEx);
        }
        catch (Exception)
        {
            // Only Valid parameters whose ExecState is not NoError are marked. For example, if the
            // version read succeeds and the route read then throws, the version keeps NoError and
            // the three route parameters become ErrorRead.
            parametersGroupOne.Where(par => par.State == ParameterState.Valid && par.ExecState != ParameterExecutionState.NoError)
                .Iter(elem => elem.ExecState = ParameterExecutionState.ErrorRead);
            if (_significantPartVersion.State == ParameterState.Valid && _significantPartVersion.ExecState != ParameterExecutionState.NoError)
            {
                _significantPartVersion.ExecState = ParameterExecutionState.ErrorRead;
            }

            // The error is logged and swallowed, and control falls through to the coordinator
            // read.
            _runtime.LogError(Main.GetString("Log_CcoReadError"));
        }

        // These locals only give shorter names to the fields. The array order below, not these
        // names, decides which answer line each parameter gets.
        var _maxDataTimeout = this._CE841_MAX_DATA_TIMEOUT_PARAMETER;
        var _maxWatingTime = this._CE841_MAX_WAITING_TIME_TRANSMISSION_PARAMETER;
        var _SmsMaxLength = this._CE841_SMS_MAX_LENGTH_PARAMETER;
        var _maxLengthPacket = this._CE841_MAX_LENGTH_PACKET_PARAMETER;
        var _waitingTimeUpdateOperation = this._CE841_WAITING_TIME_UPDATE_OPERATION_PARAMETER;
        var _masterNodeAddress = this._CE841_COORDINATOR_ADDRESS_PARAMETER;
        var _maxChildNodeNumber = this._CE841_MAX_NUMBER_CHILD_NODES_PARAMETER;
        var _currentChildNodeNumber = this._CE841_CURRENT_NUMBER_CHILD_NODES_PARAMETER;
        var _commProtocolReleaseDate = this._CE841_RELEASE_DATE_COMMUNICATION_PROTOCOL_PARAMETER;
        var _commAgreementDate = this._CE841_DATE_COMMUNICATION_AGREEMENT_PARAMETER;
        var _version = this._CE841_VERSION_PARAMETER;
        var _communicationSpeed = this._CE841_COMMUNICATION_SPEED_PARAMETER;

        var parametersGroupTwo = new[]
        {
            _maxDataTimeout, _maxWatingTime, _SmsMaxLength, _maxLengthPacket,
            _waitingTimeUpdateOperation, _masterNodeAddress, _maxChildNodeNumber, _currentChildNodeNumber,
            _commProtocolReleaseDate, _commAgreementDate, _version, _communicationSpeed
        };
        // One read fills all twelve coordinator parameters. It is skipped when none of them is
        // Valid.
        if (parametersGroupTwo.Any(param => param.State == ParameterState.Valid))
        {
            // This try covers only the master node read, so a failure here cannot change the
            // results already written to the first group.
            try
            {
                var answerST1F = await session.ReadState("ST_GET_MASTER_NODE_MODE_INFO", cancellationToken);
                // A null answer marks all twelve as ErrorRead, including ones that are not Valid,
                // and ends the exchange.
                if (answerST1F == null)
                {
                    parametersGroupTwo.Iter(x => x.ExecState = ParameterExecutionState.ErrorRead);
                    return;
                }

                // The answer is split on newlines the same way as the route answer. If fewer than
                // twelve lines remain, indexing for a Valid parameter past the end throws, and the
                // catch marks all twelve as ErrorRead.
                var dataST1F = answerST1F.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Index i matches field i of the answer. Index 11 is the speed and must stay last
                // in parametersGroupTwo.
                for (int i = 0; i < parametersGroupTwo.Length; i++)
                {
                    if (parametersGroupTwo[i].State == ParameterState.Valid)
                    {
                        // The speed is expected as "value unit" with one space. For example, "9600
                        // bit/s" becomes "9600 " plus the localized bit unit. Any other unit, or a
                        // missing space, throws.
                        if (i == 11)
                        {
                            // The speed is split on a single space. With two spaces, "9600  bit/s"
                            // yields an empty unit and throws. Text after the unit is ignored, and
                            // "115.2 Kbit/s" becomes "115.2 " plus the localized kbit unit.
                            var stringSpeed = dataST1F[11].ToString().Split(' ');
                            var stringSpeedUnit = stringSpeed[1];
                            dataST1F[11] = stringSpeedUnit switch
                            {
                                "bit/s" => stringSpeed[0] + " " + Main.GetString("CE841_Resp_ComunicSpeed_bit"),
                                "Kbit/s" => stringSpeed[0] + " " + Main.GetString("CE841_Resp_ComunicSpeed_kbit"),
                                _ => throw new ArgumentOutOfRangeException(stringSpeedUnit.ToString())
                            };
                        }

                        // For index 11 this is the rewritten speed text; every other field is
                        // stored as received.
                        parametersGroupTwo[i].Values[0].Value = dataST1F[i];
                        parametersGroupTwo[i].ExecState = ParameterExecutionState.NoError;
                    }
                }
            }
            catch (OperationCanceledException ocEx)
            {
                // Cancellation is handled the same way as in the first block: a warning is logged
                // and the exception is wrapped as a warning AtException.
                var errorMessage = Main.GetString("Log_CcoCancellation");
                _runtime.LogWarning(errorMessage);
                throw new AtException(MessageType.Warning, errorMessage, ocEx);
            }
            catch (Exception)
            {
                // Unlike the first block, every coordinator parameter is marked ErrorRead,
                // including ones already set to NoError on this pass, and the exception is then
                // rethrown to the caller.
                parametersGroupTwo.Iter(elem => elem.ExecState = ParameterExecutionState.ErrorRead);
                _runtime.LogError(Main.GetString("Log_CcoReadError"));
                throw;
            }
        }
    }

    #endregion
}
