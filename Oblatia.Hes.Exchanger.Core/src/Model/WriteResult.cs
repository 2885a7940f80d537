/*
 * Reports only whether a write succeeded, false by default.
 */
namespace Oblatia.Hes.Exchanger.Core.Model;

public class WriteResult
{
    public bool Success { get; set; }
}
