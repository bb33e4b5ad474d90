/*
 * A user's named camera layout with dimensions; Cameras places cameras into its slots, and
 * IsDefault marks one window.
 */
using Soltatix.Utils.Dtos;

namespace Soltatix.Models.Entities;

public class MonitoringWindow : EntityBase
{
    public required string Name { get; set; }
    public bool IsDefault { get; set; }
    public required Dimensions Dimensions { get; set; }
    public int UserId { get; set; }
    public User User { get; set; } = null!;
    public ICollection<NmsCameraMonitoringWindow> Cameras { get; set; } = new List<NmsCameraMonitoringWindow>();
}
