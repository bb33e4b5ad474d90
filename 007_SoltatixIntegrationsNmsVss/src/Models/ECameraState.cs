/*
 * Camera states held by ServerStreamInfo.State and PlaybackResponse.State; both default to Stopped
 * (0).
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum ECameraState
{
    Stopped = 0,
    GoToLive = 1,
    Live = 2,
    LiveLost = 3,
    Playback = 4,
    PlaybackStopped = 5,
    PlaybackPause = 6,
    Initialize = 7,
    PlaybackReverse = 8,
    StreamNotFound = 9,
    ConnectionLimitExceed = 10
}
