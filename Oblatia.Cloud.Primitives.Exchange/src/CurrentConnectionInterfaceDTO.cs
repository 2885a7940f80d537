/*
 * Immutable value pairing a connection's communication channel with its interface type.
 */
namespace Oblatia.Cloud.Primitives.Exchange;

public record CurrentConnectionInterfaceDTO(CurrentConnectionCommunicationChannel CommunicationChannel,
                                            CurrentConnectionInterfaceType InterfaceType);
