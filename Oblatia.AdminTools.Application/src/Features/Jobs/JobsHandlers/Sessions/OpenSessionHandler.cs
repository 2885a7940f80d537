/*
 * Declares a handler class that has no members, state or behavior.
 */
using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Application.Features.Jobs.JobsHandlers.Sessions;

public class OpenSessionHandler
{ }
