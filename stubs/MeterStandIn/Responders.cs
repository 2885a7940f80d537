// Meter stand-in: the table of responders by --mode name. A protocol responder is a class of its
// own (one file) that implements IResponder and is added here with one line.
namespace MeterStandIn;

public static class Responders
{
    public static readonly IReadOnlyDictionary<string, Func<IResponder>> All = new Dictionary<string, Func<IResponder>>
    {
        ["echo"] = () => new EchoResponder(),
        ["iec62056"] = IecResponder.Ce100,
        ["ce901"] = IecResponder.Ce901,
        ["cco"] = () => new CcoResponder(),
        ["smpm"] = () => new SmpmResponder(),
        ["dlms"] = () => new DlmsResponder(),
        ["bisync"] = () => new BiSyncResponder(),
        ["ce100gsm"] = GsmModuleResponder.Create,
    };
}
