/*
 * Status codes 0 to 3; the last three names alias earlier values.
 */
namespace Oblatia.Hes.Exchanger.Drivers.Smpm.Packets.Uplink;

public enum Smpm8bUlNotUNBAnswerErrCode
{
    SmpmStatusOk,
    SmpmStatusErr,
    SmpmBufIsFill,
    SmpmWrongId,
    GeneralErr = SmpmStatusErr,
    MaxBufferErr = SmpmBufIsFill,
    NoCodeErr = SmpmWrongId
}
