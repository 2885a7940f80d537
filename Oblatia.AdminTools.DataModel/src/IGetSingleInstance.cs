namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// The entity is got as the only instance of its type.
/// </summary>
public interface IGetSingleInstance<T> : ICoreOperation;

/// <summary>
/// The entity is got by criteria.
/// </summary>
public interface IGetSingleInstance<T, TCriteria> : ICoreOperation;
