/*
 * Exposes a single read-write checkbox parameter whose value travels as the strings "True" or
 * "False": the constructor creates one null-valued checkbox entry, GetValue reads it and SetValue
 * parses text back into it, optionally updating the state.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Cloud.Functional;
using Oblatia.AdminTools.Libs.CEDevice;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using System;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Time
{
    [AtLibraryKey("AT_TIME_TRANSITION_PERMISSION")]
    [AtCaptionLocalizationKey(nameof(SharedConstClockTransition.DATE_TIME_TRANSITION_PERMISSION))]
    [AtMeta<string>("HES_STATE_KEY", "ST_DEVICE_TIME_PERMISSION")]
    public class TransitionPermissionParameter : CommonReadWriteParameter
    {

        public TransitionPermissionParameter()
        {
            this.Visible = true;
            // State starts Unknown until a SetValue call with setState true marks it by whether
            // parsing succeeded.
            this.State = ParameterState.Unknown;
            this.ParameterAccessLevel = ParameterAccessLevel.AccessLevel1;
            this.Editable = true;

            // GetValue and SetValue both index Values[0], so this list must hold that checkbox
            // entry first.
            this.Values = new()
            {
                new ParameterValue()
                {
                    Editable = true,
                    Editor = Editor.CreateCheckbox(),
                    Value = null
                },
            };
        }

        /// <summary>
        /// A null checkbox value converts to false, so this always yields "True" or "False", never
        /// null.
        /// </summary>
        public override string? GetValue() => Convert.ToBoolean(Values[0].Value).ToString();


        public override void SetValue(string? val, bool setState = true)
        {
            // Only "True"/"False" (case-insensitive) are accepted; anything else, including null,
            // leaves the box unchanged.
            if (bool.TryParse(val, out bool result))
            {
                // Stored as a bool, not text; for example "true" is stored as true and GetValue
                // then returns "True".
                this.Values[0].Value = result;
                if (setState)
                    SetState(true);
            }
            else if (setState)
                SetState(false);
        }
    }
}
