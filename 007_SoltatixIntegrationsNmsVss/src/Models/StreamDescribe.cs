/*
 * Stream format from a StreamDescribe payload: video codec, size and aspect, and audio codec,
 * sampling, bits and channels.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class StreamDescribe
{
    public string? Path { get; init; }
    public VideoCodecType VideoCodec { get; init; }
    public int VideoWidth { get; init; }
    public int VideoHeight { get; init; }
    public AspectRatio VideoAspectRatio { get; init; }
    public AudioCodecType AudioCodec { get; init; }
    public int AudioSampling { get; init; }
    public int AudioBits { get; init; }
    public int AudioChannels { get; init; }

    /// <summary>
    /// Two lines, size then codecs; e.g. 1920x1080 with H264 and AAC gives "1920x1080", a newline,
    /// then "H264|AAC".
    /// </summary>
    public override string ToString() => $"{VideoWidth}x{VideoHeight}\n{VideoCodec}|{AudioCodec}";
}
