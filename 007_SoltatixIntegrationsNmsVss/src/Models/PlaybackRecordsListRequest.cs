/*
 * Playback request for a stream path, bounded by From and To.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackRecordsListRequest : PlaybackRequest
{
    public DateTime From { get; set; }
    public DateTime To { get; set; }
}
