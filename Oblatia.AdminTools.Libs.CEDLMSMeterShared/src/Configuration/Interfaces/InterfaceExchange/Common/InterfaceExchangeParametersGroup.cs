/*
 * Groups the exchange settings of one meter interface and reads or writes the selected ones
 * through the page's HES session, using state keys filled in with this interface's name.
 * HandleAction first checks that something is selected and that the interface exists on the
 * device, and it caches the active-profile snapshot that Read uses. Handle sends the work to Read
 * or Write. Write first stores the protocol and active COM profile together as a checked pair, in
 * the order the device's current profile needs. Only after that does it write the remaining
 * parameters one by one, stopping at the first failure.
 */
using System.Collections.ObjectModel;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.AdminTools.SharedResources;
using Oblatia.Cloud.Primitives.Exchange.Interfaces;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Interfaces.InterfaceExchange.Common;

public class InterfaceExchangeParametersGroup : GroupEx
{
    /// <summary>
    /// These fields keep typed references so the protocol and profile pair can be handled apart
    /// from the generic loop over Parameters.
    /// </summary>
    private readonly Runtime _runtime;
    private readonly DeviceVersion _version;
    private readonly ICEStringLocalizer _localizer;
    private readonly ProtocolParameter _protocolParameter;
    private readonly ActiveComPortParameter _activeComPortParameter;
    private readonly DlmsAddressParameter _dlmsAddressParameter;
    private readonly SpeedParameter _speedParameter;
    private readonly HdlcTimeoutParameter _hdlcTimeoutParameter;
    private readonly HdlcIntercharacterTimeoutParameter _hdlcIntercharacterTimeoutParameter;
    private readonly TcpUdpTimeoutParameter _tcpUdpTimeoutParameter;
    private readonly WriteWithoutButtonLockParameter _writeWithoutButtonLockParameter;
    private readonly string _interfaceName;
    /// <summary>
    /// This is set only by the four-argument HandleAction, and Read uses it to fill the active COM
    /// profile without reading the meter.
    /// </summary>
    private PortActiveComProfileDTO _activeComProfiles;

    public InterfaceExchangeParametersGroup(
        Runtime runtime,
        ICEStringLocalizer localizer,
        DeviceVersion version,
        ProtocolParameter protocolParameter,
        ActiveComPortParameter activeComPortParameter,
        DlmsAddressParameter dlmsAddressParameter,
        SpeedParameter speedParameter,
        HdlcTimeoutParameter hdlcTimeoutParameter,
        HdlcIntercharacterTimeoutParameter hdlcIntercharacterTimeoutParameter,
        TcpUdpTimeoutParameter tcpUdpTimeoutParameter,
        WriteWithoutButtonLockParameter writeWithoutButtonLockParameter,
        string interfaceName,
        string interfaceCaption)
    {
        _runtime = runtime;
        _version = version;
        _localizer = localizer;
        _interfaceName = interfaceName;
        Caption = localizer[interfaceCaption];
        ShowTable = true;
        Visible = true;
        Editable = true;
        CheckBoxShow = true;

        // The order of this list is the order used by both Read and Write.
        Parameters = new ObservableCollection<Parameter>()
        {
            protocolParameter,
            activeComPortParameter,
            dlmsAddressParameter,
            speedParameter,
            hdlcTimeoutParameter,
            hdlcIntercharacterTimeoutParameter,
            tcpUdpTimeoutParameter
        };

        // Because && binds tighter than ||, this means: a CEx10 meter on the Local interface, or
        // any meter that is not CEx10. For example, a CEx10 meter on another interface never gets
        // the write-without-button parameter, and the CE401 check below also drops it for matching
        // symbols.
        if (Constants.MetersCEx10.Any(w => version.Symbol.Contains(w)) &&
            _interfaceName == Port.Local.ToString() ||
            !Constants.MetersCEx10.Any(w => version.Symbol.Contains(w)))
        {
            if (!version.Symbol.Contains("CE401"))
            {
                Parameters.Add(writeWithoutButtonLockParameter);
            }
        }

        _protocolParameter = protocolParameter;
        _activeComPortParameter = activeComPortParameter;
        _dlmsAddressParameter = dlmsAddressParameter;
        _speedParameter = speedParameter;
        _hdlcTimeoutParameter = hdlcTimeoutParameter;
        _hdlcIntercharacterTimeoutParameter = hdlcIntercharacterTimeoutParameter;
        _tcpUdpTimeoutParameter = tcpUdpTimeoutParameter;
        _writeWithoutButtonLockParameter = writeWithoutButtonLockParameter;
        // The back reference lets each parameter reach the group it belongs to, including the
        // optional one added above.
        foreach (var par in Parameters)
        {
            par.GroupObj = this;
        }
    }

