/*
 * Video codec codes held by StreamDescribe.VideoCodec; None is zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum VideoCodecType
{
    None = 0,
    H264 = 1,
    MJPEG = 2,
    MPEG4 = 3,
    MPEG2 = 4,
    HEVC = 5
}
