/*
 * Holds a module's status values for a modal view. UpdateFromModel finds the model's "MStatCheck"
 * parameter and copies four of its values into bindable string properties. It also copies the
 * parameter's send flag into CurrentValue, and ToggleSelection later sets that same flag. Changes
 * on ModuleStatus are passed on through PropChange.
 */
using Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.GsmModelLib.ConfigJsonModel;
using System.ComponentModel;
using System.Linq;

namespace Oblatia.AdminTools.Plugins.GsmConfiguratorPlugin.Views.ModalViews.ViewModels;

public class ModuleStatusCtrl : ModulSettings
{
    /// <summary>
    /// UpdateFromModel matches on its own literal, not on this property, so changing only this
    /// value does not change which parameter is read.
    /// </summary>
    public string CtrlHeader { get; set; } = "MStatCheck";
    private string firmwareVersion;
    private string moduleHardwareType;
    private string lastSelfTestResult;
    private string releaseDate;
    private ModulParameter moduleStatus = new() { CtrlHeader = "MStatCheck" };
    private ModulParameter currentValue = new ModulParameter ();

    public ModuleStatusCtrl()
    {
        // Attached once; ModuleStatus has no setter, so the handler stays on the same instance.
        ModuleStatus.PropertyChanged += PropChange;
    }

    private void PropChange(object? sender, PropertyChangedEventArgs e)
    {
        // Listeners get the name PropChange, not the name of the property that changed.
        OnPropertyChanged(nameof(PropChange));
    }

    public virtual GsmParameter? UpdateFromModel(GsmModel model, string locale)
    {
        // The first match is used. If nothing matches, null is returned and the properties keep
        // their old values. The reads below go by position and need at least four entries; a null
        // value becomes an empty string.
        GsmParameter? testParam = model.GetParametrs().FirstOrDefault(x => x.CtrlHeader == "MStatCheck");
        if (testParam == null) return null;
        FirmwareVersion = testParam.GsmValues[0].Value?.ToString() ?? "";
        ModuleHardwareType = testParam.GsmValues[1].Value?.ToString() ?? "";
        LastSelfTestResult = testParam.GsmValues[2].Value?.ToString() ?? "";
        ReleaseDate = testParam.GsmValues[3].Value?.ToString() ?? "";

        CurrentValue.IsToSend = testParam.Send;

        return testParam;
    }


    public override void ToggleSelection(bool selected) => CurrentValue.IsToSend = selected;

    public ModulParameter ModuleStatus 
    {
        get => moduleStatus;
    }

    public ModulParameter CurrentValue { get => currentValue; set => SetProperty(ref currentValue, value); }

    public string FirmwareVersion { get => firmwareVersion; set => SetProperty(ref firmwareVersion, value); }
    public string ModuleHardwareType { get => moduleHardwareType; set => SetProperty(ref moduleHardwareType, value); }
    public string LastSelfTestResult { get => lastSelfTestResult; set => SetProperty(ref lastSelfTestResult, value); }
    public string ReleaseDate { get => releaseDate; set => SetProperty(ref releaseDate, value); }
}