    public async Task HandleAction(
        string[] availablePorts,
        PortActiveComProfileDTO activeComProfiles,
        PageExchangeContext context,
        CancellationToken cancellationToken
    )
    {
        // выбирается любой из параметров - исключительно для проверки интерфейса поддерживается на данном устройстве
        if (!Parameters.Any(a => a.State == ParameterState.Selected))
        {
            return;
        }

        // If the device does not offer this interface, every parameter is marked OperationNotFound
        // and a warning is logged. No exchange is attempted.
        if (!availablePorts.Contains(_interfaceName))
        {
            Parameters.SetExecutionResultState(ParameterExecutionState.OperationNotFound);
            _runtime.LogWarning(
                string.Format(_localizer["Log_InterfaceAbsent"], _interfaceName));
            return;
        }

        // The snapshot must be stored before the exchange starts, because Read takes the active
        // profile from it.
        _activeComProfiles = activeComProfiles;
        // This continues into the two-argument HandleAction inherited from the base group.
        await HandleAction(context, cancellationToken);
    }

    public override async Task Handle(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // Action types other than Read and Write are ignored.
        switch (context.DeviceActionType)
        {
            case DeviceActionType.Read:
                await Read(context, cancellationToken);
                break;

            case DeviceActionType.Write:
                await Write(context, cancellationToken);
                break;
        }
    }

    public async Task Read(PageExchangeContext context, CancellationToken cancellationToken)
    {
        foreach (var para in Parameters.OfType<CommonReadWriteParameter>())
        {
            if (para == null)
            {
                continue;
            }

            try
            {
                if (para.State != ParameterState.Selected)
                {
                    continue;
                }

                //Сначала надо проверить профиль, с который мы сейчас работаем, а потом считать протокол, игнорируем сам активный профиль
                if (para is ActiveComPortParameter)
                {
                    // The profile is taken from the snapshot passed to HandleAction instead of
                    // being read from the meter. If this interface has no entry, the parameter
                    // fails and reading stops for all parameters after it in the list.
                    var profile = ActiveComProfiles.GetActiveComProfileForInterface(_interfaceName, _activeComProfiles);
                    if (profile is not null)
                    {
                        // The enum is handed over as its numeric text, for example "2" for a
                        // member whose value is 2.
                        para.SetValue(((int)profile).ToString());
                    }
                    else
                    {
                        para.SetState(false);
                        return;
                    }

                    continue;
                }

                // A null key means the parameter is not exchanged through a HES state, so it is
                // skipped rather than failed.
                var key = para.GetStateKey();

                // если ключ не понят, то парамер работает по-другому
                if (key is null)
                {
                    continue;
                }

                var keyMeta = GetKey(key);
                var state = await context.Session.ReadState(keyMeta, cancellationToken);
                para.SetValue(state);
            }
            catch (OperationCanceledException)
            {
                // Cancellation passes through without marking the parameter, but any other error
                // marks it failed and is rethrown. That ends the loop, so later parameters keep
                // their old state.
                throw;
            }
            catch (Exception)
            {
                para.SetState(false);
                throw;
            }
        }
    }

