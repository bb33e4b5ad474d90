/*
 * Grants one permission key to one user.
 */
using Soltatix.Utils.Dtos;

namespace Soltatix.Models.Entities;

public class Permission : EntityBase
{
    public int UserId { get; set; }
    public User User { get; set; } = null!;
    public required PermissionKey Key { get; set; }
}
