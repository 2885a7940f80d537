namespace Oblatia.AdminTools.DataModel;

public interface IListItems<T> : ICoreOperation;

/// <summary>
/// The list is filtered by criteria.
/// </summary>
public interface IListItems<T, TCriteria> : ICoreOperation;
