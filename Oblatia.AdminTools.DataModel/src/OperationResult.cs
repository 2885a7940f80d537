namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Outcome of a core operation without a value; TOperation names the capability that ran.
/// </summary>
public class OperationResult<TOperation>
{
    protected OperationResult(bool success, string? errorMessage)
    {
        Success = success;
        ErrorMessage = errorMessage;
    }

    public bool Success { get; }

    /// <summary>
    /// Null on success.
    /// </summary>
    public string? ErrorMessage { get; }

    public static OperationResult<TOperation> CreateSuccessResult() => new(true, null);

    public static OperationResult<TOperation> CreateErrorResult(string errorMessage) => new(false, errorMessage);
}

/// <summary>
/// Outcome of a core operation that carries a value; an error result has no value.
/// </summary>
public class OperationResult<TOperation, TResult> : OperationResult<TOperation>
{
    private OperationResult(bool success, TResult? result, string? errorMessage) : base(success, errorMessage)
    {
        Result = result;
    }

    public TResult? Result { get; }

    public static OperationResult<TOperation, TResult> CreateSuccessResult(TResult? result) => new(true, result, null);

    public static new OperationResult<TOperation, TResult> CreateErrorResult(string errorMessage) => new(false, default, errorMessage);
}
