/*
 * Base class for read-request formats. Subclasses set the type byte and the parameter list in
 * their constructors and override ToBytes, which otherwise yields an empty Memory.
 */
using Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ProtocolUspd;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.ReadDataV2_2;

public abstract class FormatReadAbstract : IToBytesConverterAbility
{
    public List<RequestParams> requestParams { get; protected set; }
    public byte requestType { get; protected set; }

    public virtual Memory<byte> ToBytes() => default;
}
