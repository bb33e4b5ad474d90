namespace Soltatix.Integrations.NmsVss.Models;

internal class TransportLog
{
    public string Ip { get; init; } = "0.0.0.0";
    public long ServerId { get; init; }
    public CurrentLog Log { get; init; }
}