    public async Task Write(PageExchangeContext context, CancellationToken cancellationToken)
    {
        // The pattern combinator binds first, so this reads as "protocol or profile parameter, and
        // selected". A failed pair write cancels all remaining writes.
        if (Parameters.Any(w => w is ProtocolParameter or ActiveComPortParameter && w.State == ParameterState.Selected))
        {
            var success = await WriteActiveComProfileAndProtocol(context, cancellationToken);
            if (!success)
            {
                return;
            }
        }

        // The pair was handled above, so it is filtered out here and not written a second time.
        var inputParameters = Parameters.Where(w => w is not ProtocolParameter and not ActiveComPortParameter);
        var allparams = inputParameters.OfType<CommonReadWriteParameter>();
        foreach (var para in allparams)
        {
            if (para == null)
            {
                continue;
            }

            try
            {
                if (para.State != ParameterState.Selected)
                {
                    continue;
                }

                // Unlike Read, a missing key or a null value here fails the parameter and stops
                // the whole write, and so does a write the session rejects.
                var key = para.GetStateKey();
                if (key is null)
                {
                    para.SetState(false);
                    return;
                }

                var keyMeta = GetKey(key);
                var state = para.GetValue();
                if (state is null)
                {
                    para.SetState(false);
                    return;
                }

                // The result of the session write becomes the parameter's state, so a false result
                // is shown on that parameter before the loop stops.
                var success = await context.Session.WriteState(keyMeta, state!, cancellationToken);
                para.SetState(success);
                if (!success)
                {
                    return;
                }
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception)
            {
                para.SetState(false);
                throw;
            }
        }
    }

