namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Marks a clone operation on T. It adds no members to ICoreOperation.
/// </summary>
public interface IClone<T> : ICoreOperation;
