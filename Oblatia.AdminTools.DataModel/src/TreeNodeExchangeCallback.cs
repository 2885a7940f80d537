namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// What to do after a node was exchanged with the device (e.g. refresh a list that depends on it).
/// </summary>
public class TreeNodeExchangeCallback
{
    public Action? Callback { get; set; }
}
