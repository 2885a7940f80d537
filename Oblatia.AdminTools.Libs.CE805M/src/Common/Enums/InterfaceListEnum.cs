/*
 * Communication interfaces to choose from: two RS-485 ports, a communication module, and TCP.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;

public enum InterfaceListEnum
{
    Rs485_1,
    Rs485_2,
    CommModule,
    Tcp
}
