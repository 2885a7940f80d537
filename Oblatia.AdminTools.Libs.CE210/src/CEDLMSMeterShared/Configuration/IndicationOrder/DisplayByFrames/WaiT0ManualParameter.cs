/*
 * Declares the WaiT0 entry of the manual frame list, an ObjectsParameterManual subclass with no
 * members. It is the only shown frame parameter that passes false to its base constructor.
 * ParametersManualGroup takes it as a constructor argument and puts it first in both version
 * lists.
 */
using Oblatia.AdminTools.DataModel.UILib;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.SheetsModel;
using Oblatia.AdminTools.Libs.CEDevice.UILib;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Extensions;
using Oblatia.Cloud.Primitives.Configuration;
using Oblatia.Cloud.Primitives.Exchange.IndicationSetup;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.Abstractions;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.IndicationOrder.DisplayByFrames
{
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT0")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT0")]
    public class WaiT0ManualParameter : ObjectsParameterManual
    {
        /// <summary>
        /// Unlike WaiT1 to WaiT4, this entry passes false here.
        /// </summary>
        public WaiT0ManualParameter()
            : base(false)
        {
        }
    }
}
