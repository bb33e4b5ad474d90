/*
 * Base class for playback requests; it adds nothing to StreamPath but a constructor.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackRequest : StreamPath
{
    public PlaybackRequest()
    {
    }
}
