/*
 * Carries out a device action for a set of requested parameters against a device session, one
 * configuration page at a time. The constructor picks the pages that hold the requested symbols
 * and marks their parameter states. Exchange then visits each page: for a write or recalc it first
 * pushes request values into the configuration, and after every page it copies execution state and
 * matching values back into the caller's parameter objects, whether or not the page succeeded. The
 * first failing page ends the run, and its result is returned.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CEDevice;

public class ParametersExchangeHandler
{
    private readonly CEDeviceConfiguration _configuration;

    private readonly DeviceActionType _deviceActionType;
    private readonly IEnumerable<Parameter> _requestParameters;
    private readonly IDeviceSession _session;

    private readonly Dictionary<string, Parameter> _requestParametersMap;

    private readonly HashSet<Page> _configPagesToRead;

    public ParametersExchangeHandler(IDeviceSession session,
        CEDeviceConfiguration configuration,
        DeviceActionType deviceActionType,
        IEnumerable<Parameter> parameters)
    {
        _configuration = configuration;
        _deviceActionType = deviceActionType;
        _requestParameters = parameters;
        _session = session;

        // ToDictionary throws if two requested parameters share a symbol; the map routes page
        // results back to the caller's objects.
        _requestParametersMap = parameters.ToDictionary(x => x.Symbol, x => x);
        // Page selection runs here, so the chosen pages' parameter states change at construction,
        // before any exchange.
        _configPagesToRead = PreparePagesToExchange(_configuration, _requestParameters);
    }

    public virtual async Task<ActionResult> Exchange(CancellationToken cancellationToken)
    {
        foreach (var page in _configPagesToRead)
        {
            var raction = await Exchange(page, cancellationToken);
            // Pages exchanged before a failure keep their results; later pages are not visited.
            if (raction.ResultCode is not ResultCode.Success)
            {
                return raction;
            }
        }
        return ActionResult.OK;
    }

    private async Task<ActionResult> Exchange(
        Page page,
        CancellationToken cancellationToken)
    {
        try
        {
            // Runs before every page, so request values are copied into the configuration again
            // for each page in the set.
            PrepareToExchange();

            var ctx = new PageExchangeContext(_deviceActionType, _session, page);
            await page.Exchange(ctx, cancellationToken);

            return ActionResult.OK;
        }
        catch (Exception ex)
        {
            // Any exception from the page exchange becomes an InternalError result that carries
            // only the exception message.
            return ActionResult.Create(DataModel.ResultCode.InternalError, ex.Message);
        }
        finally
        {
            // Runs even after a failure, so the caller's parameters receive whatever state and
            // values the page holds at that point.
            foreach (var parameter in page.Groups.SelectMany(x => x.Parameters))
            {
                TryCopyParameterFromPageToProvidedParameter(parameter);
            }
        }
    }

    private void PrepareToExchange()
    {
        foreach (var requestParameter in _requestParameters)
        {
            //device parameter
            if (_configuration.Parameters.TryGetValue(requestParameter.Symbol, out var parameter))
            {
                switch (_deviceActionType)
                {
                    case DeviceActionType.Write:
                    case DeviceActionType.Recalc:
                        CopyParValueValue(requestParameter, parameter);
                        break;
                }
            }
        }
    }

    private void TryCopyParameterFromPageToProvidedParameter(Parameter deviceParameter)
    {
        if (!_requestParametersMap.TryGetValue(deviceParameter.Symbol, out var keyParameter))
        {
            return;
        }

        keyParameter.ExecState = deviceParameter.ExecState;
        CopyParValueValue(deviceParameter, keyParameter);
    }

    private static void CopyParValueValue(Parameter source, Parameter destination)
    {
        // Only indices present in both lists are copied, and each pair only when IsKindaSame
        // accepts it; e.g. a source with 3 values and a destination with 2 copies at most indices
        // 0 and 1.
        for (int i = 0; i < Math.Min(destination.Values.Count, source.Values.Count); i++)
        {
            var a = source.Values[i];
            var b = destination.Values[i];
            if (IsKindaSame(a, b))
            {
                destination.Values[i].Value = source.Values[i].Value;
            }
        }
    }

    private static HashSet<Page> PreparePagesToExchange(CEDeviceConfiguration configuration, IEnumerable<Parameter> parameters)
    {
        var actionPages = new HashSet<Page>();

        foreach (var p in parameters)
        {
            // Only the first page that contains the symbol is used; a symbol found on no page is
            // skipped without error.
            var page = configuration.Pages.Values.FirstOrDefault(x => x.Groups.SelectMany(x => x.Parameters).Any(x => x.Symbol == p.Symbol));
            if (page is not null)
            {
                // The page's parameters are cleared only on its first visit, so requested
                // parameters marked earlier on the same page keep that mark.
                if (!actionPages.Contains(page))
                {
                    foreach (var item in page.Groups.SelectMany(x => x.Parameters))
                    {
                        item.State = ParameterState.Unchecked;
                    }
                    actionPages.Add(page);
                }

                var parameter = page.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Symbol == p.Symbol);
                if (parameter is not null)
                {
                    // The requested parameter is then set to Excluded, while the page's other
                    // parameters stay Unchecked.
                    parameter.State = ParameterState.Excluded;
                }
            }
        }

        return actionPages;
    }

    private static bool IsKindaSame(in ParameterValue a, in ParameterValue b)
    {
        // Editors match when both are null, or when editor type and value type agree.
        var result =
            a.Editor?.EditorsType == b.Editor?.EditorsType &&
            a.Editor?.EditorValueType == b.Editor?.EditorValueType;

        if (result)
        {
            // ValidValues are compared only when the source has them, in order and by Equals; e.g.
            // [0,1] against [0,1,2] fails on count, and a source without ValidValues ignores the
            // destination's list.
            if (a.Editor?.ValidValues is not null)
            {
                if (b.Editor?.ValidValues is null)
                {
                    result = false;
                }
                else
                {
                    if (a.Editor.ValidValues.Count == b.Editor.ValidValues.Count)
                    {
                        for (int i = 0; i < a.Editor.ValidValues.Count; i++)
                        {
                            var av = a.Editor.ValidValues[i];
                            var bv = b.Editor.ValidValues[i];

                            if (!av.Equals(bv))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }
}
