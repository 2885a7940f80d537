/*
 * Builds the editable settings row for one load limiter, stored as a struct parameter with seven
 * value slots in a fixed order: limiter type label, monitored quantity, threshold, delay before
 * tripping, delay before restoring, and two relay selections. The abstract base constructor does
 * all the setup. Each concrete class only passes a limiter type key and whether the threshold can
 * be edited. That key is turned into a localized label and also decides whether the
 * monitored-quantity slot offers real choices.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using System.Collections.ObjectModel;
using System.Text;

namespace Oblatia.AdminTools.Libs.CE308.Pages.LoadControl.Limits
{
    // Базовый класс

    public abstract class LimiterParameter : Parameter
    {
        /// <summary>
        /// One seven-entry relay combo box, created once per instance and assigned to both relay
        /// slots, so those two slots share the same editor object.
        /// </summary>
        private Editor _relaySelectEditor;
        /// <summary>
        /// The limiterType comparison is exact and case-sensitive: only "PowerActive" makes the
        /// monitored-quantity slot editable. thresholdEditable picks between an integer editor
        /// starting at 0 and a text editor holding null.
        /// </summary>
        public LimiterParameter(string limiterType, bool thresholdEditable = true)
        {
            _relaySelectEditor =
            Editor.CreateCommonComboBox(
                    Main.GetString("LIMITER_RELAY_None"),
                    Main.GetString("LIMITER_RELAY_RelayLoad"),
                    Main.GetString("LIMITER_RELAY_RelaySignal1"),
                    Main.GetString("LIMITER_RELAY_RelaySignal2"),
                    Main.GetString("LIMITER_RELAY_RelaySignal3"),
                    Main.GetString("LIMITER_RELAY_RelaySignal4"),
                    Main.GetString("LIMITER_RELAY_All"));
            // These flags apply to the parameter as a whole. Each slot below sets its own Editable
            // where it differs.
            Visible = true;
            State = ParStates.Read;
            ParType = ParTypes.Struct;
            Editable = true;

            // Slot positions come only from the order in this initializer, so inserting or
            // reordering entries shifts the meaning of every later index. Delays and relays start
            // at 0, and relay value 0 selects the first combo entry, the None label.
            Values = new ObservableCollection<ParValue>
            {
                // Тип ограничиваемого параметра (неизменяемый)
                new ParValue()
                {
                    // The label key is built from the type, so "Voltage" gives
                    // "LIMITER_TYPE_Voltage". The slot is not editable.
                    Value = Main.GetString( "LIMITER_TYPE_" + limiterType),
                    EditorObj = Editor.CreateCommonTextEditor(),
                    Editable = false
                },
                // Контролируемый параметр (только для одного типа)
                new ParValue()
                {
                    Editable = limiterType =="PowerActive",
                    Value = null,
                    EditorObj = limiterType == "PowerActive"?Editor.CreateCommonComboBox(
                        Main.GetString("LIMITER_MONITORED_P"),
                        Main.GetString("LIMITER_MONITORED_Pe"),
                        Main.GetString("LIMITER_MONITORED_Psum")):Editor.CreateCommonComboBox( Main.GetString("")),
                },
                // Порог срабатывания
                new ParValue()
                {
                    Editable = thresholdEditable,
                    Value = thresholdEditable? 0:null,
                    EditorObj = thresholdEditable?Editor.CreateCommonNumberEditorIntValue(): Editor.CreateCommonTextEditor(),
                },
                // Задержка перед срабатыванием
                new ParValue()
                {
                    Value = 0,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue()
                }, 
                // Задержка перед восстановлением
                new ParValue()
                {
                    Value = 0,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue()
                },
                // Реле
                new ParValue()
                {
                    Value = 0,
                    EditorObj = _relaySelectEditor
                },
                // Реле
                new ParValue()
                {
                    Value = 0,
                    EditorObj = _relaySelectEditor
                },
            }; 

            // This stores the raw type key, not the localized text placed in the first slot.
            LimiterType = limiterType;
        }

        public string LimiterType { get; }
    }

    // Конкретные реализации параметров

    /// <summary> Активная мощность (P, Pe, Psum) </summary> 
    [AtLibraryKey("LimiterPowerActiveParameter")]
    public class LimiterPowerActiveParameter : LimiterParameter
    {
        /// <summary>
        /// The only limiter whose monitored-quantity slot is editable, offering the P, Pe and Psum
        /// choices.
        /// </summary>
        public LimiterPowerActiveParameter() : base("PowerActive", true) { }
    }

    /// <summary> Ток (In, Imax) </summary>
    [AtLibraryKey("LimiterCurrentParameter")]
    public class LimiterCurrentParameter : LimiterParameter
    {
        public LimiterCurrentParameter() : base("Current", true) { }
    }

    /// <summary> Напряжение (U) </summary>
    [AtLibraryKey("LimiterVoltageParameter")]
    public class LimiterVoltageParameter : LimiterParameter
    {
        public LimiterVoltageParameter() : base("Voltage", true) { }
    }

    /// <summary> Небаланс токов (K) </summary>
    [AtLibraryKey("LimitImbalanceParameter")]
    public class LimitImbalanceParameter : LimiterParameter
    {
        /// <summary>
        /// Passing false leaves the threshold slot null with a text editor instead of an integer
        /// editor holding 0.
        /// </summary>
        public LimitImbalanceParameter() : base("Imbalance", false) { }
    }

    /// <summary> Индукция магнитного поля (наличие) </summary>
    [AtLibraryKey("LimitMagneticFieldPresentParameter")]
    public class LimitMagneticFieldPresentParameter : LimiterParameter
    {
        /// <summary>
        /// Same as imbalance: a presence check has no numeric threshold slot to edit.
        /// </summary>
        public LimitMagneticFieldPresentParameter() : base("MagneticFieldPresent", false) { }
    }

    /// <summary> Температура (T) </summary>
    [AtLibraryKey("LimitTemperatureParameter")]
    public class LimitTemperatureParameter : LimiterParameter
    {
        public LimitTemperatureParameter() : base("Temperature", true) { }
    }
}
