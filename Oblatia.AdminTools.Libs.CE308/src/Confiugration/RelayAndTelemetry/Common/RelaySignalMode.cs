/*
 * Base for parameters that set how a relay output is driven, holding two editable combo boxes that
 * both start empty. The first chooses among three modes: discrete output, telemetry or by events.
 * The second offers nine signal choices, the first of them being none. Both values sit in one
 * collection on a single parameter of the arbitrator editor type.
 */
using ParType = Oblatia.AdminTools.Libs.AtDataModel.ParTypes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;

public abstract class RelaySignalMode : AtDataModel.Parameter
{
    public RelaySignalMode()
    {
        State = AtDataModel.ParStates.Active;
        ParType = ParType.ArbitratorEditor;
        Values = new System.Collections.ObjectModel.ObservableCollection<AtDataModel.ParValue>()
        {
            new(null) { EditorObj=AtDataModel.Editor.CreateCommonComboBox(Main.GetString("RELAY_SIGNAL_MODE_DiscreteOutput"),Main.GetString("RELAY_SIGNAL_MODE_Telemetry"),Main.GetString("RELAY_SIGNAL_MODE_ByEvents")), Editable = true, Value = null },
            new(null) { EditorObj=AtDataModel.Editor.CreateCommonComboBox(Main.GetString("RELAY_SIGNAL_MODE_None"),Main.GetString("RELAY_SIGNAL_MODE_ClockQuartzFrequency"),Main.GetString("RELAY_SIGNAL_MODE_ActiveConsumption"),Main.GetString("RELAY_SIGNAL_MODE_ActiveGeneration"),Main.GetString("RELAY_SIGNAL_MODE_TotalActive"), Main.GetString("RELAY_SIGNAL_MODE_ReactiveConsumption"), Main.GetString("RELAY_SIGNAL_MODE_ReactiveGeneration"), Main.GetString("RELAY_SIGNAL_MODE_ReactiveTotal"),Main.GetString("RELAY_SIGNAL_MODE_MainQuartzFrequency")), Editable = true, Value = null },
        };
    }
}
