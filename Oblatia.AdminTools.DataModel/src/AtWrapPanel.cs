namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Layout that places its children along Orientation and wraps them to a new line when the row is full.
/// </summary>
public class AtWrapPanel : AtStackPanel
{
}
