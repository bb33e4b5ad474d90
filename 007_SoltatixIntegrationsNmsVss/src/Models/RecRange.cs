/*
 * Recorded span from From to To with optional hour entries, used by PlaybackRecordsListResponse.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class RecRange
{
    public DateTime From { get; set; }
    public DateTime To { get; set; }
    public RecHour[]? Hours { get; set; }
}
