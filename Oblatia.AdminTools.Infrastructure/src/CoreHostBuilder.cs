/*
 * Creates a bare HostBuilder with none of the default configuration, logging or services.
 */
using Microsoft.Extensions.Hosting;

namespace Oblatia.AdminTools.Infrastructure;

public class CoreHostBuilder
{
    public static IHostBuilder CreateAtHostBuilder()
    {
        return new HostBuilder();
    }
}
