/*
 * Tags the shared telemetry mode parameter with the signal relay 1 telemetry mode library and
 * caption keys and adds no behavior; the relay page's matching constructor argument carries the
 * same key.
 */
using Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.Common;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.State.RelayCurrentState.RelaySignalCurrentState;

[AtLibraryKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_PARAMETER)]
[AtCaptionLocalizationKey(AtLibParConsts.AT_DIO_SIGNALRELAY1_TELEMETRY_MODE_PARAMETER_CAPTION)]
public class DIO_SIGNALRELAY1_TELEMETRY_MODE : RelaySignalTelemetryMode
{
    public DIO_SIGNALRELAY1_TELEMETRY_MODE() : base()
    {
    }
};
