/*
 * Returns a department's id and name, both required when the object is constructed.
 */
namespace Soltatix.ApiProtocol.Department;

public class DepartmentResponseDto
{
    public required int Id { get; set; }
    public required string Name { get; set; }
}
