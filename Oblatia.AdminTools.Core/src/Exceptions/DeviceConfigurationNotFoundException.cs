/*
 * An exception built from a Guid, whose message embeds the id in the Guid's default hyphenated
 * format.
 */
using System;

namespace Oblatia.AdminTools.Core.Exceptions;

public class DeviceConfigurationNotFoundException(Guid id) : Exception($"Config {id} not found")
{

}
