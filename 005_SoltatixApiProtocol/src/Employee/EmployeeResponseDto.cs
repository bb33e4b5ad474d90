/*
 * Returns an employee with department and branch ids, and a separate class describes each attached
 * photo by id and URL.
 */
namespace Soltatix.ApiProtocol.Employee;

public class EmployeeResponseDto
{
    public int Id { get; set; }
    public required string FullName { get; set; }
    public int DepartmentId { get; set; }

    public int BranchId { get; set; }
    /// <summary>
    /// Starts as an empty list, so an employee without photos has no null here.
    /// </summary>
    public List<EmployeePhotoResponseDto> Photos { get; set; } = new();
}

public class EmployeePhotoResponseDto
{
    public required int Id { get; set; }
    public required string Url { get; set; }
}
