namespace Soltatix.ApiProtocol.UserDtos;

/// <summary>
/// Permission keys, in their text form, to give to or remove from one user.
/// </summary>
public record UserPermissionDto(int UserId, List<string> PermissionKeys);
