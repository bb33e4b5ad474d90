using Microsoft.Extensions.Logging;
using Soltatix.Integrations.NmsVss.Dtos;
using Soltatix.Integrations.NmsVss.Models;
using Soltatix.Integrations.NmsVss.Settings;
using Soltatix.Utils.Helpers;
using System.Collections.Concurrent;

namespace Soltatix.Integrations.NmsVss.Services.Client;

/// <summary>
/// Represents an abstraction layer to interact with NMS Server.
/// </summary>
public sealed class NmsClient : INmsClient, IDisposable, INmsMessageProcessor
{
    private readonly NMSServerSettings _serverSettings;
    /// <summary>
    /// Keyed by question id; an entry is removed by the matching answer, by cancellation, by a
    /// failed send, or by Dispose.
    /// </summary>
    private readonly ConcurrentDictionary<int, TaskCompletionSource<Command>> _pendingResponses;
    private readonly ILoggerFactory _loggerFactory;
    private readonly string _passwordHash;

    private ConcurrentDictionary<CommandParameter, INmsMessageProcessor>? _customHandlers = null;

    /// <summary>
    /// Starts at 1 and is pre-incremented, so the first query uses id 2; id 0 is used for login and
    /// streaming messages that are not awaited.
    /// </summary>
    private int _nextQuestionId;
    private NmsTcpClient? _inner;
    private readonly ILogger<NmsClient> _logger;

    public NmsClient(
        ILoggerFactory loggerFactory,
        NMSServerSettings settings)
    {
        _loggerFactory = loggerFactory;
        _serverSettings = settings;
        _pendingResponses = new();

        _logger = loggerFactory.CreateLogger<NmsClient>();
        _passwordHash = CryptoHelpers.MD5(_serverSettings.Password);

        _nextQuestionId = 1;
    }

    /// <summary>
    /// Queries NMS for a version of it's server
    /// </summary>
    /// <param name="token">Cancellation Token</param>
    /// <returns>Version string of NMS server, null if unsuccessful</returns>
    public async Task<string?> GetVersionAsync(CancellationToken token = default)
    {
        // Returns null only when the answer value is null; a login failure throws
        // NmsLoginException, which GetServerInfo relies on.
        var pv = await Query<Models.Version>(CommandParameter.ServerVersion, null, token);
        return pv?.ToString();
    }

    /// <summary>
    /// Queries NMS for a list of devices
    /// </summary>
    /// <param name="token">Cancellation Token</param>
    /// <returns>An array of resolved Channels from NMS, empty array if unsuccessful</returns>
    public async Task<ServerStreamInfo[]> GetDevicesList(CancellationToken token = default)
    {
        // Returns an empty array when the answer value or its StreamsInfo is null.
        return (await Query<ServerDeviceList>(CommandParameter.DeviceList, null, token))?.StreamsInfo ?? [];
    }

    /// <summary>
    /// Queries NMS for a dates (data blocks) since specified <see cref="DateTime"/>
    /// </summary>
    /// <param name="path">Stream path, from <see cref="GetDevicesList"/></param>
    /// <param name="from">Date to search since</param>
    /// <param name="to">Maximum date to search until</param>
    /// <param name="token">Cancellation Token</param>
    /// <returns>An array of resolved CameraDate, empty array if unsuccessful</returns>
    public async Task<PlaybackRecordsListResponse?> GetPlaybackRecordsList(string path, DateTime from, DateTime to, CancellationToken token = default)
    {
        return await Query<PlaybackRecordsListResponse>(
            CommandParameter.PlaybackRecordsList, new PlaybackRecordsListRequest
            {
                From = from,
                To = to,
                Path = path
            }, token);
    }

    /// <summary>
    /// Queries NMS for a dates (data blocks) since specified <see cref="DateTime"/>
    /// </summary>
    /// <param name="path">Stream path, from <see cref="GetDevicesList"/></param>
    /// <param name="token">Cancellation Token</param>
    /// <returns>An array of resolved CameraDate, empty array if unsuccessful</returns>
    public async Task<PlaybackDaysListResponse?> GetPlaybackDaysList(string path, CancellationToken token = default)
    {
        return await Query<PlaybackDaysListResponse>(CommandParameter.PlaybackDaysList, new PlaybackRequest { Path = path }, token);
    }

