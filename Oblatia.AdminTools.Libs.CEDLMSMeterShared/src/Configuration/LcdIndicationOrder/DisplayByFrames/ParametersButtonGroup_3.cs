/*
 * Defines the third button list, stored under the BUTTON_GROUP_3 key, with a matching caption key
 * and no fixed first row.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByFrames;

public class ParametersButtonGroup_3 : DisplayByFrameSpodesParametersGroup
{
    public ParametersButtonGroup_3(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version) : base(runtime, localizer, version, "BUTTON_GROUP_3")
    {
    }
}
