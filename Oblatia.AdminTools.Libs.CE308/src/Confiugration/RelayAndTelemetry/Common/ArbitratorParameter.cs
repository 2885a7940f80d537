/*
 * Base for parameters shown in the arbitrator editor, each built around one arbitrator name. The
 * constructor fixes the editor type, visibility and active state, and lays out six values in a
 * fixed order. These are a read-only label from the name's localized string, two editable
 * checkboxes, two editable combo boxes with the same weight list, and a read-only combo with three
 * last-request choices. Anything that reads these values by index depends on that order.
 */
using ParType = Oblatia.AdminTools.Libs.AtDataModel.ParTypes;

namespace Oblatia.AdminTools.Libs.CE308.Pages.Confiugration.RelayAndTelemetry.Common;

public abstract class ArbitratorParameter : AtDataModel.Parameter
{
    public ArbitratorParameter(string arbitr)
    {
        // Arbitr keeps the argument as given, even null, while the label lookup below gets an
        // empty key in place of null.
        Arbitr = arbitr;
        ParType = ParType.ArbitratorEditor;
        Visible = true;
        State = AtDataModel.ParStates.Active;
        // Both weight combo boxes list the same 17 entries in key order, from ARBITRATOR_WEIGHTS_0
        // to ARBITRATOR_WEIGHTS_32768. The last combo is not editable, so the user cannot change
        // its value here.
        Values = new()
        {
            new(null) { Value =  Main.GetString(arbitr??""), EditorObj = AtDataModel.Editor.CreateCommonTextEditor(), Editable = false },
            new(null) { EditorObj = AtDataModel.Editor.CreateCheckbox(), Editable = true, Value = null },
            new(null) { EditorObj = AtDataModel.Editor.CreateCheckbox(), Editable = true, Value = null },
            new(null) { Editable=true, EditorObj=AtDataModel.Editor.CreateCommonComboBox(Main.GetString("ARBITRATOR_WEIGHTS_0"), Main.GetString("ARBITRATOR_WEIGHTS_1"), Main.GetString("ARBITRATOR_WEIGHTS_2"), Main.GetString("ARBITRATOR_WEIGHTS_4"), Main.GetString("ARBITRATOR_WEIGHTS_8"),Main.GetString("ARBITRATOR_WEIGHTS_16"), Main.GetString("ARBITRATOR_WEIGHTS_32"), Main.GetString("ARBITRATOR_WEIGHTS_64"), Main.GetString("ARBITRATOR_WEIGHTS_128"), Main.GetString("ARBITRATOR_WEIGHTS_256"),Main.GetString("ARBITRATOR_WEIGHTS_512"), Main.GetString("ARBITRATOR_WEIGHTS_1024"), Main.GetString("ARBITRATOR_WEIGHTS_2048"), Main.GetString("ARBITRATOR_WEIGHTS_4096"), Main.GetString("ARBITRATOR_WEIGHTS_8192"),Main.GetString("ARBITRATOR_WEIGHTS_16384"), Main.GetString("ARBITRATOR_WEIGHTS_32768"))},
            new(null) { Editable=true, EditorObj=AtDataModel.Editor.CreateCommonComboBox(Main.GetString("ARBITRATOR_WEIGHTS_0"), Main.GetString("ARBITRATOR_WEIGHTS_1"), Main.GetString("ARBITRATOR_WEIGHTS_2"), Main.GetString("ARBITRATOR_WEIGHTS_4"), Main.GetString("ARBITRATOR_WEIGHTS_8"),Main.GetString("ARBITRATOR_WEIGHTS_16"), Main.GetString("ARBITRATOR_WEIGHTS_32"), Main.GetString("ARBITRATOR_WEIGHTS_64"), Main.GetString("ARBITRATOR_WEIGHTS_128"), Main.GetString("ARBITRATOR_WEIGHTS_256"),Main.GetString("ARBITRATOR_WEIGHTS_512"), Main.GetString("ARBITRATOR_WEIGHTS_1024"), Main.GetString("ARBITRATOR_WEIGHTS_2048"), Main.GetString("ARBITRATOR_WEIGHTS_4096"), Main.GetString("ARBITRATOR_WEIGHTS_8192"),Main.GetString("ARBITRATOR_WEIGHTS_16384"), Main.GetString("ARBITRATOR_WEIGHTS_32768"))},
            new(null) { Editable=false, EditorObj = AtDataModel.Editor.CreateCommonComboBox(Main.GetString("ARBITRATOR_LAST_REQUEST_Disconnect"),Main.GetString("ARBITRATOR_LAST_REQUEST_Connect"),Main.GetString("ARBITRATOR_LAST_REQUEST_None"))}
        };
    }

    public string Arbitr { get; }
}