    private async Task<bool> WriteActiveComProfileAndProtocol(PageExchangeContext context,
        CancellationToken cancellationToken)
    {
        // Both values are parsed by enum member name, and the user's combination is checked before
        // anything is read from the meter.
        var protocol = _protocolParameter.GetValue();
        if (protocol is null)
        {
            return false;
        }

        var selectedProtocol = Enum.Parse<IecLocalPortProtocol>(protocol);

        var currentActiveComProfile = _activeComPortParameter.GetValue();

        if (currentActiveComProfile is null)
        {
            return false;
        }

        var selectedActiveComProfile = Enum.Parse<ActiveComProfile>(currentActiveComProfile);

        if (!CheckProtocolProfile(selectedProtocol, selectedActiveComProfile))
        {
            _runtime.LogError(_localizer["Log_ProfileForProtocol"]);

            // обе переменные работают вместе, и нерабочую комбинацию нам сетить не нужно
            // но по результаты работы потока будет видно, что невозможно записать данные комбинации, что не соответствуют друг другу
            _protocolParameter.SetState(false);
            _activeComPortParameter.SetState(false);

            return false;
        }

        // Получем состояние портов для активной COM IP
        var stateKey = _activeComPortParameter.GetStateKey();

        if (stateKey is null)
        {
            _activeComPortParameter.SetState(false);
            return false;
        }

        var keyActiveProfile = GetKey(stateKey);

        // The active profile state covers every port, so it is read fresh and this interface's
        // entry is taken from it. The whole parsed set is kept because WriteActiveProfile must
        // send all ports back.
        var stateFromMeter = await context.Session.ReadState(keyActiveProfile, cancellationToken);
        var activeComProfileReaded = ActiveComProfiles.ParseActiveComProfile(stateFromMeter);
        if (activeComProfileReaded is null)
        {
            _activeComPortParameter.SetState(false);
            return false;
        }

        var activeComProfileForCurrentInterfaceFromDevice =
            ActiveComProfiles.GetActiveComProfileForInterface(_interfaceName, activeComProfileReaded);

        if (activeComProfileForCurrentInterfaceFromDevice is null)
        {
            _activeComPortParameter.SetState(false);
            return false;
        }

        // теперь считываем протокол
        var protocolKey = _protocolParameter.GetStateKey();

        if (protocolKey is null)
        {
            _protocolParameter.SetState(false);
            return false;
        }

        var keyProtocol = GetKey(protocolKey);

        bool needTryToWrite = false;
        // The write order depends on whether the device's current profile already suits the new
        // protocol. Example: the device has RS and the user picks RS_Local_DLMS with OpticOrModem;
        // RS does not suit RS_Local_DLMS, so the profile is written first and the protocol second.
        // If the device has OpticOrModem and the user picks RS_Optic_DLMS with RS, the protocol is
        // written first and the profile second.
        if (!CheckProtocolProfile(selectedProtocol, activeComProfileForCurrentInterfaceFromDevice))
        {
            // если стоит активным профиль для RS Optic/Modem, то на самом деле получается профиль выбран
            // RS 485, поэтому надо конфигурировать в обратном порядке
            if (activeComProfileForCurrentInterfaceFromDevice == selectedActiveComProfile)
            {
                _runtime.LogError(_localizer["Log_ProfileForProtocol"]);

                // обе переменные работают вместе, и нерабочую комбинацию нам сетить не нужно
                // но по результаты работы потока будет видно, что невозможно записать данные комбинации, что не соответствуют друг другу
                _protocolParameter.SetState(false);
                _activeComPortParameter.SetState(false);

                return false;
            }
            else
            {
                needTryToWrite = true;
            }
        }
        else
        {
            // This is the compatible case: the protocol goes first while the device profile still
            // accepts it, and the profile follows.
            if (!await WriteProtocol(context, keyProtocol, selectedProtocol.ToString(), cancellationToken))
            {
                return false;
            }

            if (!await WriteActiveProfile(context, keyActiveProfile, selectedActiveComProfile,
                    activeComProfileReaded,
                    cancellationToken))
            {
                return false;
            }
        }

        // This is the incompatible case: the profile is switched first so the protocol written
        // after it matches.
        if (needTryToWrite)
        {
            if (!await WriteActiveProfile(context, keyActiveProfile, selectedActiveComProfile, activeComProfileReaded,
                    cancellationToken))
            {
                return false;
            }

            if (!await WriteProtocol(context, keyProtocol, selectedProtocol.ToString(), cancellationToken))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// This writes the protocol text under an already filled key. On an error other than
    /// cancellation, both halves of the pair are marked failed, because neither is meaningful
    /// alone.
    /// </summary>
    private async Task<bool> WriteProtocol(PageExchangeContext context, string state, string protocolValue,
        CancellationToken ct = default)
    {
        try
        {
            var result = await context.Session.WriteState(state, protocolValue, ct);
            _protocolParameter.SetState(result);
            return result;
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            _protocolParameter.SetState(false);
            _activeComPortParameter.SetState(false);
            throw;
        }
    }

    private async Task<bool> WriteActiveProfile(
        PageExchangeContext context,
        string state,
        ActiveComProfile needToWriteComProfile,
        PortActiveComProfileDTO portActiveComProfileFromDevice,
        CancellationToken ct = default
    )
    {
        try
        {
            // сохраняем все профили, необходимо для записи активного
            var lstNewProfile = new List<PortActiveComProfile>();
            // The new value keeps every port's profile from the device copy and replaces only the
            // entry whose port name equals _interfaceName. The state stores all ports in one JSON
            // value, so sending just one would drop the others.
            foreach (var portProfile in portActiveComProfileFromDevice.PortActiveComProfile)
            {
                var newProfile = new PortActiveComProfile(portProfile.Port,
                    portProfile.Port.ToString() == _interfaceName
                        ? needToWriteComProfile
                        : portProfile.ActiveComProfile);
                lstNewProfile.Add(newProfile);
            }

            var result = await context.Session.WriteState(state,
                System.Text.Json.JsonSerializer.Serialize(new PortActiveComProfileDTO(lstNewProfile)), ct);
            // On an error other than cancellation, the catch below marks both protocol and profile
            // failed, just as WriteProtocol does.
            _activeComPortParameter.SetState(result);
            return result;
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception)
        {
            _activeComPortParameter.SetState(false);
            _protocolParameter.SetState(false);
            throw;
        }
    }

    // проверка на соответсвие профилей протоколам
    private bool CheckProtocolProfile(IecLocalPortProtocol? protocol, ActiveComProfile? profile)
    {
        // Only two protocols are recognised: RS_Local_DLMS works only with OpticOrModem, and
        // RS_Optic_DLMS works with OpticOrModem or RS. Any other protocol, or a null on either
        // side, gives false.
        if (protocol is null || profile is null)
        {
            return false;
        }

        if ((protocol == IecLocalPortProtocol.RS_Local_DLMS && profile == ActiveComProfile.OpticOrModem) ||
            (protocol == IecLocalPortProtocol.RS_Optic_DLMS &&
             (profile == ActiveComProfile.OpticOrModem || profile == ActiveComProfile.RS)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The key pattern is filled for this interface by passing the "PORT" placeholder name and
    /// _interfaceName to CommonMethods.GetHesSymbolByPrefix.
    /// </summary>
    private string GetKey(string meta)
    {
        return CommonMethods.GetHesSymbolByPrefix(meta, "PORT", _interfaceName);
    }
}
