/*
 * Places one NMS camera at a numbered position inside a monitoring window.
 */
namespace Soltatix.ApiProtocol.MonitoringWindow;

public class CameraMonitoringWindowRequestDto
{
    public int NmsCameraId { get; set; }
    public int MonitoringWindowId { get; set; }
    public int Position { get; set; }
}
