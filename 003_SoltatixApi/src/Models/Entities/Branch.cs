/*
 * Branch entity with servers and employees; Label falls back to "Branch 5" for id 5 when Name is
 * null.
 */
using Soltatix.Models.Interfaces;

namespace Soltatix.Models.Entities;

public class Branch : EntityBase, ILabelledEntity
{
    public string? Name { get; set; }
    public ICollection<NmsServer> NmsServers { get; set; } = new List<NmsServer>();
    public ICollection<Employee> Employees { get; set; } = new List<Employee>();

    public string Label => Name ?? $"Branch {Id}";
}
