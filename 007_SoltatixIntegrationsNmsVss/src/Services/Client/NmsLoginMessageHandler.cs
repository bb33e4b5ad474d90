/*
 * Sits in front of another message processor while logging in: an answer carrying a boolean login
 * result completes Completion, and any other message goes on to the fallback.
 */
using Soltatix.Integrations.NmsVss.Models;

namespace Soltatix.Integrations.NmsVss.Services.Client;

internal sealed class NmsLoginMessageHandler : INmsMessageProcessor
{
    private readonly TaskCompletionSource<bool> _loginResponse;
    private readonly INmsMessageProcessor _fallbackProcessor;

    public NmsLoginMessageHandler(INmsMessageProcessor fallbackProcessor)
    {
        _fallbackProcessor = fallbackProcessor;
        _loginResponse = new(TaskCreationOptions.RunContinuationsAsynchronously);
    }

    public Task<bool> Completion => _loginResponse.Task;

    public ValueTask Handle(Command command)
    {
        if (command is not null &&
            command.CommandType == CommandType.Answer &&
            command.Parameter == CommandParameter.LoginInfo &&
            command.ParameterValue is bool isLoggedIn)
        {
            // Only the first result counts; later login answers are dropped without reaching the
            // fallback.
            _loginResponse.TrySetResult(isLoggedIn);
            return ValueTask.CompletedTask;
        }

        return _fallbackProcessor.Handle(command);
    }
}
