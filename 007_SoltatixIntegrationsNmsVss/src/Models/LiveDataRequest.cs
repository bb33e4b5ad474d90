/*
 * Settings for a request for live data on one stream path: timeout, frame rate, and audio and
 * full-frame switches.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class LiveDataRequest
{
    public string Path { get; init; }
    public int Timeout { get; init; }
    public int FPS { get; init; }
    public bool EnableAudio { get; init; }
    public bool FullFrameOnly { get; set; }
}
