/*
 * Defines the first button list, stored under the BUTTON_GROUP_1 key with a fixed WA first row;
 * CE210 and CE310 versions use BUTTON_GROUP_1 as the caption key, and others use BUTTON.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.LcdIndicationOrder.DisplayByFrames;

public class ParametersButtonGroup : DisplayByFrameSpodesParametersGroup
{
    public ParametersButtonGroup(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version)
        : base(runtime, localizer, version, "BUTTON_GROUP_1", (version.Symbol.Contains("CE210") || version.Symbol.Contains("CE310")) ? "BUTTON_GROUP_1" : "BUTTON")
    {
    }
}
