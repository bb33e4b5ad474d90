/*
 * Result codes in playback answers; Ok is zero and is PlaybackResponse's default.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum PlaybackResponseCode
{
    Ok = 0,
    Error = 1,
    Initialized = 2,
    EndOfStream = 3,
    NoData = 4
}
