/*
 * Names three states a parameter can be in: Unchecked at 0, Checked at 1 and Executed at 2, with a
 * large set of alias names that all compile to one of these three. Since aliases equal their
 * targets, code that compares or switches on the value cannot tell Read from Write, or Selected
 * from Changed. Enum.Parse accepts any alias name and returns the shared value.
 */
namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Unchecked is zero, so a default-initialized state is Unchecked.
/// </summary>
public enum ParameterState
{
    /// <summary>
    /// Empty state.
    /// </summary>
    Unchecked,

    /// <summary>
    /// Value is read
    /// </summary>
    Checked,

    /// <summary>
    /// Command is executed
    /// </summary>
    Executed,
    // Names callers use for the members above.
    Allow = Checked, Enabled = Checked, Selected = Checked, Editable = Checked, Active = Checked,
    /// <summary>
    /// Read, Write and ReadWrite all resolve to Checked (1), unlike the separate values they have
    /// in ParameterAccessLevel.
    /// </summary>
    Changed = Checked, Read = Checked, Valid = Checked, Applied = Checked, Check = Checked,
    Modified = Checked, Visible = Checked, READ_WRITE_AND_READ = Checked, Marked = Checked, On = Checked,
    Execute = Checked, Flagged = Checked, ENABLED = Checked, Edited = Checked, Ok = Checked,
    Request = Checked, Highlight = Checked, View = Checked, OnRead = Checked, Loaded = Checked,
    Enable = Checked, Show = Checked, NeedExec = Checked, Exec = Checked, ToSend = Checked,
    Writable = Checked, Supported = Checked, IsEnabled = Checked, Writing = Checked, Forced = Checked,
    ST_DISPLAY = Checked, Visibled = Checked, NEED_EXCH = Checked, Set = Checked, Allowed = Checked,
    /// <summary>
    /// Uninitialized resolves to Checked (1), while NotInitialized further down resolves to
    /// Unchecked (0).
    /// </summary>
    HasValue = Checked, ToWrite = Checked, Write = Checked, Uninitialized = Checked,
    ParameterToBeExecuted = Checked, Requested = Checked, VALID = Checked, НеРаботал = Checked,
    WaitingWrite = Checked, Use = Checked, ReadMultiple = Checked, EDITED = Checked, InRange = Checked,
    EditFromDevice = Checked, PROFILE_READ = Checked, Excluded = Checked, READ = Checked,
    ReadWrite = Checked, Editing = Checked,
    /// <summary>
    /// Aliases from here through Awaiting resolve to Unchecked (0), the default value.
    /// </summary>
    Normal = Unchecked, Unknown = Unchecked, Empty = Unchecked, BASIC = Unchecked, None = Unchecked,
    NotSet = Unchecked, NotSelected = Unchecked, NotRead = Unchecked, Off = Unchecked, Disable = Unchecked,
    Init = Unchecked, ReadOnly = Unchecked, Common = Unchecked, Synchronized = Unchecked,
    NotEvaluated = Unchecked, Displed = Unchecked, Initial = Unchecked, NotApplied = Unchecked,
    Ignored = Unchecked, UNKNOWN = Unchecked, NotInRange = Unchecked, Unchanged = Unchecked,
    Inactive = Unchecked, State0 = Unchecked, Appeal = Unchecked, NotError = Unchecked,
    NotInitialized = Unchecked, NoValue = Unchecked, Disabled = Unchecked, NotExec = Unchecked,
    NoState = Unchecked, Unmarked = Unchecked, Ready = Unchecked, Model = Unchecked, Readonly = Unchecked,
    Default = Unchecked, Undefined = Unchecked, NotActive = Unchecked, NotImplemented = Unchecked,
    UNDEF = Unchecked, Unshow = Unchecked, Awaiting = Unchecked,
    /// <summary>
    /// Only these four aliases, besides Executed itself, resolve to 2, while Execute and Exec above
    /// resolve to Checked (1).
    /// </summary>
    WRITE_COMPLETED = Executed, Success = Executed, SUCCESS = Executed, Illegal = Executed
}
