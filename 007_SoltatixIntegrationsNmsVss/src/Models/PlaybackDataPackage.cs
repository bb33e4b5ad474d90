/*
 * DataPackage subclass for playback frames; it adds no members.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackDataPackage : DataPackage
{
    public PlaybackDataPackage()
    {
    }
}
