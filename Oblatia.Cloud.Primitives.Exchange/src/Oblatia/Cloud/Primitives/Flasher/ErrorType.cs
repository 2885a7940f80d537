/*
 * Result codes 0 to 8 without a JSON converter attribute, so System.Text.Json writes them as
 * numbers by default; the last three names reuse None, IncompatibleVersion and EqualVersion.
 */
using System.Diagnostics.CodeAnalysis;

namespace Oblatia.Cloud.Primitives.Flasher
{
    [SuppressMessage("Style", "IDE1006:Стили именования", Justification = "<Ожидание>")]
    public enum ErrorType
    {
        None = 0,

        AskVersionOnly = 1,

        DeviceError = 2,

        NotApply = 3,

        IncompatibleVersion = 4,

        EqualVersion = 5,

        Cancelled = 6,

        BusyCommLine = 7,

        Unknow = 8,
        // names the firmware version check uses
        NoneError = None,
        DeviceVersionError = IncompatibleVersion,
        SameVersionError = EqualVersion,
    }
}
