/*
 * Row model for an NMS server with its cameras. FromResponse copies the connection fields,
 * including the password, and maps each camera through NmsCameraTableDto.FromResponse.
 */
using System.Collections.Generic;
using System.Linq;
using Soltatix.ApiProtocol.NmsServer;

namespace Soltatix.App.Models;

public class NmsServerTableDto
{
    public int Id { get; set; }
    public required string Ip { get; set; }
    public int Port { get; set; }
    public int RtspPort { get; set; }
    public required string Username { get; set; }
    public required string Password { get; set; }
    public int BranchId { get; set; }
    public List<NmsCameraTableDto> Cameras { get; set; } = new();

    /// <summary>
    /// Cameras becomes a new list, so adding or removing rows here leaves the response's camera
    /// collection unchanged. An empty camera list gives an empty list.
    /// </summary>
    public static NmsServerTableDto FromResponse(NmsServerResponseDto dto) =>
        new()
        {
            Id = dto.Id,
            Ip = dto.Ip,
            Port = dto.Port,
            RtspPort = dto.RtspPort,
            Password = dto.Password,
            Username = dto.Username,
            BranchId = dto.BranchId,
            Cameras = dto.Cameras.Select(NmsCameraTableDto.FromResponse).ToList(),
        };
}
