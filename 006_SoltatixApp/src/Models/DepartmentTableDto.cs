/*
 * Row model for a department table. Both members are required, and FromResponse fills them from
 * the response's id and name.
 */
using Soltatix.ApiProtocol.Department;

namespace Soltatix.App.Models;

public class DepartmentTableDto
{
    public required int Id { get; set; }
    public required string Name { get; set; }

    public static DepartmentTableDto FromResponse(DepartmentResponseDto response)
    {
        return new DepartmentTableDto
        {
            Id = response.Id,
            Name = response.Name
        };
    }
}
