namespace Soltatix.ApiProtocol.Auth;

/// <summary>
/// The bearer token issued on a successful sign-in.
/// </summary>
public record LoginResponseDto(string Token);
