/*
 * Panel layout direction. Default equals Vertical and is not a third value.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public enum PanelOrientation
{
    Horizontal,
    Vertical,
    Default = Vertical
}
