/*
 * NMS server of a branch with address, ports and credentials, holding its cameras; the label joins
 * address, port and username.
 */
using Soltatix.Models.Interfaces;

namespace Soltatix.Models.Entities;

public class NmsServer : EntityBase, ILabelledEntity
{
    public required string Ip { get; set; }
    public int Port { get; set; }
    public int RtspPort { get; set; }
    public required string Username { get; set; }
    public required string Password { get; set; }
    public int BranchId { get; set; }
    public Branch Branch { get; set; } = null!;
    public ICollection<NmsCamera> Cameras { get; set; } = new List<NmsCamera>();

    public string Label => $"{Ip}:{Port} ({Username})";
}
