/*
 * Answer type for both PlaybackList and PlaybackRecordsList, holding one recorded range.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackRecordsListResponse : PlaybackResponse
{
    public RecRange RecordsRange { get; set; }
}
