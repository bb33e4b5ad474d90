namespace Soltatix.ApiProtocol.Permission;

/// <summary>
/// A permission key in its text form with the label of the resource it names.
/// </summary>
public record PermissionKeyResponseDto(string Key, string Label);
