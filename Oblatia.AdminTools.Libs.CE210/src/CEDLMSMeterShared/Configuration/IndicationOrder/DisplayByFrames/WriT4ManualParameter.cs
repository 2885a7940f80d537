/*
 * Declares the WriT4 entry of the manual frame list: an ObjectsParameterManual subclass without
 * members that passes true to its base constructor. ParametersManualGroup receives it as a
 * constructor argument, and it ends the WriT block in both version lists, just before WreT0.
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
    [AtLibraryKey("AT_INDICATION_ORDER_BY_FRAMES_MANUAL_WriT4")]
    [AtCaptionLocalizationKey("AT_INDICATION_ORDER_BY_FRAMES_WriT4")]
    public class WriT4ManualParameter :ObjectsParameterManual
    {
        /// <summary>
        /// The true flag matches WriT0 to WriT3.
        /// </summary>
        public WriT4ManualParameter() : base(true)
        {
            
        }
    }
}
