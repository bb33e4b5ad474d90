/*
 * Lets callers register a plain async delegate as a command handler by wrapping it in a processor
 * object.
 */
using Soltatix.Integrations.NmsVss.Models;

namespace Soltatix.Integrations.NmsVss.Services.Client;

public static class NmsClientExtensions
{
    public static NmsClient RegisterHandler(
        this INmsClient client,
        CommandParameter parameter,
        Func<Command, ValueTask> handler)
    {
        return client.RegisterHandler(parameter, new NmsMessageProcessorDelegate(handler));
    }
}
