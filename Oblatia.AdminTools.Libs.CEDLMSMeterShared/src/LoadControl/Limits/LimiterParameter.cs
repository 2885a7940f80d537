/*
 * Describes a load limiter as one parameter row with six values: monitored quantity, threshold,
 * switch-on delay, switch-off delay and two controlled relays. The abstract base builds the row
 * from a limiter type string, which picks the threshold editor, decides whether the monitored
 * quantity can be chosen, and forms the localization key for the caption and tag. Each subclass
 * only fixes that type and, for imbalance and magnetic field, disables the threshold. Its
 * attributes give its library key and the HES state key it belongs to.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.Libs.CEDevice.Helpers;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonControls;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Common.UILib;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.LoadControl.Limits
{
    public abstract class LimiterParameter : CommonParameter
    {
        private readonly ICEStringLocalizer _localizer;
        /// <summary>
        /// Upper bound shared by the switch-on and switch-off delay editors.
        /// </summary>
        private const int DelayMax = 1000000;

        /// <summary>
        /// Power thresholds use a fractional editor from 0 to 1000, and current, voltage and
        /// temperature use an integer editor from 0 to 255. Both are instance fields, so every
        /// limiter gets its own editors.
        /// </summary>
        private Editor _thresholdPower = Editor.CreateCommonNumberEditorDoubleValue(0, 1000);
        private Editor _threshold = Editor.CreateCommonNumberEditorIntValue(0, 255);

        private Editor _relaySelectEditor;

        public LimiterParameter(ICEStringLocalizer localizer, string limiterType, bool thresholdEditable = true) :
            base(tags: null)
        {
            Tags = [
                CommonMethods.GetTagObis($"LIMITER_TYPE_{limiterType}")
            ];

            // Seven choices in a fixed order. The relay values below start at 0, the first entry,
            // and both relay columns share this one editor instance.
            _relaySelectEditor = Editor.CreateCommonComboBox(new[]
            {
                localizer["LIMITER_RELAY_None"],
                localizer["LIMITER_RELAY_RelayLoad"],
                localizer["LIMITER_RELAY_RelaySignal1"],
                localizer["LIMITER_RELAY_RelaySignal2"],
                localizer["LIMITER_RELAY_RelaySignal3"],
                localizer["LIMITER_RELAY_RelaySignal4"],
                localizer["LIMITER_RELAY_All"]
            });

            // Types not listed, such as Imbalance and MagneticFieldPresent, fall back to a text
            // editor.
            var thresholdEditor = limiterType switch {
                "PowerActive" => _thresholdPower,
                "Current" => _threshold,
                "Voltage" => _threshold,
                "Temperature" => _threshold,
                _ => Editor.CreateCommonTextEditor()
            };

            // A non-editable threshold gets a null value instead of 0, so those limiters show an
            // empty threshold.
            var thresholdValue = new ParameterValue {
                Editable = thresholdEditable,
                Value = thresholdEditable ? 0 : null,
                Editor = thresholdEditor
            };

            Visible = true;
            State = ParameterState.Unknown;
            ParameterAccessLevel = ParameterAccessLevel.AllowedAll;
            Editable = true;

            // The same LIMITER_TYPE_ key feeds both the caption and the tag, so Current gives
            // LIMITER_TYPE_Current.
            Caption = localizer[$"LIMITER_TYPE_{limiterType}"];

            Values = new()
            {
                // Монитурируемый
                new ParameterValue
                {
                    // Only the active power limiter lets the user choose among three monitored
                    // quantities, and every other type shows a label with a null value.
                    Editable = limiterType == "PowerActive",
                    Value = null,
                    Editor = limiterType == "PowerActive" ?
                        Editor.CreateCommonComboBox(
                            [
                                localizer["LIMITER_MONITORED_P"],
                                localizer["LIMITER_MONITORED_Pe"],
                                localizer["LIMITER_MONITORED_Psum"]
                            ]
                        ) : Editor.CreateLabel()
                },
                // Порог
                thresholdValue,
                // Задержка на включение (секунды)
                new ParameterValue
                {
                    Value = 0,
                    Editor = Editor.CreateCommonNumberEditorIntValue(0, DelayMax)
                },
                // Задержка на отключение (секунды)
                new ParameterValue
                {
                    Value = 0,
                    Editor = Editor.CreateCommonNumberEditorIntValue(0, DelayMax)
                },
                // Первое управляемое реле
                new ParameterValue
                {
                    Value = 0,
                    Editor = _relaySelectEditor
                },

                // Второе управляемое реле
                new ParameterValue
                {
                    Value = 0,
                    Editor = _relaySelectEditor
                }
            };

            _localizer = localizer;
            LimiterType = limiterType;
        }

        public string LimiterType { get; }
    }

    /// <summary>
    /// The library key and HES state key come from the attributes, while the type string passed to
    /// the base sets the editors. This type gets a fractional threshold from 0 to 1000 and an
    /// editable monitored-quantity choice.
    /// </summary>
    [AtLibraryKey("LimiterPowerActiveParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_ACTIVE_POWER")]
    public class LimiterPowerActiveParameter:LimiterParameter
    {
        public LimiterPowerActiveParameter(ICEStringLocalizer localizer) : base(localizer, "PowerActive")
        {
        }
    }

    /// <summary>
    /// Current, like voltage and temperature below, gets an integer threshold from 0 to 255 and a
    /// label for the monitored value.
    /// </summary>
    [AtLibraryKey("LimiterCurrentParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_CURRENT")]
    public class LimiterCurrentParameter:LimiterParameter
    {
        public LimiterCurrentParameter(ICEStringLocalizer localizer) : base(localizer, "Current")
        {
        }
    }
    
    [AtLibraryKey("LimiterVoltageParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_VOLTAGE")]
    public class LimiterVoltageParameter:LimiterParameter
    {
        public LimiterVoltageParameter(ICEStringLocalizer localizer) : base(localizer, "Voltage")
        {
        }
    }

    [AtLibraryKey("LimitImbalanceParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_IMBALANCE")]
    public class LimitImbalanceParameter : LimiterParameter
    {
        /// <summary>
        /// Passing false makes the threshold read-only and null, and since Imbalance has no editor
        /// entry, that threshold uses a text editor.
        /// </summary>
        public LimitImbalanceParameter(ICEStringLocalizer localizer) : base(localizer, "Imbalance", false)
        {
        }
    }

    [AtLibraryKey("LimitMagneticFieldPresentParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_MAGNETIC_FILED_PRESENT")]
    public class LimitMagneticFieldPresentParameter : LimiterParameter
    {
        /// <summary>
        /// Configured like imbalance, with a read-only, null threshold in a text editor.
        /// </summary>
        public LimitMagneticFieldPresentParameter(ICEStringLocalizer localizer) : base(localizer, "MagneticFieldPresent", false)
        {
        }
    }

    [AtLibraryKey("LimitTemperatureParameter")]
    [AtMeta<string>("HES_STATE_KEY", "ST_LIMITER_TEMPERATURE")]
    public class LimitTemperatureParameter : LimiterParameter
    {
        public LimitTemperatureParameter(ICEStringLocalizer localizer) : base(localizer, "Temperature")
        {
        }
    }
}
