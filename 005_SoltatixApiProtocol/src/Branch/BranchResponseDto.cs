/*
 * Describes a branch together with its NMS servers and employees as returned to clients.
 */
using Soltatix.ApiProtocol.Employee;
using Soltatix.ApiProtocol.NmsServer;

namespace Soltatix.ApiProtocol.Branch;

public class BranchResponseDto
{
    public int Id { get; set; }
    public string? Name { get; set; }
    /// <summary>
    /// Both collections start empty, so a branch with no servers or employees enumerates cleanly.
    /// </summary>
    public ICollection<NmsServerResponseDto> NmsServers { get; set; } = new List<NmsServerResponseDto>();
    public ICollection<EmployeeResponseDto> Employees { get; set; } = new List<EmployeeResponseDto>();
}
