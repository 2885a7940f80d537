namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A value widget shown with its caption beside it (Horizontal) or above it (Vertical).
/// </summary>
public class ParameterValueWithCaption : ParameterValue
{
    private PanelOrientation _orientation = PanelOrientation.Horizontal;

    public PanelOrientation Orientation
    {
        get => _orientation;
        set => SetAndNotify(ref _orientation, value);
    }
}
