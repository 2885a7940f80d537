namespace Oblatia.AdminTools.Core.Shared;

/// <summary>
/// Meta information of an entity as key-value pairs.
/// </summary>
public class MetaStore : Dictionary<string, object?>;
