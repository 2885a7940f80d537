/*
 * Detects which CE841 data-concentrator variant a session is talking to, and runs the data
 * exchange for tree nodes through an ExchangeProcess. TryGetDeviceVersion asks the session for a
 * device type string, translates it through a case-insensitive table, and hands the result to the
 * subclass's GetCcoDeviceVersion. Exchange runs the process on the thread pool. It turns
 * unexpected failures into a CriticalError result after a soft session close. In every outcome it
 * fires each node's exchange callback and reports 100% progress.
 */
using Oblatia.AdminTools.DataModel.AbstractUI;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Contracts;
using Oblatia.AdminTools.Libs.CEDevice;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.AdminTools.DataModel.Exceptions;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using Oblatia.Hes.Exchanger.Core.Exceptions;

namespace Oblatia.AdminTools.Libs.CE841.Common;

public abstract class CeUiLibraryMeterCco : CeUiLibraryDeviceBase
{
    /// <summary>
    /// Taken from Main.StringLocalizer, not from the constructor's localizer argument, which only
    /// goes into the device settings; this instance is the one ExchangeProcess receives.
    /// </summary>
    readonly StringLocalizerComposite _localizer = Main.StringLocalizer;
    private readonly Runtime _runtime;

    protected CeUiLibraryMeterCco(System.Reflection.Assembly assembly, DeviceVersion version, StringLocalizerComposite localizer, Runtime runtime)
        : base(new CEDeviceSettings(assembly, version, localizer, runtime))
    {
        _runtime = runtime;
    }

    /// <summary>
    /// Keys match ignoring case, so "hplc_hrf_vango" yields "CE841 (HPLC+HRF) V3"; a detected type
    /// missing from this table makes TryGetDeviceVersion return null.
    /// </summary>
    private static readonly Dictionary<string, string> DeviceTypeMap = new(StringComparer.InvariantCultureIgnoreCase)
    {
        {"NPLC_G3_Unknown", "CE841 (G3-PLC+RF)"},
        {"HPLC_Unknown", "CE841 (HPLC+HRF)"},
        {"HPLC_HRF_Unknown", "CE841 (HPLC+HRF)"},
        {"HPLC_EastSoft", "CE841 (HPLC+HRF) V2"},
        {"HPLC_HRF_EastSoft", "CE841 (HPLC+HRF) V2"},
        {"HPLC_Vango", "CE841 (HPLC+HRF) V3"},
        {"HPLC_HRF_Vango", "CE841 (HPLC+HRF) V3"},
    };
        
    /// <summary>
    /// Возвращает Различная конфигурация счетчика в модели DeviceVersion
    /// </summary>
    /// <param name="deviceType"></param>
    /// <returns>DeviceVersion</returns>
    protected abstract DeviceVersion GetCcoDeviceVersion(string deviceType);

    /// <summary>
    /// Возвращает Различная конфигурация счетчика в модели DeviceVersion
    /// </summary>
    /// <param name="session"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public override async Task<DeviceVersion?> TryGetDeviceVersion(IDeviceSession session,
        CancellationToken cancellationToken = default)
    {
        var deviceType = await session.TryDetectMap(cancellationToken);

        if (string.IsNullOrWhiteSpace(deviceType))
        {
            return null;
        }

        // An RF-only device is not supported: instead of returning null, the localized error is
        // logged and a NotImplementedException carrying the same text is thrown.
        if (string.Equals(deviceType, "RF_Unknown", StringComparison.InvariantCultureIgnoreCase))
        {
            var textError = Main.GetString("CE841_ERROR_VERSION_RF");
            _runtime.LogError(textError);
            throw new NotImplementedException(textError);
        }

        if (DeviceTypeMap.TryGetValue(deviceType, out var deviceVersionKey))
        {
            return GetCcoDeviceVersion(deviceVersionKey);
        }

        return null;
    }

    /// <summary>
    /// Сортировка корневой ноды дерева
    /// </summary>
    /// <param name="nodes"></param>
    protected override void SortRootNodes(
        ObservableCollection<TreeNode> nodes)
    {
        DefaultLibraryTreeSkeleton.Skeleton.SortDataModelNodes(nodes);
    }

    #region Process queue

    /// <summary>
    /// Основной метод обработки, через очередь обработчиков событий
    /// </summary>
    /// <param name="session"></param>
    /// <param name="deviceActionType"></param>
    /// <param name="nodes"></param>
    /// <param name="progressUpdate"></param>
    /// <param name="rview"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public sealed override async Task<ActionResult> Exchange(
        IDeviceSession session,
        DeviceActionType deviceActionType,
        List<TreeNode> nodes,
        UpdateProgressDelegate progressUpdate,
        ParameterValueUpdatedArg? rview,
        CancellationToken cancellationToken = default)
    {
        var exchangeProcess = new ExchangeProcess(Configuration, Store, session, deviceActionType, nodes,
            progressUpdate, _localizer, _runtime);
        try
        {
            // Runs the exchange on a thread-pool thread; if the token is cancelled, the await
            // surfaces an OperationCanceledException, which is rethrown below.
            await Task.Run(async () => { await exchangeProcess.Exchange(cancellationToken); }, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Cancellation and unsupported-data errors reach the caller unchanged, and the finally
            // block still runs the callbacks and the progress update.
            throw;
        }
        catch (UnsupportedDataException)
        {
            throw;
        }
        catch (Exception ex)
        {
            try
            {
                // Uses CancellationToken.None so the soft close still runs when the exchange token
                // is already cancelled; any error from closing is swallowed so that the
                // CriticalError result below is still returned.
                await Task.Run(async () => await CloseSessionSoft(session,
                    CancellationToken.None));
            }
            catch (Exception)
            {
                // ignored
            }

            return new ActionResult
            {
                ResultCode = ResultCode.CriticalError,
                ErrorDescription = ex.Message ?? ""
            };
        }
        finally
        {
            var allNodes =
                new HashSet<TreeNode>(nodes); // Используем HashSet для удаления дубликатов на основе ссылок на объекты
            foreach (var node in nodes)
                allNodes.Add(node);

            // Invokes each distinct node's callback once, whether the exchange succeeded, returned
            // an error or threw.
            foreach (var node in allNodes)
            {
                node.ExchangeCallbackObj?.Callback?.Invoke();
            }

            progressUpdate(new RunningOperationData(100));
        }

        // Reached only when the exchange finished without an exception.
        return new ActionResult {ResultCode = ResultCode.Success, ErrorDescription = ""};
    }
    #endregion
}
