/*
 * Objects group for push slot 1. It forwards runtime, localizer and device version to the base
 * with the fixed string "PUSH_1", and unlike the parameter classes it has no library key
 * attribute.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Objects;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_1
{
    public class ObjectsParametersGroup_1 : ObjectsParametersGroup
    {
        public ObjectsParametersGroup_1(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version)
            : base(runtime, localizer, version, "PUSH_1")
        {
        }
    }
}
