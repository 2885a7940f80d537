/*
 * Declares the WaiT1 entry of the manual frame list: an ObjectsParameterManual subclass without
 * members that passes true to the base constructor. ParametersManualGroup takes it as a
 * constructor argument and places it second in both version lists, right after WaiT0.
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
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WaiT1")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WaiT1")]
    public class WaiT1ManualParameter : ObjectsParameterManual
    {
        /// <summary>
        /// This true flag differs from WaiT0, which passes false.
        /// </summary>
        public WaiT1ManualParameter()
            : base(true)
        {
        }
    }
}
