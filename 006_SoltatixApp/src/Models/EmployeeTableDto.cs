/*
 * Employee table row with no mapping method. Its placeholder texts remain until a caller sets the
 * name fields, and Photos starts as an empty list.
 */
using System.Collections.Generic;
using Soltatix.ApiProtocol.Employee;

namespace Soltatix.App.Models;

public class EmployeeTableDto
{
    public EmployeeTableDto()
    {
    }

    public int Id { get; set; }
    public string FullName { get; set; } = "[not defined]";
    public int DepartmentId { get; set; }
    public string DepartmentName { get; set; } = "[not found]";
    public int BranchId { get; set; }
    public string BranchName { get; set; } = "[not found]";
    public List<EmployeePhotoResponseDto> Photos { get; set; } = new();
}
