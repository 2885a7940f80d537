/*
 * Lists four internal connection kinds, implicitly numbered 0 through 3 in declaration order.
 */
namespace Oblatia.AdminTools.Libs.CEDlmsMeterCommon.CommonUtils;

internal enum ConnectionTypes : int
{
    PublicClient,
    Reader,
    Configurator,
    Initiative
}
