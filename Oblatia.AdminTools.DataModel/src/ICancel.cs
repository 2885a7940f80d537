namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marks a cancel operation on T. It adds no members to ICoreOperation.
/// </summary>
public interface ICancel<T> : ICoreOperation;
