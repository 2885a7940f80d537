/*
 * Holds seven display strings for a modal view. UpdateFromModel finds the model's "DCell"
 * parameter, copies its first seven values into bindable properties and copies its send flag into
 * CurrentValue. ToggleSelection later overwrites that same flag, and changes on NetInformation are
 * passed on through PropChange.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System.ComponentModel;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

public class NetInformationCtrl : ModulSettings
{
    /// <summary>
    /// The lookup in UpdateFromModel does not use this property; it matches the "DCell" literal
    /// directly.
    /// </summary>
    public string CtrlHeader { get; set; } = "DCell";
    private string cellId;
    private string locationId;
    private string signalQuality;
    private string ber;
    
    private string mcc;
    private string mnc;
    private string channelNumber;
    
    private ModulParameter netInformation = new() { CtrlHeader = "DCell" };
    private ModulParameter currentValue = new ModulParameter ();

    public NetInformationCtrl()
    {
        // Attached once; NetInformation has no setter, so the handler stays on the same instance.
        NetInformation.PropertyChanged += PropChange;
    }

    private void PropChange(object? sender, PropertyChangedEventArgs e)
    {
        // Listeners see the name PropChange, not the name of the property that changed on
        // NetInformation.
        OnPropertyChanged(nameof(PropChange));
    }

    public virtual GsmParameter? UpdateFromModel(GsmModel model, string locale)
    {
        // Returns null without touching any property when no parameter has this header; otherwise
        // the first match is used.
        GsmParameter? testParam = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "DCell");
        if (testParam == null) return null;
        // Values are read by fixed position, so the parameter needs at least seven entries in this
        // order; a null value shows as an empty string.
        CellId = testParam.GsmValues[0].Value?.ToString() ?? "";
        LocationId = testParam.GsmValues[1].Value?.ToString() ?? "";
        SignalQuality = testParam.GsmValues[2].Value?.ToString() ?? "";
        Ber = testParam.GsmValues[3].Value?.ToString() ?? "";
        
        Mcc = testParam.GsmValues[4].Value?.ToString() ?? "";
        Mnc = testParam.GsmValues[5].Value?.ToString() ?? "";
        ChannelNumber = testParam.GsmValues[6].Value?.ToString() ?? "";

        CurrentValue.IsToSend = testParam.Send;

        return testParam;
    }


    /// <summary>
    /// Writes the same flag that UpdateFromModel copies from Send, so whichever of the two runs
    /// last decides its value.
    /// </summary>
    public override void ToggleSelection(bool selected) => CurrentValue.IsToSend = selected;

    public ModulParameter NetInformation  { get => netInformation; }

    public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

    public string CellId { get => cellId; set => SetProperty(ref cellId, value); }
    public string LocationId { get => locationId; set => SetProperty(ref locationId, value); }
    public string SignalQuality { get => signalQuality; set => SetProperty(ref signalQuality, value); }
    public string Ber { get => ber; set => SetProperty(ref ber, value); }
    public string Mcc { get => mcc; set => SetProperty(ref mcc, value); }
    public string Mnc { get => mnc; set => SetProperty(ref mnc, value); }
    public string ChannelNumber { get => channelNumber; set => SetProperty(ref channelNumber, value); }
}
