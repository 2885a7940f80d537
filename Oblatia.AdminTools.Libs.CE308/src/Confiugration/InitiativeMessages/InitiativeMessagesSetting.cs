/*
 * Defines the parameters for the push or "initiative" message settings. Each parameter is a class
 * tagged with an AtLibraryKey and, where it has one, a caption localization key. Directly derived
 * Parameter classes build one blank ParValue in their constructor: a combo box over localized
 * strings, or an integer editor bounded by 0 and 255. The other classes derive from
 * ObjectsParameter, DeliveryMessageDateTimeParameter or OutputMessageParameter and only pass a
 * localization key to their base constructor. No state is shared between the classes, and the
 * constructors depend on each other in no order.
 */
using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Attrubutes;
using Oblatia.AdminTools.Libs.CEDlmsMeterCommon.Pages;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Hes.Exchanger.Core.DataModels.AttributeDataModels;
using Oblatia.Hes.Exchanger.Core.DataModels.AttributeDataModels.InitiativeMessages;
using System.Collections.ObjectModel;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.InitiativeMessages
{
    /// <summary>
    /// Output port selection. The AtLibraryKey value names this parameter, and the
    /// AtCaptionLocalizationKey value names its caption text; the four port choices are fixed in
    /// the constructor.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_PORT")]
    [AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_PORT_CAPTION")]
    public class InitiativeMessagesSettingParameter : Parameter
    {
        /// <summary>
        /// The constructor leaves the parameter visible and writable (Setpoint) in the Empty state,
        /// with one value slot that has no selection yet.
        /// </summary>
        public InitiativeMessagesSettingParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            // Empty goes with the null Value set below: nothing has been read or entered when the
            // object is created.
            State = ParStates.Empty;

            // The list is filled first and assigned to Values at the end, so this constructor only
            // hands Values a collection that already holds its single entry.
            ObservableCollection<ParValue> values = new ObservableCollection<ParValue>();

            // The choice strings come from Main.GetString, so they follow the current localization
            // when the constructor runs. The array order sets the order of the entries in the
            // combo box: opto port first, then COM1 to COM3.
            values.Add(new ParValue(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(new[] { Main.GetString("PORT_OPTO"), Main.GetString("PORT_COM1"), Main.GetString("PORT_COM2"), Main.GetString("PORT_COM3") }),
                Value = null
            });
            // Values ends up with exactly one ParValue, which all the single-value parameters in
            // this file share as a pattern.
            Values = values;
        }
    }

    /// <summary>
    /// Delivery method selection, built the same way as the port parameter: a visible, writable
    /// Setpoint with one empty combo value.
    /// </summary>
    [AtLibraryKey("AT_PUSH_DELIVERY_METHOD")]
    [AtCaptionLocalizationKey("AT_PUSH_DELIVERY_METHOD_CAPTION")]
    public class DeliveryMethodParameter : Parameter
    {
        public DeliveryMethodParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            State = ParStates.Empty;

            ObservableCollection<ParValue> values = new ObservableCollection<ParValue>();

            // Three choices in the order Tcp, Udp, Hdlc, each resolved through Main.GetString.
            // Adding a method means adding a localization key and an array entry here.
            values.Add(new ParValue(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(new[] { Main.GetString("DELIVERY_METHOD_Tcp"), Main.GetString("DELIVERY_METHOD_Udp"), Main.GetString("DELIVERY_METHOD_Hdlc")}),
                Value = null
            });
            Values = values;
        }
    }

    /// <summary>
    /// Reason for an output message, again one editable combo value that starts empty.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OUTPUT_MESSAGE_REASON")]
    [AtCaptionLocalizationKey("AT_PUSH_OUTPUT_MESSAGE_REASON_CAPTION")]
    public class OutPutMessageReasonParameter : Parameter
    {
        public OutPutMessageReasonParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            State = ParStates.Empty;

            ObservableCollection<ParValue> values = new ObservableCollection<ParValue>();

            // The array holds four entries: None, EmergencySituation, TurnOff and
            // PowerInterruption, in that order.
            values.Add(new ParValue(null)
            {
                Editable = true,
                EditorObj = Editor.CreateCommonComboBox(new[] { Main.GetString("OUTPUT_MESSAGE_REASON_None"), Main.GetString("OUTPUT_MESSAGE_REASON_EmergencySituation"), 
                                                                Main.GetString("OUTPUT_MESSAGE_REASON_TurnOff"), Main.GetString("OUTPUT_MESSAGE_REASON_PowerInterruption")}),
                Value = null
            });
            Values = values;
        }
    }

    /// <summary>
    /// Push client name. Unlike the three selections above it, it is for display only.
    /// </summary>
    [AtLibraryKey("AT_PUSH_CLIENT_NAME")]
    [AtCaptionLocalizationKey("AT_PUSH_CLIENT_NAME_CAPTION")]
    public class PushClientNameParameter : Parameter
    {
        public PushClientNameParameter()
        {
            Visible = true;
            // Readonly here, together with Editable = false on the value below, keeps the combo
            // box from taking user input while it still offers the four localized client names.
            ParType = ParTypes.Readonly;
            State = ParStates.Empty;

            ObservableCollection<ParValue> values = new ObservableCollection<ParValue>();

            // The combo box is still built with its four entries, so a value set from elsewhere
            // can be shown by one of the localized names.
            values.Add(new ParValue(null)
            {
                Editable = false,
                EditorObj = Editor.CreateCommonComboBox(new[] { Main.GetString("CLIENT_NAME_PublicClient"), Main.GetString("CLIENT_NAME_Reader"), Main.GetString("CLIENT_NAME_Configurator"), Main.GetString("CLIENT_NAME_Initiative")}),
                Value = null
            });
            Values = values;
        }
    }

    /// <summary>
    /// From here on the push-object parameters only supply a localization key to ObjectsParameter.
    /// Their editor, type and state are set in that base class, not here.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OBJECTS_LOGICAL_NAME")]
    public class ObjectLogicalNameParameter : ObjectsParameter
    {
        /// <summary>
        /// The string passed to the base constructor is the only thing that differs between these
        /// classes, apart from the AtLibraryKey.
        /// </summary>
        public ObjectLogicalNameParameter() : base("PUSH_OBJECTS_ObjectLogicalName") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_CURRENT_STATUS")]
    public class OutputCurrentStatusParameter : ObjectsParameter
    {
        public OutputCurrentStatusParameter() : base("PUSH_OBJECTS_OutputCurrentStatus") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_FILTER")]
    public class OutputFilterParameter : ObjectsParameter
    {
        public OutputFilterParameter() : base("PUSH_OBJECTS_OutputFilter") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_OBJECT_LIST")]
    public class ObjectListParameter : ObjectsParameter
    {
        public ObjectListParameter() : base("PUSH_OBJECTS_ObjectList") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_EVENT_SOURCE")]
    public class EventSourceParameter : ObjectsParameter
    {
        public EventSourceParameter() : base("PUSH_OBJECTS_EventSource") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_LAST_LOG_ENTRY_DETAILS")]
    public class LastLogEntryDetailsParameter : ObjectsParameter
    {
        public LastLogEntryDetailsParameter() : base("PUSH_OBJECTS_LastLogEntryDetails") { }
    }

    /// <summary>
    /// Same one-line pattern as the other ObjectsParameter classes; only the keys differ.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OBJECTS_SERIAL_NUMBER")]
    public class SerialNumberParameter : ObjectsParameter
    {
        public SerialNumberParameter() : base("PUSH_OBJECTS_SerialNumber") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_DEVICE_TYPE")]
    public class DeviceTypeParameter : ObjectsParameter
    {
        public DeviceTypeParameter() : base("PUSH_OBJECTS_DeviceType") { }
    }

    /// <summary>
    /// The four short-named parameters and their four ScalerUnit partners below follow the same
    /// pattern. Each passes its own key, so each one can be told apart from the others.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OBJECTS_WAI")]
    public class WaiParameter : ObjectsParameter
    {
        public WaiParameter() : base("PUSH_OBJECTS_Wai") { }
    }
    [AtLibraryKey("AT_PUSH_OBJECTS_WAE")]
    public class WaeParameter : ObjectsParameter
    {
        public WaeParameter() : base("PUSH_OBJECTS_Wae") { }
    }
    [AtLibraryKey("AT_PUSH_OBJECTS_WRI")]
    public class WriParameter : ObjectsParameter
    {
        public WriParameter() : base("PUSH_OBJECTS_Wri") { }
    }
    [AtLibraryKey("AT_PUSH_OBJECTS_WRE")]
    public class WreParameter : ObjectsParameter
    {
        public WreParameter() : base("PUSH_OBJECTS_Wre") { }
    }
    [AtLibraryKey("AT_PUSH_OBJECTS_WAI_SCALER_UNIT")]
    public class WaiScalerUnitParameter : ObjectsParameter
    {
        public WaiScalerUnitParameter() : base("PUSH_OBJECTS_WaiScalerUnit") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_WAE_SCALER_UNIT")]
    public class WaeScalerUnitParameter : ObjectsParameter
    {
        public WaeScalerUnitParameter() : base("PUSH_OBJECTS_WaeScalerUnit") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_WRI_SCALER_UNIT")]
    public class WriScalerUnitParameter : ObjectsParameter
    {
        public WriScalerUnitParameter() : base("PUSH_OBJECTS_WriScalerUnit") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_WRE_SCALER_UNIT")]
    public class WreScalerUnitParameter : ObjectsParameter
    {
        public WreScalerUnitParameter() : base("PUSH_OBJECTS_WreScalerUnit") { }
    }

    /// <summary>
    /// The three energy interruption parameters (start, duration, end) are separate
    /// ObjectsParameter classes, each with its own key.
    /// </summary>
    [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_START")]
    public class EnergyEnterruptStartParameter : ObjectsParameter
    {
        public EnergyEnterruptStartParameter() : base("PUSH_OBJECTS_EnergyEnterruptStart") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_DURATION")]
    public class EnergyEnterruptDurationParameter : ObjectsParameter
    {
        public EnergyEnterruptDurationParameter() : base("PUSH_OBJECTS_EnergyEnterruptDuration") { }
    }

    [AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_END")]
    public class EnergyEnterruptEndParameter : ObjectsParameter
    {
        public EnergyEnterruptEndParameter() : base("PUSH_OBJECTS_EnergyEnterruptEnd") { }
    }

    /// <summary>
    /// Number of transmission repetitions. It is a writable integer setpoint and uses a collection
    /// initializer in place of the Add call seen above; the result is the same, one empty ParValue.
    /// </summary>
    [AtLibraryKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER")]
    [AtCaptionLocalizationKey("AT_PUSH_TRANSMISSION_REPETITIONS_NUMBER_CAPTION")]
    public class TransmissionRepetitionsNumberParameter : Parameter
    {
        public TransmissionRepetitionsNumberParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    // The value can be edited through an integer editor created with the bounds 0
                    // and 255, a range that fits in one unsigned byte.
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }
    /// <summary>
    /// Repetition delay. Like the repetitions number it is a writable Setpoint, with the same 0 to
    /// 255 integer editor and a null start value.
    /// </summary>
    [AtLibraryKey("AT_PUSH_REPETITION_DELAY")]
    [AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_CAPTION")]
    public class RepetitionDelayParameter : Parameter
    {
        public RepetitionDelayParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }
    /// <summary>
    /// Minimum repetition delay. It shares the integer editor of the delay parameter but has the
    /// Readonly type.
    /// </summary>
    [AtLibraryKey("AT_PUSH_REPETITION_DELAY_MIN")]
    [AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MIN_CAPTION")]
    public class RepetitionDelayMinParameter : Parameter
    {
        public RepetitionDelayMinParameter()
        {
            Visible = true;
            // The three delay parameters (min, exponent, max) use ParTypes.Readonly, while their
            // ParValue still has Editable set to true as shown.
            ParType = ParTypes.Readonly;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }
    /// <summary>
    /// Repetition delay exponent. It is built exactly like the minimum delay parameter, with the
    /// same bounds and the Readonly type.
    /// </summary>
    [AtLibraryKey("AT_PUSH_REPETITION_DELAY_EXPONENTA")]
    [AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_EXPONENTA_CAPTION")]
    public class RepetitionDelayExponentaParameter : Parameter
    {
        public RepetitionDelayExponentaParameter()
        {
            Visible = true;
            ParType = ParTypes.Readonly;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }
    /// <summary>
    /// Maximum repetition delay, the third of the Readonly delay parameters, built the same way.
    /// </summary>
    [AtLibraryKey("AT_PUSH_REPETITION_DELAY_MAX")]
    [AtCaptionLocalizationKey("AT_PUSH_REPETITION_DELAY_MAX_CAPTION")]
    public class RepetitionDelayMaxParameter : Parameter
    {
        public RepetitionDelayMaxParameter()
        {
            Visible = true;
            ParType = ParTypes.Readonly;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }
    /// <summary>
    /// Pseudo-random output delay interval. Unlike the min, exponent and max delays it is a
    /// writable Setpoint, with the same 0 to 255 integer bounds.
    /// </summary>
    [AtLibraryKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL")]
    [AtCaptionLocalizationKey("AT_PUSH_PSEUDO_RANDOM_OUTPUT_DELAY_INTERVAL_CAPTION")]
    public class RandomOutputDelayIntervalParameter : Parameter
    {
        public RandomOutputDelayIntervalParameter()
        {
            Visible = true;
            ParType = ParTypes.Setpoint;
            State = ParStates.Empty;

            Values = new ObservableCollection<ParValue>
            {
                new ParValue(null)
                {
                    Editable = true,
                    EditorObj = Editor.CreateCommonNumberEditorIntValue(0, 255),
                    Value = null,
                }
            };
        }
    }

    /// <summary>
    /// The start and end of the message delivery time each derive from
    /// DeliveryMessageDateTimeParameter. Each only supplies the localization key that tells start
    /// and end apart.
    /// </summary>
    [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_START")]
    public class DeliveryMessageDateTimeStartParameter : DeliveryMessageDateTimeParameter
    {
        /// <summary>
        /// The base class receives "DELIVERY_MESSAGE_TIME_Start"; any editor or value setup comes
        /// from the base constructor.
        /// </summary>
        public DeliveryMessageDateTimeStartParameter() : base("DELIVERY_MESSAGE_TIME_Start") { }
    }

    [AtLibraryKey("AT_PUSH_DELIVERY_MESSAGE_TIME_END")]
    public class DeliveryMessageDateTimeEndParameter : DeliveryMessageDateTimeParameter
    {
        public DeliveryMessageDateTimeEndParameter() : base("DELIVERY_MESSAGE_TIME_End") { }
    }

    /// <summary>
    /// From here to the end each class is an OutputMessageParameter for one event that can trigger
    /// an output message. Each adds only its AtLibraryKey and the key passed to the base
    /// constructor.
    /// </summary>
    [AtLibraryKey("AT_PUSH_MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG")]
    public class EventInSelfDiagnosticLogParameter : OutputMessageParameter
    {
        /// <summary>
        /// The key passed to the base selects which event this parameter stands for. Two classes
        /// given the same key could not be told apart by it.
        /// </summary>
        public EventInSelfDiagnosticLogParameter() : base("OUTPUT_MESS_EventInSelfDiagnosticLog") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION")]
    public class VoltageInterruptionParameter : OutputMessageParameter
    {
        public VoltageInterruptionParameter() : base("OUTPUT_MESS_VoltageInterruption") { }
    }

    /// <summary>
    /// The class name and the keys differ in wording here. The AtLibraryKey and the base key both
    /// refer to the network quality parameters log event, and they are what this class carries.
    /// </summary>
    [AtLibraryKey("AT_PUSH_MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT")]
    public class BigLoadsHoursParameter : OutputMessageParameter
    {
        public BigLoadsHoursParameter() : base("OUTPUT_MESS_EventInNetworkQualityParametersLog") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_MAGNETIC_FIELD_EFFECT")]
    public class MagneticFieldEffectParameter : OutputMessageParameter
    {
        public MagneticFieldEffectParameter() : base("OUTPUT_MESS_MagneticFieldEffect") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_TERMINAL_COVER_OPENING")]
    public class TerminalCoverOpeningParameter : OutputMessageParameter
    {
        public TerminalCoverOpeningParameter() : base("OUTPUT_MESS_TerminalCoverOpening") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_CASE_OPENING")]
    public class CaseOpeningParameter : OutputMessageParameter
    {
        public CaseOpeningParameter() : base("OUTPUT_MESS_CaseOpening") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_ACTIVE_POWER_LIMIT_EXCEEDED")]
    public class ActivePowerLimitExceededParameter : OutputMessageParameter
    {
        public ActivePowerLimitExceededParameter() : base("OUTPUT_MESS_ActivePowerLimitExceeded") { }
    }

    /// <summary>
    /// The relay-tripped parameters follow one after another, one class per cause: maximum current,
    /// magnetic field, maximum voltage, current imbalance, excess temperature, and below, any
    /// event.
    /// </summary>
    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT")]
    public class RelayTrippedByMaximumCurrentParameter : OutputMessageParameter
    {
        public RelayTrippedByMaximumCurrentParameter() : base("OUTPUT_MESS_RelayTrippedByMaximumCurrent") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD")]
    public class RelayTrippedByMagneticFieldParameter : OutputMessageParameter
    {
        public RelayTrippedByMagneticFieldParameter() : base("OUTPUT_MESS_RelayTrippedByMagneticField") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE")]
    public class RelayTrippedByMaximumVoltageParameter : OutputMessageParameter
    {
        public RelayTrippedByMaximumVoltageParameter() : base("OUTPUT_MESS_RelayTrippedByMaximumVoltage") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE")]
    public class RelayTrippedByCurrentImbalanceParameter : OutputMessageParameter
    {
        public RelayTrippedByCurrentImbalanceParameter() : base("OUTPUT_MESS_RelayTrippedByCurrentImbalance") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE")]
    public class RelayTrippedByExcessTemperatureParameter : OutputMessageParameter
    {
        public RelayTrippedByExcessTemperatureParameter() : base("OUTPUT_MESS_RelayTrippedByExcessTemperature") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS")]
    public class ChangeInStateOfDiscreteInputsParameter : OutputMessageParameter
    {
        public ChangeInStateOfDiscreteInputsParameter() : base("OUTPUT_MESS_ChangeInStateOfDiscreteInputs") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_EVENT_IN_PROGRAMMING_LOG")]
    public class EventInProgrammingLogParameter : OutputMessageParameter
    {
        public EventInProgrammingLogParameter() : base("OUTPUT_MESS_EventInProgrammingLog") { }
    }

    /// <summary>
    /// The last four classes omit the Parameter suffix in their names but follow the same
    /// OutputMessageParameter pattern of an attribute key plus a base key.
    /// </summary>
    [AtLibraryKey("AT_PUSH_MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED")]
    public class CurrentImbalanceLimitExceeded : OutputMessageParameter
    {
        public CurrentImbalanceLimitExceeded() : base("OUTPUT_MESS_CurrentImbalanceLimitExceeded") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_ANY_EVENT")]
    public class RelayTrippedByAnyEvent : OutputMessageParameter
    {
        public RelayTrippedByAnyEvent() : base("OUTPUT_MESS_RelayTrippedByAnyEvent") { }
    }

    [AtLibraryKey("AT_PUSH_MESS_RELAY_RETURNED_TO_CLOSED_STATE")]
    public class RelayReturnedToClosedState : OutputMessageParameter
    {
        public RelayReturnedToClosedState() : base("OUTPUT_MESS_RelayReturnedToClosedState") { }
    }

    /// <summary>
    /// Voltage interruption lasting more than 10 hours has its own key, separate from the plain
    /// VoltageInterruption parameter above.
    /// </summary>
    [AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS")]
    public class VoltageInterruptionForMoreThan10Hours : OutputMessageParameter
    {
        public VoltageInterruptionForMoreThan10Hours() : base("OUTPUT_MESS_VoltageInterruptionForMoreThan10Hours") { }
    }

}
