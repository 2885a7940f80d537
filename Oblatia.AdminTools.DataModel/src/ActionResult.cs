namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Outcome of a device operation (open, close, exchange): a result code and, on failure, a message.
/// </summary>
public class ActionResult
{
    public ResultCode ResultCode { get; set; } = ResultCode.Ok;

    /// <summary>
    /// ResultCode under its older name.
    /// </summary>
    public ResultCode ErrorCode
    {
        get => ResultCode;
        set => ResultCode = value;
    }

    public string ErrorDescription { get; set; } = "";

    public static ActionResult OK => new();

    public static ActionResult None => new();

    public static ActionResult Create(ResultCode code, string description) => new() { ResultCode = code, ErrorDescription = description };

    public static ActionResult FromError(string description) => Create(ResultCode.Other, description);

    public ActionResult Reset()
    {
        ResultCode = ResultCode.Ok;
        ErrorDescription = "";
        return this;
    }

    public ActionResult SetErrorCode(ResultCode code)
    {
        ResultCode = code;
        return this;
    }

    public ActionResult SetErrorDescription(string description)
    {
        ErrorDescription = description;
        return this;
    }
}
