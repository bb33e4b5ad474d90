/*
 * Recording flags, span and space size (a long) for one stream, attached through
 * ServerStreamInfo.RecordInf.
 */
namespace Soltatix.Integrations.NmsVss.Models;

public class RecordInfo
{
    public bool IsRemoteRecord { get; init; }
    public bool IsRecord { get; init; }
    public DateTime RecordFrom { get; init; }
    public DateTime RecordTo { get; init; }
    public long RecordSpaceSize { get; init; }
}
