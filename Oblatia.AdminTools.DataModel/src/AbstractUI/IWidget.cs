/*
 * A widget that carries an arbitrary object in its Tag.
 */
namespace Oblatia.AdminTools.DataModel.AbstractUI;

public interface IWidget
{
    object Tag { get; set; }
}
