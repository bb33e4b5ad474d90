/*
 * Optional employee filters, where a null property leaves that criterion unused.
 */
namespace Soltatix.ApiProtocol.Employee;

public class EmployeeSearchParams
{
    public string? FullName { get; set; }
    public int? BranchId { get; set; }
    public int? DepartmentId { get; set; }
}
