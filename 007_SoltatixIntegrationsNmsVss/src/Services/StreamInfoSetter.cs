/*
 * Passes stream descriptions from the server to a callback. Any other command, or a description
 * whose value is not a StreamDescribe, is ignored without logging.
 */
using Soltatix.Integrations.NmsVss.Models;
using Soltatix.Integrations.NmsVss.Services.Client;

namespace Soltatix.Integrations.NmsVss.Services;

public class StreamInfoSetter : INmsMessageProcessor
{
    private readonly Action<StreamDescribe> _onStreamDescribeCallback;

    public StreamInfoSetter(Action<StreamDescribe> onStreamDescribeCallback)
    {
        _onStreamDescribeCallback = onStreamDescribeCallback;
    }

    public ValueTask Handle(Command command)
    {
        if (command.Parameter == CommandParameter.StreamDescribe &&
            command.ParameterValue is StreamDescribe streamDescribe)
        {
            // The callback runs synchronously before Handle returns.
            _onStreamDescribeCallback(streamDescribe);
        }

        return ValueTask.CompletedTask;
    }
}
