/*
 * Playback data request for a stream path with state, time, frame count and speed. It also carries
 * audio and full-frame switches, which are settable while Count and Speed are init-only.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class PlaybackDataRequest : PlaybackRequest
{
    public ECameraState State { get; set; }
    public DateTime Time { get; set; }
    public int Count { get; init; }
    public double Speed { get; init; }
    public bool EnableAudio { get; set; }
    public bool FullFrameOnly { get; set; }
}
