namespace Soltatix.Integrations.NmsVss.Dtos;

/// <summary>
/// Address, login state and version of one NMS server, as GetServerInfo reports it.
/// </summary>
public record NmsServerInfo(string Ip, int Port, bool LoggedIn, string Username, string? Version);
