/*
 * Playback answer listing recording days; ParseValue builds it for PlaybackDaysList.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackDaysListResponse : PlaybackResponse
{
    public DateTime[]? RecordsDays { get; set; }
}