    public string GetRtspUrl(string path, int rtspPort)
    {
        return $"rtsp://{_serverSettings.Ip}:{rtspPort}/{path}";
    }

    /// <summary>
    /// Only a login failure is turned into loggedIn = false; connection errors and other exceptions
    /// still propagate.
    /// </summary>
    public async Task<NmsServerInfo?> GetServerInfo(CancellationToken token = default)
    {
        string? version = null;
        var loggedIn = true;
        try
        {
            version = await GetVersionAsync(token);
        }
        catch (NmsLoginException)
        {
            loggedIn = false;
        }

        return new NmsServerInfo(_serverSettings.Ip, _serverSettings.Port, loggedIn, _serverSettings.Username, version);
    }

    public async Task<DataPackage?> GetLastFrame(string cameraPath, CancellationToken token = default)
    {
        // The result is null when the answer carries no value.
        return await Query<DataPackage>(
            CommandParameter.Picture, 
            new PictureRequest
            {
                Path = cameraPath,
                Size = ImageSize.VGA
            }, token);
    }

    /// <summary>
    /// Registers a handler for the specified <see cref="CommandParameter"/>, a 
    /// single handler per every type can be registered at a time.
    /// </summary>
    /// <param name="parameter">Type of commands to handle</param>
    /// <param name="processor">Handler of commands</param>
    public NmsClient RegisterHandler(CommandParameter parameter, INmsMessageProcessor processor)
    {
        // Created lazily and without synchronisation, so two concurrent first registrations can
        // each create a dictionary and one registration can be lost.
        _customHandlers ??= new();
        if (!_customHandlers.TryAdd(parameter, processor))
            throw NmsClientThrowHelper.AlreadyRegisteredCommandHandler(parameter);

        return this;
    }

    /// <summary>
    /// Unregisters a command handler, it must be previously registered via <see cref="RegisterHandler"/>
    /// </summary>
    /// <param name="parameter">Command parameter of the handler</param>
    public NmsClient UnregisterHandler(CommandParameter parameter)
    {
        if (_customHandlers is not null)
        {
            _customHandlers.TryRemove(parameter, out _);
        }

        return this;
    }

    public async ValueTask SendCommand(Command question)
    {
        _logger.LogTrace("Sent {Parameter} question to NMS",
            question.Parameter);

        var client = await GetInnerClient();
        await client.SendCommand(question);
    }

    #region Private Methods

    /// <summary>
    /// Waits for the answer with the same id; without a cancellable token this waits until the
    /// answer arrives or Dispose fails it.
    /// </summary>
    private async Task<T?> Query<T>(CommandParameter parameter, object? value, CancellationToken token)
    {
        var question = Command.Question(
            Interlocked.Increment(ref _nextQuestionId), parameter, value
        );

        // Continuations run asynchronously so that awaiting code does not run inline on the TCP
        // reader loop that completes the source.
        var tcs = new TaskCompletionSource<Command>(TaskCreationOptions.RunContinuationsAsynchronously);
        var registration = default(CancellationTokenRegistration);
        if (token.CanBeCanceled)
        {
            token.ThrowIfCancellationRequested();
            // Disposed once the query ends, so nothing stays attached to a long-lived token.
            registration = token.Register(
                () =>
                {
                    _pendingResponses.TryRemove(question.Id, out _);
                    tcs.TrySetCanceled(token);
                });
        }

        using var queryRegistration = registration;
        // Registered before sending so that a fast answer cannot arrive before the id is known.
        _pendingResponses.TryAdd(question.Id, tcs);
        try
        {
            var client = await GetInnerClient();
            await client.SendCommand(question);
        }
        catch
        {
            // Nothing will answer a question that was not sent.
            _pendingResponses.TryRemove(question.Id, out _);
            throw;
        }

        var result = await tcs.Task;

        // A null answer value gives default; any other type mismatch throws InvalidCastException.
        return result.ParameterValue switch
        {
            null => default,
            T p => p,
            _ => throw NmsClientThrowHelper.InvalidParameterValueCast(typeof(T))
        };
    }

