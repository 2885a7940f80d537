/*
 * Attaches caption, store and device state keys to the 5 to 60 duration base; GeneralPage reads
 * these keys from this class when loading, saving and exchanging the backlight duration.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Hes.Exchanger.Core.Abstractions;

namespace Oblatia.AdminTools.Libs.CE901.Pages.Confiugration.General.GroupCommon
{
    [AtCaptionLocalizationKey("CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER_CAPTION")]
    [AtLibraryKey("CE901_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT_PARAMETER")]
    [AtMeta<string>("HES_STATE_KEY", "ST_DURATION_OF_OPERATION_OF_LCD_BACKLIGHT")]
    public class DurationOfOperationOfLcdBacklightParameter : DurationLcdBacklightParameter
    {
        public DurationOfOperationOfLcdBacklightParameter()
            : base()
        {
        }
    }
}
