namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// A request handled by one handler, without a response.
/// </summary>
public interface IRequest;

/// <summary>
/// A request whose handler answers with a TResponse.
/// </summary>
public interface IRequest<TResponse>;
