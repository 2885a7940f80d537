namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marks a delete operation on T. It adds no members to ICoreOperation.
/// </summary>
public interface IDelete<T> : ICoreOperation;
