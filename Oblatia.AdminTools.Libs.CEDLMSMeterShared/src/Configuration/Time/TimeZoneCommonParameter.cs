/*
 * Integer number-editor parameter whose range is fixed by the min and max given at construction.
 */
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using SkiaSharp;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time;

public class TimeZoneCommonParameter : NumberEditorCommonParameter
{
    public TimeZoneCommonParameter(int min, int max)
        : base(typeof(int), min, max)
    {  
    }
}
