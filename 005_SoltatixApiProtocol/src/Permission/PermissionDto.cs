/*
 * One granted permission key with its id and user.
 */
namespace Soltatix.ApiProtocol.Permission;

public record PermissionDto(int Id, int UserId, string Key);
