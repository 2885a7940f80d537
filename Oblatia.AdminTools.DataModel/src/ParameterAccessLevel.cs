/*
 * Defines the access levels a parameter can carry as five sequential values, Show at 0 through
 * Execute at 4, plus many alias names that map onto them. An alias has the same value as its
 * target, so comparisons treat every alias as its target, and turning a value back into text with
 * ToString may give any of the names that share that value.
 */
namespace Oblatia.AdminTools.DataModel
{
    /// <summary>
    /// Sequential values without the Flags attribute; ReadWrite is its own member with value 3.
    /// </summary>
    public enum ParameterAccessLevel
    {
        /// <summary>
        /// Show is 0, the default for an unset access level, and NoAccess maps here too.
        /// </summary>
        Show,
        Read,
        Write,
        /// <summary>
        /// ReadWrite is 3, which numerically equals Read | Write even though the enum has no Flags
        /// attribute.
        /// </summary>
        ReadWrite,
        Execute,
        // Names callers use for the members above.
        ReadOnly = Read, Readonly = Read, READ_ONLY = Read, READONLY = Read, Reader = Read,
        /// <summary>
        /// None, Guest and View resolve to Read (1), not to Show (0).
        /// </summary>
        ReadAccess = Read, Info = Read, Guest = Read, USER = Read, None = Read, View = Read,
        READ_WRITE = ReadWrite, ReadAndWrite = ReadWrite, Edit = ReadWrite, Operator = ReadWrite,
        User = ReadWrite, ReaderWriter = ReadWrite, Editable = ReadWrite, Editor = ReadWrite,
        Admin = ReadWrite, AllowedAll = ReadWrite, Both = ReadWrite, AccessLevel1 = ReadWrite,
        READ_WRITE_AND_READ = ReadWrite, READWRITE = ReadWrite, ReadWriteAccess = ReadWrite,
        AccessForUser = ReadWrite, AccessForInstaller = ReadWrite, GUEST_LEVEL = ReadWrite,
        AccessAnywhere = ReadWrite, Customer = ReadWrite, Want = ReadWrite,
        ProfileMiddlePriority = ReadWrite, Normal = ReadWrite, USERENUM = ReadWrite, List = ReadWrite,
        Setpoint = ReadWrite, Value = ReadWrite, Integer = ReadWrite, Parameter = ReadWrite,
        LimitParam = ReadWrite, PASSWORD = ReadWrite, Selector = ReadWrite, Device = ReadWrite,
        ENUM = ReadWrite, OneClickList = ReadWrite, Struct = ReadWrite, Mod = ReadWrite,
        ArbitratorEditor = ReadWrite, TextEditOrCombobox = ReadWrite, ValueType = ReadWrite,
        CheckBox = ReadWrite, MULTIBOX = ReadWrite, Common = ReadWrite, ChooseAndView = ReadWrite,
        ModableParameter = ReadWrite,
        /// <summary>
        /// Aliases on these lines resolve to Execute (4), the highest value, so a test such as
        /// level &gt;= ReadWrite holds for them.
        /// </summary>
        CustomOperation = Execute, Administrator = Execute, ReadWriteAction = Execute, System = Execute,
        TaskRun = Execute, Service = Execute, AllowedLevel4 = Execute, COSEM_WITHOUT_NECESSITATE = Execute,
        ReadWriteExec = Execute,
        WriteOnly = Write,
        NoAccess = Show
    }
}
