/*
 * Defines a write-only parameter with one combo box of two localized choices. GetValue turns the
 * selected value into a byte and wraps it as a GPSSyncOn display condition, serialised to JSON for
 * writing. SetValue accepts any string that converts to a byte and stores the string itself.
 */
#region Namespace

using System;
using System.Collections.ObjectModel;
using System.Text.Json;

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.DataModel;
using Oblatia.Cloud.Primitives.Exchange;
using Oblatia.Hes.Exchanger.Core;
#endregion


namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    [AtLibraryKey("AT_TIME_SYNCHRONIZATION_BY_GPS")]
    [AtCaptionLocalizationKey("AT_TIME_SYNCHRONIZATION_BY_GPS_CAPTION")]
    public class TimeSinchronizationGps : CommonReadWriteParameter
    {
        public TimeSinchronizationGps(ICEStringLocalizer localizer)
        {            
            State = ParStates.NotEvaluated;
            ParType = ParTypes.Write;
            Values = new ObservableCollection<ParValue>
            {
                //1
                new ParValue
                {
                    Value=null,
                    EditorObj = Oblatia.AdminTools.DataModel.Editor.CreateCommonComboBox(localizer["TIME_SYNCHRONIZATION_BY_GPS_Prohibited"], localizer["TIME_SYNCHRONIZATION_BY_GPS_Allowed"]),
                    Editable =true
                },

            };

        }       
        public override string? GetValue()
        {
            object? displayCondtVal = Values[0].Value;
            if (displayCondtVal != null)
            {
                // Convert.ChangeType throws for text that is not a number or lies outside 0 to
                // 255; for example "300" raises an OverflowException.
                object? value = Convert.ChangeType(displayCondtVal, typeof(byte));
                if (value != null)
                {
                    var dc = new DisplayConditionsDTO(
                        new DisplayCondition(Oblatia.Cloud.Primitives.Exchange.DiplayConditionItem.GPSSyncOn, (Byte)value)
                    );
                    // A selected value of 1 produces a DisplayConditionsDTO with one
                    // DisplayCondition(GPSSyncOn, 1), returned as its JSON.
                    return JsonSerializer.Serialize(dc);
                }
            }
            // Reached when nothing is selected; the state is set to false and a null value is
            // returned, which Write takes as nothing to send.
            SetState(false);
            return null;
        }

        public override void SetValue(string? val, bool setState = true)
        {
            if (val is not null)
            {
                object? v = Convert.ChangeType(val, typeof(byte));
                if(v != null)
                {
                    // The original string, for example "1", is stored rather than the converted
                    // byte. GetValue converts it again on the next write.
                    Values[0].Value = val;
                    SetState(true); 
                    return;
                }
            }

            SetState(false);
        }

    }



}
