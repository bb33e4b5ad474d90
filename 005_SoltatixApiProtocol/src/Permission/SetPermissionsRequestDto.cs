/*
 * Sends the full list of permission names to assign to one user.
 */
namespace Soltatix.ApiProtocol.Permission;

public class SetPermissionsRequestDto
{
    public int UserId { get; set; }
    public List<string> Permissions { get; set; }

    public SetPermissionsRequestDto(int userId,
                                    IList<string> permissions)
    {
        UserId = userId;
        // ToList makes a new list, so later changes to the caller's collection do not reach this
        // request.
        Permissions = permissions.ToList();
    }

    /// <summary>
    /// Leaves Permissions null until it is assigned.
    /// </summary>
    public SetPermissionsRequestDto()
    {
    }
}
