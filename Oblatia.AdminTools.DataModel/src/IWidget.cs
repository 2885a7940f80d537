/*
 * Lets a widget carry one untyped Tag object.
 */
namespace Oblatia.AdminTools.DataModel
{
    public interface IWidget
    { 
        object Tag { get; set; }
    }
}
