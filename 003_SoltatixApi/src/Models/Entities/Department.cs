/*
 * Department entity with a required name, which is also its label.
 */
using Soltatix.Models.Interfaces;

namespace Soltatix.Models.Entities;

public class Department : EntityBase, ILabelledEntity
{
    public required string Name { get; set; }
    public ICollection<Employee> Employees { get; set; } = new List<Employee>();

    public string Label => Name;
}
