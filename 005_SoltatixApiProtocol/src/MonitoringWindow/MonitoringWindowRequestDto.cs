/*
 * Fields sent to create or edit a monitoring window.
 */
using Soltatix.Utils.Dtos;

namespace Soltatix.ApiProtocol.MonitoringWindow;

public class MonitoringWindowRequestDto
{
    public required string Name { get; set; }
    public required bool IsDefault { get; set; }
    public required Dimensions Dimensions { get; set; }
}
