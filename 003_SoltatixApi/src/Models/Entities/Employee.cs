/*
 * Employee entity tied to one department and one branch by id; the full name is its label.
 */
using Soltatix.Models.Interfaces;

namespace Soltatix.Models.Entities;

public class Employee : EntityBase, ILabelledEntity
{
    public required string FullName { get; set; }
    public int DepartmentId { get; set; }
    public Department Department { get; set; } = null!;
    public int BranchId { get; set; }
    public Branch Branch { get; set; } = null!;

    public string Label => FullName;
}
