using Soltatix.Integrations.NmsVss.Models;

namespace Soltatix.Integrations.NmsVss.Services.Client;

/// <summary>
/// A thing wrapper around <see cref="INmsMessageProcessor"/>
/// that delegates to an invoker.
/// </summary>
public sealed class NmsMessageProcessorDelegate : INmsMessageProcessor
{
    /// <summary>
    /// Wraps a delegate so that lambdas can be registered where an INmsMessageProcessor is
    /// expected.
    /// </summary>
    private readonly Func<Command, ValueTask> _handler;

    public NmsMessageProcessorDelegate(Func<Command, ValueTask> handler)
    {
        _handler = handler;
    }

    public ValueTask Handle(Command command)
    {
        return _handler(command);
    }
}