    /// <summary>
    /// Reuses the current connection while it is connected, otherwise opens and logs in a new one.
    /// Concurrent callers may each open a connection; the compare-exchange below keeps one.
    /// </summary>
    private ValueTask<NmsTcpClient> GetInnerClient()
    {
        var previousInner = _inner;
        if (previousInner is null || !previousInner.Connected)
            return GetOrCreateClient();

        return ValueTask.FromResult(previousInner);

        async ValueTask<NmsTcpClient> GetOrCreateClient()
        {
            _logger.LogInformation("Creating a new NMS TCP connection...");

            // Login answers are consumed by this handler; every other message falls through to
            // this client's Handle.
            var loginHandler = new NmsLoginMessageHandler(fallbackProcessor: this);

            var newInner = await NmsTcpClient.ConnectAsync(
                _serverSettings.Ip, _serverSettings.Port,
                loginHandler, _loggerFactory.CreateLogger<NmsTcpClient>());

            _logger.LogInformation("NMS TCP connection has been established, trying to login...");

            try
            {
                // Username and password questions use id 0 and are answered only by the LoginInfo
                // answer.
                await newInner.SendCommand(
                    Command.Question(0, CommandParameter.UserName, _serverSettings.Username));

                await newInner.SendCommand(
                    Command.Question(0, CommandParameter.UserPassword, _passwordHash));

                // Waits without a timeout; if the server never sends LoginInfo, the caller waits until
                // the connection ends.
                var isLoggedIn = await loginHandler.Completion;
                if (!isLoggedIn)
                {
                    _logger.LogWarning("Login failed");
                    throw NmsClientThrowHelper.InvalidCredentials();
                }
            }
            catch
            {
                // A connection that did not log in is closed, and its reader loop with it.
                newInner.Dispose();
                throw;
            }

            // Publishes the new connection only if _inner still holds the instance read earlier.
            // If another caller installed a live connection first, that one is used and ours is
            // disposed; if the installed one is already dead, retry against it.
            while (true)
            {
                var res = Interlocked.CompareExchange(ref _inner, newInner, comparand: previousInner);
                if (previousInner == res)
                {
                    previousInner?.Dispose();
                    return newInner;
                }

                if (res is not null && res.Connected)
                {
                    newInner.Dispose();
                    return res;
                }

                previousInner = res;
            }
        }
    }

    /// <summary>
    /// Called from the reader loop for every incoming message. An answer both completes a pending
    /// query and goes to any registered handler for its parameter.
    /// </summary>
    ValueTask INmsMessageProcessor.Handle(Command command)
    {
        _logger.LogTrace("Received message: {Command}",
            command.Parameter);

        var task = ValueTask.CompletedTask;
        var isHandled = false;

        if (_pendingResponses.TryRemove(command.Id, out var tcs))
        {
            tcs.TrySetResult(command);
            isHandled = true;
        }

        if (_customHandlers is not null)
        {
            if (_customHandlers.TryGetValue(command.Parameter, out var handler))
            {
                task = handler.Handle(command);
                isHandled = true;
            }
        }

        if (!isHandled)
        {
            // Frame payloads are replaced by a placeholder so that binary data is not written to
            // the log.
            var parameterValue = command.Parameter switch
            {
                CommandParameter.LiveData or 
                CommandParameter.PlaybackData or
                CommandParameter.Picture => "<data package>",
                _ => command.ParameterValue
            };

            _logger.LogWarning(
                "Unhandled server message. " +
                "Id: {CommandId}, Type: {CommandType}, ParameterType: {CommandParameterType}, ParameterValue: {ParameterValue}",
                command.Id, command.CommandType, command.Parameter, parameterValue);
        }

        return task;
    }

    #endregion

    #region IDisposable Pattern

    /// <summary>
    /// Pending queries fail with ObjectDisposedException instead of hanging. New calls after
    /// Dispose still open a fresh connection.
    /// </summary>
    public void Dispose()
    {
        _inner?.Dispose();

        var exn = NmsClientThrowHelper.ClientDisposed();
        foreach (var key in _pendingResponses.Keys)
        {
            if (_pendingResponses.TryRemove(key, out var completionSource))
            {
                completionSource.TrySetException(exn);
            }
        }
    }

    #endregion
}
