namespace Oblatia.AdminTools.DataModel;

public interface IAdd<T> : ICoreOperation;

/// <summary>
/// The entity is created from a TRequest; it also counts as IAdd&lt;T&gt;, so add events are typed by IAdd&lt;T&gt;.
/// </summary>
public interface IAdd<T, TRequest> : IAdd<T>;
