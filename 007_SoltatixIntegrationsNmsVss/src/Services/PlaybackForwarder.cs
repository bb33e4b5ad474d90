using Microsoft.Extensions.Logging;
using Soltatix.Integrations.NmsVss.Models;
using Soltatix.Integrations.NmsVss.Services.Client;
using Newtonsoft.Json.Linq;

namespace Soltatix.Integrations.NmsVss.Services;

/// <summary>
/// Writes streamed camera frames directly
/// to the specified <see cref="Stream"/> as they arrive until
/// Stream cannot be written to.
/// </summary>
public sealed class PlaybackForwarder : INmsMessageProcessor
{
    private readonly Stream _output;
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new forwarder
    /// that will write camera frames to the specified <see cref="Stream"/>
    /// </summary>
    /// <param name="output">Output stream to write camera frames into</param>
    /// <param name="logger">Logger for output stream information</param>
    public PlaybackForwarder(Stream output, ILogger logger)
    {
        _output = output;
        _logger = logger;
    }

    /// <summary>
    /// Always completes synchronously; frame writes block the caller, which is the TCP reader loop,
    /// so a slow output stream stalls every message on that connection.
    /// </summary>
    public ValueTask Handle(Command command)
    {
        switch (command.Parameter)
        {
            // The frame payload arrives as a JObject and is only materialised here; a value of any
            // other type falls through to the warning branch.
            case CommandParameter.PlaybackData when command.ParameterValue is JObject playbackData:
                HandlePlaybackData(playbackData.ToObject<PlaybackDataPackage>()!);
                break;
            case CommandParameter.Event:
                _logger.LogTrace("Received event");
                break;
            case CommandParameter.StreamDescribe:
                _logger.LogTrace("StreamInfo {@StreamDescribeBody}", command.ParameterValue);
                break;
            case CommandParameter.LiveData when command.ParameterValue is JObject liveData:
                HandleLiveData(liveData.ToObject<LiveDataPackage>()!);
                break;
            default:
                _logger.LogWarning(
                    "Unhandled command {CommandParameter}",
                    command.Parameter);
                break;
        }

        return ValueTask.CompletedTask;
    }

    /// <summary>
    /// Shared by live and playback handling, so once a key frame arrives on either path, frames of
    /// both kinds are written.
    /// </summary>
    private bool _keyFrameSeen = false;

    private void HandleLiveData(LiveDataPackage dataPackage)
    {
        if (dataPackage.FrameType == FrameType.ControlSetNoVideo) return;

        // Once set, the flag is never cleared, so later gaps in the stream do not make the
        // forwarder wait for a new key frame.
        if (!_keyFrameSeen)
        {
            _keyFrameSeen =
                dataPackage.FrameType == FrameType.VideoH264_I ||
                dataPackage.FrameType == FrameType.VideoH265_I;

            if (!_keyFrameSeen)
                return;
        }

        // write frames if at least one key frame got received, to prevent principle-upsetting artifacts
        if (_keyFrameSeen &&
            dataPackage.FrameType is FrameType.VideoH264_I
                or FrameType.VideoH264_P
                or FrameType.VideoH264_B
                or FrameType.VideoH265_I
                or FrameType.VideoH265_P
                or FrameType.VideoH265_B)
        {
            _output.Write(dataPackage.Data, 0, dataPackage.Data.Length);
        }
    }

    /// <summary>
    /// Unlike live data, playback frames are not filtered by type after the first key frame; every
    /// frame except ControlSetNoVideo is written.
    /// </summary>
    private void HandlePlaybackData(PlaybackDataPackage dataPackage)
    {
        if (dataPackage.FrameType == FrameType.ControlSetNoVideo) return;

        // if key frame was not recorded, check if passed frame is a key frame
        if (!_keyFrameSeen)
        {
            _keyFrameSeen =
                dataPackage.FrameType == FrameType.VideoH264_I ||
                dataPackage.FrameType == FrameType.VideoH265_I;

            if (!_keyFrameSeen)
                return;
        }

        // write frames if at least one key frame got received, to prevent principle-upsetting artifacts
        if (_keyFrameSeen)
        {
            _logger.LogTrace(
                "Forwarding playback data from: {StreamPath}, Frame: {FrameType}",
                dataPackage.StreamPath,
                dataPackage.FrameType);

            _output.Write(dataPackage.Data, 0, dataPackage.Data.Length);
        }
    }
}
