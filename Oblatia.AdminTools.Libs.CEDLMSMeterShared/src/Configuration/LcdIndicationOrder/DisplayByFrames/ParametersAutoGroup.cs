/*
 * Defines the automatic display list, read and written under the AUTO key, with a fixed WA first
 * row.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByFrames;

public class ParametersAutoGroup : DisplayByFrameSpodesParametersGroup
{
    public ParametersAutoGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version) : base(runtime, localizer, version, "AUTO")
    {
    }
}
