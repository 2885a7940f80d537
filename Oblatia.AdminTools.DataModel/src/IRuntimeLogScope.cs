/*
 * A log scope that exposes a display caption.
 */
namespace Oblatia.AdminTools.DataModel;

public interface IRuntimeLogScope
{
    string Caption { get; }
}
