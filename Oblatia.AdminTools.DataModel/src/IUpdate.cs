namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marks an update operation on T. It adds no members to ICoreOperation.
/// </summary>
public interface IUpdate<T> : ICoreOperation;
