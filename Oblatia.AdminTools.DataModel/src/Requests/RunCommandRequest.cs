/*
 * Request that carries one AtCommand and expects no typed response.
 */
namespace Oblatia.AdminTools.DataModel.Requests;

public class RunCommandRequest(AtCommand command) : IRequest
{
    public AtCommand Command { get; } = command;
}
