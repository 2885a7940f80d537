/*
 * A drawable widget that wraps one other drawable widget, held in the settable Child.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public interface IDecorator : IDrawableWidget
{
    IDrawableWidget Child { get; set; }
}
