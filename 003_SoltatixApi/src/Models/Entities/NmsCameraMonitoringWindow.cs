namespace Soltatix.Models.Entities;

/// <summary>
/// Places one camera in one numbered slot of a monitoring window.
/// </summary>
public class NmsCameraMonitoringWindow : EntityBase
{
    public int NmsCameraId { get; set; }
    public NmsCamera NmsCamera { get; set; } = null!;
    public int MonitoringWindowId { get; set; }
    public MonitoringWindow MonitoringWindow { get; set; } = null!;
    public int Position { get; set; }
}
