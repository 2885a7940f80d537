/*
 * Objects group for push slot 3. It forwards runtime, localizer and device version to the base
 * with the fixed string "PUSH_3", and unlike the parameter classes it has no library key
 * attribute.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Common.Objects;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages_3
{
    public class ObjectsParametersGroup_3 : ObjectsParametersGroup
    {
        public ObjectsParametersGroup_3(Runtime runtime, ICEStringLocalizer localizer, DeviceVersion version)
            : base(runtime, localizer, version, "PUSH_3")
        {
        }
    }
}
