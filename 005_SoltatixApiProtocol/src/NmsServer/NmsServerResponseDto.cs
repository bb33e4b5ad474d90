/*
 * Returns a stored NMS server with its connection details, branch and cameras, plus a display
 * title.
 */
using System.Text.Json.Serialization;
namespace Soltatix.ApiProtocol.NmsServer;

public class NmsServerResponseDto
{
    public int Id { get; set; }
    public required string Ip { get; set; }
    public int Port { get; set; }
    public int RtspPort { get; set; }
    public required string Username { get; set; }
    public required string Password { get; set; }
    public required int BranchId { get; set; }

    /// <summary>
    /// System.Text.Json leaves this computed title out of JSON, which is built from Ip, Port and
    /// Username as "host:80 (user)".
    /// </summary>
    [JsonIgnore]
    public string ServerTitle => $"{Ip}:{Port} ({Username})";
    /// <summary>
    /// Defaults to an empty sequence rather than null.
    /// </summary>
    public IEnumerable<NmsCamera.NmsCameraResponseDto> Cameras { get; set; } = [];
}
