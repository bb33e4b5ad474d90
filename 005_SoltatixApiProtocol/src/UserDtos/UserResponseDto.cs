/*
 * A user as returned, with its granted permissions.
 */
using Soltatix.ApiProtocol.Permission;

namespace Soltatix.ApiProtocol.UserDtos;

public record UserResponseDto(int Id, string Username, DateTime CreatedTimestamp, List<PermissionDto> Permissions);
