/*
 * One frame: stream path, frame and stream kind, timestamp, motion, alarm and panic flags, video
 * size and raw bytes. The live and playback subclasses add no members, and ParseValue builds this
 * class for Picture payloads.
 */
namespace Soltatix.Integrations.NmsVss.Models;

using Newtonsoft.Json;

public class DataPackage
{
    public int FrameQueue { get; set; }
    
    public string? StreamPath { get; set; }
            
    public int FrameId { get; set; }
    
    public FrameType FrameType { get; set; }
    public StreamType StreamType { get; set; }
    public DateTime TimeStamp { get; set; }
    public bool InMotion { get; init; }
    public bool InAlarm { get; init; }
    public bool InPanic { get; init; }
    public int VideoWidth { get; set; }
    public int VideoHeight { get; set; }
    public object? AudioConfig { get; set; }
    public byte[]? Data { get; init; }
}
