namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marker of the core CRUD capabilities; each capability interface derives from it.
/// </summary>
public interface ICoreOperation;

/// <summary>
/// Marks an entity that the core hands back as the value of an operation.
/// </summary>
public interface ICoreOperationWithResultValue<T> : ICoreOperation;
