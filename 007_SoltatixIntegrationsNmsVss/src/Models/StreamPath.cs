/*
 * Base class holding the stream path shared by playback requests and responses.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class StreamPath
{
    public string Path { get; init; }
}
