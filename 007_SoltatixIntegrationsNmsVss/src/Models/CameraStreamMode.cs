/*
 * Stream modes held by ServerStreamInfo.StreamMode, numbered from zero.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public enum CameraStreamMode
{
    MainStream = 0,
    SecondaryStream = 1,
    DivisionStream = 2,
    NotUsedStream = 3
}
