/*
 * Base class for playback answers; Code and State are public fields that default to Ok and
 * Stopped.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackResponse : StreamPath
{
    public PlaybackResponseCode Code = PlaybackResponseCode.Ok;
    public ECameraState State = ECameraState.Stopped;
}
