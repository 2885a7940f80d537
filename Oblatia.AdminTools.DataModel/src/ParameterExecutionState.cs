/*
 * Lists the outcomes a parameter operation can end in: Empty at 0, then Success, Error, Changed
 * and Absent at 1 to 4, and N at 5 as their count. The long alias lists let many names, Russian
 * words among them, compile to these five values. An alias is the same value as its target, so a
 * switch can hold only one case per value, never separate cases for an alias and its target.
 */
namespace Oblatia.AdminTools.DataModel;

public enum ParameterExecutionState
{
    /// <summary>
    /// Empty is 0, so a default-initialized state is Empty, and so are NotExecuted and
    /// WaitingForExecute.
    /// </summary>
    Empty = 0,
    Success,
    Error,
    Changed,
    Absent,

    /// <summary>
    /// N equals 5, one past Absent.
    /// </summary>
    N,
    // Names callers use for the members above.
    Complated = Success, Executed = Success, Done = Success, OperationFinishSuccessfull = Success,
    Ok = Success, Succeeded = Success, Successful = Success, Successfully = Success, OK = Success,
    NoError = Success, Correct = Success, Complete = Success, SUCCESS = Success, Using = Success,
    READING_TRUE = Success, Normal = Success, EXECUTED = Success, APPLIED = Success, Finish = Success,
    Valid = Success, AfterExecutionNoError = Success, EXEC_RES_OK = Success,
    ParameterExecSuccessful = Success, ExecuteOk = Success, Успешно = Success, Result = Success,
    Completed = Success, SETVALUES = Success, Pass = Success, Yes = Success, GOOD = Success,
    EXECUTION_SUCCESSFUL = Success, SuccessRead = Success, ExecutionSuccess = Success,
    ReadSuccessfully = Success,
    Failed = Error, Fail = Error, OperatoinFinishUnsuccessfull = Error, Failure = Error, WriteError = Error,
    IsError = Error, ExecError = Error, ReadError = Error, FAIL = Error, READING_FALSE = Error,
    Fault = Error, ErrorRead = Error, Incorrect = Error, ExecutionError = Error, ExecutedWithError = Error,
    Неудачно = Error, FAILED = Error, FAULTED = Error, FailExecution = Error, EXEC_RES_FAIL = Error,
    No = Error, CriticalExecuteError = Error, BAD = Error, EXECUTION_UNSUCCESSFUL = Error,
    CannotContinueExecute = Error, ERROR = Error, ExecuteProcessErr = Error, FailRead = Error,
    /// <summary>
    /// String resolves to Error (2), like the other names on these lines.
    /// </summary>
    String = Error, ParameterExecError = Error, RejectedNotSupporting = Error, Denied = Error,
    SessionIsClose = Error, OperationNotFound = Error, ParameterValueError = Error, NotSuccess = Error,
    NotOk = Error, Invalid = Error,
    /// <summary>
    /// Names for work not yet done or for no result resolve to Empty (0).
    /// </summary>
    NotExecuted = Empty, NotUsing = Empty, None = Empty, WaitingForExecute = Empty, NoChanges = Empty,
    NONE_READING = Empty, Undefined = Empty, Alocated = Empty,
    /// <summary>
    /// NotSupported and ParameterNotSupported map to Absent (4) rather than to Error, and Warning
    /// maps to Changed (3).
    /// </summary>
    NotSupported = Absent, ParameterNotSupported = Absent, ValueAbsent = Absent,
    Warning = Changed
}
