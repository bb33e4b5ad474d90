/*
 * Row model for one permission of a user, identified by a string key. FromResponse copies the id,
 * the owning user id and the key unchanged.
 */
using Soltatix.ApiProtocol.Permission;

namespace Soltatix.App.Models;

public class PermissionTableDto
{
    public required int Id { get; set; }
    public required int UserId { get; set; }
    public required string Key { get; set; }

    public static PermissionTableDto FromResponse(PermissionDto permission)
    {
        return new PermissionTableDto {
            Id = permission.Id,
            UserId = permission.UserId,
            Key = permission.Key
        };
    }
}
