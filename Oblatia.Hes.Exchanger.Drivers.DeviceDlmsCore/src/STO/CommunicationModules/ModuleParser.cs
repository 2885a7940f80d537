/*
 * Chooses between the GSM and PLC parsers for a module state and mirrors the chosen parser's text
 * properties. The constructor builds both parsers, and each loads its embedded reference.
 * GetModuleStates parses both arguments from their string forms and tries GSM first, then PLC. The
 * first parser to return a result becomes fixed for this instance, so later calls try only that
 * parser. When nothing matches, it stores the raw inputs as text and throws.
 */
using System;
using System.Collections.Generic;
using Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Properties;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO.CommunicationModules;

internal class ModuleParser
{
    private ModuleParserCommon<GsmModuleStatesRef>? _gsmModuleParser = null;

    private ModuleParserCommon<PlcModuleStatesRef>? _plcModuleParser = null;

    /// <summary>
    /// Holds whichever parser last succeeded; while null, both are tried.
    /// </summary>
    private object? _currentModuleParserCommon = null;

    public string PlatformExt = string.Empty;

    public string PlatformNumberExt = string.Empty;

    public string PlatformDescr = string.Empty;

    public string StateExt = string.Empty;

    public ModuleParser()
    {
        _gsmModuleParser = new GsmModuleStateParser();
        _plcModuleParser = new PlcModuleStateParser();
    }

    public Dictionary<string, string>? GetModuleStates(object moduleState, object platform)
    {
        // Values that do not fit, e.g. a platform of "70000", which is too big for ushort, skip
        // both parsers and go to the throw.
        if (uint.TryParse(moduleState.ToString(), out uint ms) && ushort.TryParse(platform.ToString(), out ushort p))
        {
            // Once PLC has been chosen, GSM is no longer tried, even for platforms only GSM knows.
            if (_currentModuleParserCommon is null || _currentModuleParserCommon.GetType() == typeof(GsmModuleStateParser))
            {
                var resultModuleGsm = _gsmModuleParser?.GetModuleStates(ms, p);

                if (resultModuleGsm != null)
                {
                    PlatformExt = _gsmModuleParser?.PlatformExt ?? string.Empty;
                    PlatformNumberExt = _gsmModuleParser?.PlatformNumberExt ?? string.Empty;
                    PlatformDescr = _gsmModuleParser?.PlatformDescr ?? string.Empty;
                    StateExt = _gsmModuleParser?.StateExt ?? string.Empty;

                    _currentModuleParserCommon = _gsmModuleParser;
                    return resultModuleGsm;
                }
            }

            if (_currentModuleParserCommon is null || _currentModuleParserCommon.GetType() == typeof(PlcModuleStateParser))
            {
                var resultModuleCom = _plcModuleParser?.GetModuleStates(ms, p);
                if (resultModuleCom != null)
                {
                    PlatformExt = _plcModuleParser?.PlatformExt ?? string.Empty;
                    PlatformNumberExt = _plcModuleParser?.PlatformNumberExt ?? string.Empty;
                    PlatformDescr = _plcModuleParser?.PlatformDescr ?? string.Empty;
                    StateExt = _plcModuleParser?.StateExt ?? string.Empty;

                    _currentModuleParserCommon = _plcModuleParser;
                    return resultModuleCom;
                }
            }
        }        

        // Stores the raw text before throwing so callers can still report it; PlatformExt and
        // PlatformDescr keep their values from earlier calls.
        PlatformNumberExt = platform.ToString() ?? string.Empty;
        StateExt = moduleState.ToString() ?? string.Empty;

        throw new Exception(Resources.Log_CommunicationModuleUnsupported);
    }
}
