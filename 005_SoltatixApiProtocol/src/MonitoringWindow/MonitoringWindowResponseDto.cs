/*
 * Returns a monitoring window with its name, size, default flag and the cameras placed in it, each
 * wrapped with its id and position. The window's properties are init-only, so they are set once
 * when the object is built.
 */
using Soltatix.Utils.Dtos;

namespace Soltatix.ApiProtocol.MonitoringWindow;

public class MonitoringWindowResponseDto
{
    public int Id { get; init; }
    public required string Name { get; init; }
    public required Dimensions Dimensions { get; init; }
    public required bool IsDefault { get; init; }
    public List<NmsCameraMonitoringWindowResponseDto> Cameras { get; init; } = new();

    public override string ToString()
    {
        // An empty Name drops the name and its space, giving "1920x1080", while Name "Lobby" gives
        // "Lobby 1920x1080".
        return $"{(Name != "" ? Name + " " : "")}{Dimensions.Width}x{Dimensions.Height}";
    }
}

public class NmsCameraMonitoringWindowResponseDto
{
    public int Id { get; set; }
    public int Position { get; set; }
    /// <summary>
    /// Holds the full camera description, not just its id.
    /// </summary>
    public required NmsCamera.NmsCameraResponseDto Camera { get; set; }
}
