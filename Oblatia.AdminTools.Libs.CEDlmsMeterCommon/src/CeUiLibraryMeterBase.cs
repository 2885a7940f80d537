/*
 * Runs meter exchanges and version detection on top of the device base. Any failure other than
 * cancellation or unsupported data closes the session and becomes an error result. The auth level
 * kept by OnSessionOpeningCallback is read by OnSessionOpenCompleteCallback, so whether the serial
 * number is read depends on the opening callback having configured the session.
 * TryGetDeviceVersion registers that callback before detecting the map.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;
using DeviceConfiguration = Oblatia.Hes.Exchanger.Core.Model.DeviceConfiguration;

namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon;

/// <summary>
/// Base of the DLMS (SPODES) and SMP-M meters' devices: pages exchange through
/// CommonDLMSExchangeHandler, the version comes from the detected protocol map, and a DLMS session
/// takes the password and address of the device's session data.
/// </summary>
public abstract class CeUiLibraryMeterBase : CeUiLibraryDeviceBase
{
    private readonly ICEStringLocalizer _localizer;
    private readonly Runtime _runtime;
    /// <summary>
    /// Set only when a DLMS session is configured; a session with another protocol leaves the
    /// previous value in place.
    /// </summary>
    private SPODES_AUTH_LEVEL _spodesAuthLevel;

    protected CeUiLibraryMeterBase(CEMeterBaseSettings settings)
        : base(new CEDeviceSettings(settings.LibraryAssembly, settings.Version, settings.Localizer, settings.Runtime))
    {
        _localizer = settings.Localizer;
        _runtime = settings.Runtime;
    }

    public sealed override async Task<ActionResult> Exchange(IDeviceSession session, DeviceActionType deviceActionType, List<TreeNode> nodes,
        UpdateProgressDelegate progressUpdate, ParameterValueUpdatedArg rview, CancellationToken cancellationToken = default)
    {
        var exchangeProcess = new CommonDLMSExchangeHandler(Configuration, Store, session, deviceActionType, nodes, progressUpdate, _localizer, _runtime);
        try
        {
            // Runs the exchange on a pool thread; the token can also cancel the task before it
            // starts.
            await Task.Run(async () => await exchangeProcess.Exchange(cancellationToken), cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Cancellation and unsupported data reach the caller without the session being closed;
            // only other failures close it.
            throw;
        }
        catch (UnsupportedDataException)
        {
            throw;
        }
        catch (Exception ex)
        {
            return await CloseSessionHard(session, ex);
        }
        finally
        {
            // The set calls each node's callback once even if the list repeats a node, and this
            // runs on success and on failure alike.
            foreach (var node in new HashSet<TreeNode>(nodes))
            {
                node.ExchangeCallbackObj?.Callback?.Invoke();
            }
        }

        // Reached only after a successful exchange, because the error path returns earlier.
        progressUpdate.Invoke(new RunningOperationData(100));
        return new ActionResult { ResultCode = ResultCode.OK, ErrorDescription = "" };
    }

    public override async Task<ActionResult> Exchange(IDeviceSession session, DeviceActionType deviceActionType, IEnumerable<Parameter> parameters,
        UpdateProgressDelegate progressUpdate, CancellationToken cancellationToken = default)
    {
        try
        {
            // With no finally here, node callbacks and progress are left alone, and cancellation
            // is caught like any other failure, so it closes the session.
            return await new DlmsParametersExchangeHandler(session, Configuration, deviceActionType, parameters).Exchange(cancellationToken);
        }
        catch (Exception ex)
        {
            return await CloseSessionHard(session, ex);
        }
    }

    /// <summary>
    /// A failure while closing goes to debug output only; the result carries the exchange's error.
    /// </summary>
    private async Task<ActionResult> CloseSessionHard(IDeviceSession session, Exception ex)
    {
        try
        {
            await Task.Run(async () => await CloseSessionSoft(session));
        }
        catch (Exception e)
        {
            Debug.WriteLine(e);
        }

        return new ActionResult { ResultCode = ResultCode.Error, ErrorDescription = ex.Message ?? "" };
    }

    protected abstract DeviceVersion GetDlmsDeviceVersion(string deviceType, string spodesVersion);

    /// <summary>
    /// "PROTO_MAP_SPODES_CE308_S.2.0" gives model "308" and SPODES version "2";
    /// "PROTO_MAP_SMP_M_CE208_V3" gives the version "CE208 (SMPM v3)"; another map gives none.
    /// </summary>
    public override async Task<DeviceVersion> TryGetDeviceVersion(IDeviceSession session, CancellationToken cancellationToken = default)
    {
        session.SetConfigHandler(OnSessionOpeningCallback);
        var proto = await session.TryDetectMap(cancellationToken);
        if (proto is null) return null;
        // Group 2 allows optional dotted digit parts after the three model digits, as in CE308.1,
        // and group 3 takes only 2 or 4, so "PROTO_MAP_SPODES_CE308_S.3.0" matches neither pattern
        // and gives null.
        var spodesMatch = Regex.Match(proto, @"^PROTO_MAP_SPODES_CE(\d{3})(\d*[.]{1}\d*)*_S\.(2|4)[\.]0$");
        if (spodesMatch.Success)
        {
            return GetDlmsDeviceVersion(spodesMatch.Groups[1].Value, spodesMatch.Groups[3].Value);
        }

        var smpmMatch = Regex.Match(proto, @"^PROTO_MAP_SMP_M_CE(\d{3})(\d*[.]{1}\d*)*_V(\d{1})$");
        if (smpmMatch.Success)
        {
            // Gives null when the library lists no such symbol; the version must be a single
            // digit, so "_V10" does not match.
            return Version.DeviceLibrary.DevVersions.FirstOrDefault(x => x.Symbol == $"CE{smpmMatch.Groups[1].Value} (SMPM v{smpmMatch.Groups[3].Value})");
        }

        return null;
    }

    protected override void SortRootNodes(ObservableCollection<TreeNode> nodes)
    {
        DefaultLibraryTreeSkeleton.Skeleton.SortDataModelNodes(nodes);
    }

    /// <summary>
    /// Only a DLMS session takes the session data's password and address.
    /// </summary>
    protected override void OnSessionOpeningCallback(DeviceConfiguration config)
    {
        if (config.ProtocolSymbol != "PROTO_DLMS")
            return;
        _spodesAuthLevel = Helper.GetAuthLevel(config.ProtocolConfig);
        // A null or empty stored password keeps the configured one.
        config.ProtocolConfig["DLMS_PASSWORD"] =
            string.IsNullOrEmpty(DeviceData?.Session?.Password) ? config.ProtocolConfig["DLMS_PASSWORD"]
            : DeviceData.Session.Password;
        // Only a null address falls back to the configured value.
        config.ProtocolConfig["DLMS_PHYSICAL_SERVER"] = DeviceData?.Session?.DestinationAddr ?? config.ProtocolConfig["DLMS_PHYSICAL_SERVER"];
    }

    /// <summary>
    /// Above the public level the serial number is read into the device context; the session is
    /// closed softly after it in any case.
    /// </summary>
    protected override async Task OnSessionOpenCompleteCallback(IDeviceSession session)
    {
        try
        {
            // Also skipped when there is no device context; a null read stores an empty string.
            if (_spodesAuthLevel > SPODES_AUTH_LEVEL.Public && DeviceContext is not null)
            {
                DeviceContext.SerialNumber = await session.ReadState("ST_SERIAL_NUMBER") ?? string.Empty;
            }
        }
        finally
        {
            // CancellationToken.None keeps a caller's cancellation from aborting the close.
            await session.CloseSoft(CancellationToken.None);
        }
    }
}
