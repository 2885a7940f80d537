/*
 * Joins a pipe reader and writer into one two-way pipe, fixed at construction.
 */
using System.IO.Pipelines;

namespace Oblatia.Hes.DALNOVO.Network.Pipes;

public class DuplexPipe : IDuplexPipe
{
    public DuplexPipe(PipeReader input, PipeWriter output)
    {
        Input = input;
        Output = output;
    }

    public PipeReader Input { get; }

    public PipeWriter Output { get; }
}
