/*
 * Creates its own NMS client from the given settings and, once started, asks the server for
 * playback frames of one stream from a start time. It resends the same request every 40
 * milliseconds until the token is cancelled. Disposing the session disposes that client.
 */
using Microsoft.Extensions.Logging;
using Soltatix.Integrations.NmsVss.Models;
using Soltatix.Integrations.NmsVss.Services.Client;
using Soltatix.Integrations.NmsVss.Settings;

namespace Soltatix.Integrations.NmsVss.Services;

/// <summary>
/// Represents a playback session with a client
/// </summary>
public class PlaybackSessionClient : IDisposable
{
    private readonly NMSServerSettings _serverSettings;
    private readonly string _streamPath;
    private readonly string _rtspUrl;
    private readonly DateTime _since;
    private readonly CancellationToken _cancellationToken;

    private readonly ILogger<PlaybackSessionClient> _logger;

    private readonly INmsClient _nmsClient;

    public PlaybackSessionClient(
        NMSServerSettings serverSettings,
        string streamPath,
        string rtspUrl,
        DateTime since,
        ILogger<PlaybackSessionClient> logger,
        NmsClientFactory nmsClientFactory,
        CancellationToken cancellationToken)
    {
        _serverSettings = serverSettings;
        _streamPath = streamPath;
        _rtspUrl = rtspUrl;
        _since = since;
        _logger = logger;
        _cancellationToken = cancellationToken;

        _nmsClient = nmsClientFactory.CreateClient(serverSettings);
    }

    /// <summary>
    /// Starts the request loop without awaiting it and always returns true; a failure from
    /// SendCommand ends the loop and is logged.
    /// </summary>
    public bool Start()
    {
        RequestFrames(_cancellationToken);
        return true;
    }

    private async Task RequestFrames(CancellationToken token)
    {
        // Yield so Start returns before the first send, which may wait on connecting and logging
        // in.
        await Task.Yield();

        // use the `StreamPath` to request playback data
        var cmd = Command.Question(0, CommandParameter.PlaybackData, new PlaybackDataRequest
        {
            Count = 1,
            Path = _streamPath,
            Speed = 1,
            State = ECameraState.Playback,
            Time = _since,
            EnableAudio = false,
            FullFrameOnly = false,
        });

        try
        {
            while (!token.IsCancellationRequested)
            {
                // The same request, with question id 0, is resent on every pass and is not awaited
                // for an answer; replies reach the client's message handling instead.
                await _nmsClient.SendCommand(cmd);
                // A 40 ms pause gives about 25 requests per second; cancelling the token during
                // the pause ends the loop with OperationCanceledException.
                await Task.Delay(40, token);
            }
        }
        catch (OperationCanceledException)
        {
            // Only cancellation during a send or a pause lands here; if the token is seen at the
            // top of the loop, the loop exits without logging.
            _logger.LogWarning("Requesting frames task got canceled");
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Requesting frames failed");
        }
    }

    public void Dispose()
    {
        _nmsClient.Dispose();
        GC.SuppressFinalize(this);
    }
}
