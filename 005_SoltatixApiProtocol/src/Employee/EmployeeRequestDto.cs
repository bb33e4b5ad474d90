/*
 * Carries an employee's full name and the ids of their department and branch.
 */
namespace Soltatix.ApiProtocol.Employee;

public class EmployeeRequestDto
{
    public required string FullName { get; set; }
    public int DepartmentId { get; set; }
    public int BranchId { get; set; }
}
