/*
 * Carries the department name a client must supply when creating or editing one.
 */
namespace Soltatix.ApiProtocol.Department;

public class DepartmentRequestDto
{
    public required string Name { get; set; }
}
